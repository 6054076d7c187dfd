// Stand-in for the Google Play Games plugin (namespace GooglePlayGames), a sign-in service that no
// registry serves: it sends nothing, keeps each achievement's steps and each leaderboard's best
// score, answers from them and logs each call.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        readonly Dictionary<string, int> steps = new Dictionary<string, int>();
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            this.steps[achievementID] = this.steps.GetValueOrDefault(achievementID) + steps;
            Console.WriteLine($"Play Games: achievement {achievementID} +{steps}, {this.steps[achievementID]} steps in all");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = Math.Max(score, best.GetValueOrDefault(board, score));
            Console.WriteLine($"Play Games: leaderboard {board} score {score}, best {best[board]}");
            callback(true);
        }
    }
}

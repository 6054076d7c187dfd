/*
 * Plays the game scene through GameScene's commands and checks three things: what Screen prints,
 * the card and score fields, and the ad and Play Games lines that the stubs write to the console.
 * Each test calls Load, which sends the console to this test's log and builds a fresh scene with
 * the given prefs. Match and Miss pick right and wrong touches from the dealt cards, so the tests
 * do not depend on which symbols were dealt.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in, PlayerPrefs and the console are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter log = new StringWriter();
    GameScene scene;

    /// <summary>
    /// The console is redirected before the scene is built, so lines written during Awake and
    /// Start, such as the banner and video loads, land in the log.
    /// </summary>
    void Load(params string[] prefs)
    {
        Console.SetOut(log);
        scene = new GameScene(prefs);
    }

    string[] Upper => GameScene.Symbols(scene.cards.Bup);
    string[] Lower => GameScene.Symbols(scene.cards.Bdown);

    // The button that shows the symbol the two cards share: 1 to 8 on the lower card, 9 to 16 on the upper one.
    string Match(bool onUpper = false) =>
        (onUpper ? Array.FindIndex(Upper, Lower.Contains) + 9 : Array.FindIndex(Lower, Upper.Contains) + 1).ToString();

    /// <summary>
    /// This is the first lower symbol missing from the upper card. With one symbol shared among
    /// eight, there is always such a button.
    /// </summary>
    string Miss() => (Array.FindIndex(Lower, s => !Upper.Contains(s)) + 1).ToString();

    string Line(string start) => scene.Screen().Split(Environment.NewLine).First(l => l.StartsWith(start));

    [Fact]
    public void SoloDealsTwoCardsSharingOneSymbol()
    {
        Load("GameMode=0");
        Assert.Equal(8, Upper.Distinct().Count());
        Assert.Equal(8, Lower.Distinct().Count());
        Assert.Single(Upper.Intersect(Lower));
        Assert.Contains("Ads: banner banner shown", log.ToString());
        Assert.Contains("Ads: video video loaded", log.ToString());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SoloRightTouchScoresAndDealsANewLowerCard(bool onUpper)
    {
        Load("GameMode=0");
        string[] upper = Upper, lower = Lower;
        scene.Command(Match(onUpper));
        Assert.Equal("score: __100", Line("score"));
        Assert.Equal("sound: correct", Line("sound"));
        // The old lower card moves up and a new lower card shares one symbol with it, whichever
        // card was touched.
        Assert.Equal(lower, Upper);
        Assert.Single(Lower.Intersect(lower));
        Assert.True(scene.cards.animation.activeSelf);
        Assert.Equal(upper, GameScene.Symbols(scene.cards.BupClon));
        Assert.Equal(lower, GameScene.Symbols(scene.cards.BdownClon));
        // 0.15 s is 10 frames and 0.1 s is 6 more. The animation is still shown after 0.15625 s
        // and hidden by 0.25 s.
        scene.Command("wait 0.15");
        Assert.True(scene.cards.animation.activeSelf);
        scene.Command("wait 0.1");
        Assert.False(scene.cards.animation.activeSelf);
    }

    [Fact]
    public void SoloWrongTouchPlaysTheWrongSoundAndCostsPoints()
    {
        Load("GameMode=0");
        scene.Command(Miss());
        Assert.Equal("sound: wrong", Line("sound"));
        // A miss at 0 keeps the score at 0. After 100, one miss leaves 95, and six more misses
        // leave exactly 0, never below.
        Assert.Equal("score: ____0", Line("score"));
        Load("GameMode=0");
        scene.Command(Match());
        scene.Command(Miss());
        Assert.Equal("score: ___95", Line("score"));
        for (int i = 0; i < 6; i++)
            scene.Command(Miss());
        Assert.Equal("score: ____0", Line("score"));
        Assert.Equal(0, scene.puntaje.score);
    }

    [Fact]
    public void SoloGameEndsWhenTheClockRunsOut()
    {
        Load("GameMode=0");
        Assert.Equal("clock: 2:00", Line("clock"));
        scene.Command("wait 1");
        Assert.Equal("clock: 1:59", Line("clock"));
        scene.Command(Match());
        // Counting the frame that Engine.Start runs, 1 + 64 + 7674 = 7739 frames, about 120.92 s,
        // leave the level at game. 6 more frames make 7745, or 121.015625 s, and by then the score
        // level is loaded.
        scene.Command("wait 119.9");
        Assert.Equal("game", Application.loadedLevelName);
        scene.Command("wait 0.1");
        Assert.Contains("achievement hits +1,", log.ToString());
        Assert.Contains("achievement games +1,", log.ToString());
        Assert.Contains("leaderboard points score 100,", log.ToString());
        Assert.Contains("leaderboard time score 121015,", log.ToString());
        Assert.Equal("level loaded: score, LastGame 100221", Line("level"));
    }

    [Fact]
    public void TwoPlayerDealTurnsTheTable()
    {
        Load("GameMode=1");
        locateImages cards = scene.cards;
        foreach (var (turned, reference) in new[] { (cards.TopCard, cards.ReferenciaA), (cards.BotCard, cards.ReferenciaB), (cards.Timer, cards.ReferenciaC), (cards.pauseButton, cards.ReferenciaD) })
        {
            Assert.Equal(90, turned.transform.localEulerAngles.z);
            Assert.Equal(reference.transform.localPosition, turned.transform.localPosition);
        }
        Assert.Equal(0.9f, cards.TopCard.transform.localScale.x, 4);
        Assert.Equal(0.9f, cards.BotCard.transform.localScale.y, 4);
        Assert.Single(Upper.Intersect(Lower));
        Assert.Equal("scores: upper _0, lower _0", Line("scores"));
        Puntaje puntaje = scene.puntaje;
        Assert.All(new[] { puntaje.tenThousad, puntaje.thousand, puntaje.hundred, puntaje.ten, puntaje.one }, digit => Assert.Equal("_", digit.sprite.name));
    }

    [Fact]
    public void TwoPlayerTouchesScoreForTheirOwnPlayer()
    {
        Load("GameMode=1");
        string[] upper = Upper;
        // A lower match scores for the lower player and leaves the upper card as it was; an upper
        // match does the reverse.
        scene.Command(Match());
        Assert.Equal("scores: upper _0, lower _1", Line("scores"));
        Assert.Equal(upper, Upper);
        string[] lower = Lower;
        scene.Command(Match(true));
        Assert.Equal("scores: upper _1, lower _1", Line("scores"));
        Assert.Equal(lower, Lower);
        scene.Command(Miss());
        Assert.Equal("sound: wrong", Line("sound"));
        Assert.Equal("scores: upper _1, lower _1", Line("scores"));
    }

    [Theory]
    [InlineData("lang=0", 0, 0, "end box: upper Draw, lower Draw")]
    [InlineData("lang=0", 1, 0, "end box: upper Loser, lower Winner")]
    [InlineData("lang=1", 0, 1, "end box: upper Ganador, lower Perdedor")]
    public void TwoPlayerGameEndsAfterAMinute(string lang, int lowerMatches, int upperMatches, string endBox)
    {
        // lang 0 gives English end texts and lang 1 gives Spanish ones. Equal scores are a draw,
        // and the player with more matches wins.
        Load("GameMode=1", lang);
        for (int i = 0; i < lowerMatches; i++)
            scene.Command(Match());
        for (int i = 0; i < upperMatches; i++)
            scene.Command(Match(true));
        // 61 s runs past the one-minute game, which ends with the music paused and the video
        // shown.
        scene.Command("wait 61");
        Assert.Equal(endBox, Line("end box"));
        Assert.Equal("paused", Line("music").Split(", ")[1]);
        Assert.Contains("Ads: video video shown", log.ToString());
    }

    [Theory]
    [InlineData("Music=0", "music on")]
    [InlineData("Music=1", "music off")]
    public void PauseStopsTheClockUntilResume(string music, string musicButton)
    {
        Load("GameMode=1", music);
        scene.Command("pause");
        Assert.Equal("pause screen: up, music button: " + musicButton, Line("pause"));
        Assert.Equal("sound: click", Line("sound"));
        Assert.Equal("paused", Line("music").Split(", ")[1]);
        // Five paused seconds leave the clock at 1:00, and five running ones take it to 0:55.
        scene.Command("wait 5");
        Assert.Equal("clock: 1:00", Line("clock"));
        scene.Command("resume");
        scene.Command("wait 5");
        Assert.Equal("pause screen: down", Line("pause"));
        Assert.Equal("playing", Line("music").Split(", ")[1]);
        Assert.Equal("clock: 0:55", Line("clock"));
        // After 56 more seconds the minute is over, and the pause screen stays up even after
        // resume.
        scene.Command("wait 56");
        scene.Command("pause");
        scene.Command("resume");
        Assert.StartsWith("pause screen: up", Line("pause"));
    }

    [Theory]
    [InlineData("Music=0", "playing")]
    [InlineData("Music=1", "playing, muted")]
    public void OneOfTheSongsPlays(string music, string state)
    {
        Load("GameMode=0", music);
        Assert.Matches($"^music: song [123], {state}$", Line("music"));
    }

    [Fact]
    public void ScoreDigitsGrowAndStopAtTheCap()
    {
        Load("GameMode=0");
        for (int i = 0; i < 10; i++)
            scene.Command(Match());
        // Match k adds 100 + (k - 1) * 2.6947. Ten matches add 1000 + 45 * 2.6947 = 1121.26, shown
        // as 1121.
        Assert.Equal("score: _1121", Line("score"));
        // One match from 9950 would pass 10000, and the score is held at 10000.
        scene.puntaje.score = 9950;
        scene.puntaje.Match();
        Assert.Equal("score: 10000", Line("score"));

        Load("GameMode=1");
        for (int i = 0; i < 12; i++)
            scene.Command(Match());
        for (int i = 0; i < 10; i++)
            scene.Command(Match(true));
        Assert.Equal("scores: upper 10, lower 12", Line("scores"));
    }

    [Fact]
    public void EachRightTouchScoresOneMatch()
    {
        Load("GameMode=0");
        for (int touch = 1; touch <= 55; touch++)
        {
            string[] lower = Lower;
            double score = scene.puntaje.score;
            scene.Command(Match(touch % 2 == 0));
            Assert.Equal(lower, Upper);
            Assert.Equal(touch, scene.timer.hits);
            // The third match, for instance, adds 100 + 2 * 2.6947 = 105.3894, checked to six
            // decimals.
            Assert.Equal(100 + (touch - 1) * 2.6947, scene.puntaje.score - score, 6);
        }
        Assert.False(scene.timer.hasEnded);
        double final = scene.puntaje.score;
        scene.Command(Match());
        // The 56th right touch ends the solo game. hits still counts it and the correct sound
        // plays, but the score stays the same.
        Assert.True(scene.timer.hasEnded);
        Assert.Equal(56, scene.timer.hits);
        Assert.Equal(final, scene.puntaje.score);
        Assert.Equal("sound: correct", Line("sound"));

        Load("GameMode=1");
        for (int touch = 1; touch <= 50; touch++)
        {
            string[] upper = Upper, lower = Lower;
            scene.Command(Match(touch % 2 == 0));
            // Odd touches are lower matches and even touches are upper matches. After touch 5 the
            // upper player has 2 and the lower player has 3, and the card of the player who did
            // not touch stays as it was.
            Assert.Equal(touch / 2, scene.puntaje.scoreTop);
            Assert.Equal((touch + 1) / 2, scene.puntaje.scoreBot);
            Assert.Equal(touch % 2 == 0 ? lower : upper, touch % 2 == 0 ? Lower : Upper);
        }

        // The lower player's deck runs out after 27 matches; the next right touch ends the game.
        Load("GameMode=1");
        for (int touch = 0; touch < 28; touch++)
            scene.Command(Match());
        Assert.True(scene.timer.hasEnded);
        Assert.Equal("sound: correct", Line("sound"));
    }
}

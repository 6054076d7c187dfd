// Stand-in for the Unity engine's own part in running a scene: Awake of every behaviour, then Start
// of every one, then each frame Update with Time.deltaTime set, and each method named in Invoke once
// its delay has passed in frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(MonoBehaviour behaviour, string method, float time)> invoked = new List<(MonoBehaviour, string, float)>();
        static float time;

        // Drops the scene that was running: the behaviours added from now on make up the level.
        public static void Load(string level)
        {
            behaviours.Clear();
            invoked.Clear();
            time = 0;
            Application.loadedLevelName = level;
        }

        public static void Start(float deltaTime)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToList())
                Call(behaviour, "Awake");
            foreach (MonoBehaviour behaviour in behaviours.ToList())
                Call(behaviour, "Start");
            Frame(deltaTime);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeSelf).ToList())
                Call(behaviour, "Update");
            foreach (var call in invoked.Where(c => c.time <= time).ToList())
            {
                invoked.Remove(call);
                Call(call.behaviour, call.method);
            }
        }

        internal static void Invoke(MonoBehaviour behaviour, string method, float delay) => invoked.Add((behaviour, method, time + delay));

        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}

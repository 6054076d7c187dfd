// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI), a whole engine that no
// registry serves: only the members that the game's scripts use, and AddComponent for whoever builds
// a scene. It draws and plays nothing; it keeps what it is given. Engine.cs runs the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Sprite { public string name; }

    public class AudioClip { public string name; }

    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => GetComponent<Transform>();

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        // The stand-in's scenes have no hierarchy, so the object itself is all there is to search.
        public T GetComponentInChildren<T>() where T : class => GetComponent<T>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform)
                components.RemoveAll(c => c is Transform); // a RectTransform takes the Transform's place
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        // With no parents, the world position is the local one.
        public Vector3 position { get => localPosition; set => localPosition = value; }

        /// <summary>
        /// Angles here only add up, so four quarter turns read 360. Unity keeps rotations as
        /// quaternions and reads localEulerAngles back between 0 and 360.
        /// </summary>
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true until Pause here. In Unity it turns false once the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = true;
    }

    public class Animation : Component
    {
        public bool Play() => true;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static string loadedLevelName;

        /// <summary>
        /// This only records the name. Unity loads the level at the end of the frame and destroys
        /// the current scene's objects, which keep running here.
        /// </summary>
        public static void LoadLevel(string name) => loadedLevelName = name;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Sprite sprite; }

    public class Text : Component { public string text; }
}

// Stand-in for the Unity engine: the player loop, time, keys and quitting. The host sets the build
// list, holds keys and steps the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The scene names by build index.</summary>
        public static string[] BuildList = new string[0];

        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysLastFrame = new HashSet<KeyCode>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes =
            new List<(MonoBehaviour, string, double)>();
        internal static double clock;

        /// <summary>Holds a key or lets it go; a key let go and held again is down anew.</summary>
        public static void HoldKey(KeyCode key, bool held)
        {
            if (held) keysHeld.Add(key);
            else
            {
                keysHeld.Remove(key);
                keysLastFrame.Remove(key);
            }
        }

        /// <summary>Takes the object out of the scene, as a prefab: it gets no messages and is not found.</summary>
        public static GameObject MakePrefab(GameObject prefab)
        {
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// Runs one frame: Start for scripts that have not started, FixedUpdate, Update, the
        /// invokes that fall due, then the scene load asked for, whose scripts start at once.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            StartNew();
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var behaviour in Behaviours().Where(b => b.started && Live(b))) Call(behaviour, message, null);
            foreach (var due in invokes.Where(i => i.due <= clock + 1e-6).ToList())
            {
                invokes.Remove(due);
                if (!due.behaviour.destroyed) Call(due.behaviour, due.method, null);
            }
            keysLastFrame = new HashSet<KeyCode>(keysHeld);
            SceneManager.LoadPending();
            StartNew();
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static void StartNew()
        {
            foreach (var behaviour in Behaviours().Where(b => !b.started && Live(b)))
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
        }

        /// <summary>Calls a script's method by name; an exception is written out and play goes on.</summary>
        internal static void Call(MonoBehaviour behaviour, string method, object argument)
        {
            var found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found == null) return;
            try
            {
                found.Invoke(behaviour, found.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{behaviour.GetType().Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow, Space, Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keysHeld.Contains(key);

        /// <summary>True only in the first frame that the key is held.</summary>
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.keysLastFrame.Contains(key);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}

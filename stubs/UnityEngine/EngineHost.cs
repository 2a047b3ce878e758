// Stand-in for the Unity engine: the host's part. It loads scenes through a builder that the
// program sets, sends the scripts' messages by name, runs fixed frames, coroutines and key presses.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float frameTime = 0.02f;
        public static Action<string> sceneBuilder;
        public static string sceneName;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double clock;
        internal static KeyCode pressedKey;
        static bool building;

        /// <summary>Destroys the scene's objects, builds the named scene, then wakes its active objects.</summary>
        public static void LoadScene(string name)
        {
            Console.WriteLine("LoadScene " + name);
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
            sceneName = name;
            building = true;
            sceneBuilder(name);
            building = false;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Enable(go);
                }
            }
        }

        internal static void Enable(GameObject go)
        {
            if (building || go.destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour m in go.components.FindAll(c => c is MonoBehaviour))
            {
                if (!m.awoken)
                {
                    m.awoken = true;
                    Send(m, "Awake");
                }
                Send(m, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Enable(child.gameObject);
            }
        }

        static void Send(MonoBehaviour m, string message)
        {
            MethodInfo method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(m, null);
        }

        /// <summary>One frame: Start where due, Update, then the coroutines whose wait is over.</summary>
        public static void Frame()
        {
            clock += frameTime;
            // deltaTime is always frameTime here, where Unity measures each real frame.
            Time.deltaTime = frameTime;
            GameObject[] scene = objects.ToArray();
            foreach (string message in new[] { "Start", "Update" })
            {
                foreach (GameObject go in scene)
                {
                    foreach (MonoBehaviour m in go.components.FindAll(c => c is MonoBehaviour))
                    {
                        if (m && go.activeInHierarchy && m.started == (message == "Update"))
                        {
                            m.started = true;
                            Send(m, message);
                        }
                    }
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!Runs(c))
                {
                    coroutines.Remove(c);
                }
                else if (coroutines.Contains(c) && clock >= c.resumeAt)
                {
                    Step(c);
                }
            }
            pressedKey = KeyCode.None;
        }

        static bool Runs(Coroutine c) => c.owner && c.owner.gameObject.activeInHierarchy;

        public static void Wait(float seconds)
        {
            for (double end = clock + seconds - frameTime / 2; clock < end;)
            {
                Frame();
            }
        }

        /// <summary>The key stays pressed for one frame.</summary>
        public static void Press(KeyCode key)
        {
            pressedKey = key;
            Frame();
        }

        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these two keys exist, unlike Unity's full KeyCode list.
        /// </summary>
        None, Escape
    }

    public static class Input
    {
        /// <summary>
        /// Only the one pressed key reads as down, where Unity tracks every key.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => key == EngineHost.pressedKey;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            // The load finishes before this returns, where Unity completes LoadScene in the next
            // frame, so code after the call already sees the new scene's objects.
            EngineHost.LoadScene(sceneName);
        }
    }
}

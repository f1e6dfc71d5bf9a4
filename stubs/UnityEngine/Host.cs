// The host-facing part of the engine stand-in, not Unity API: the example and the tests use it
// to build and load scenes, run frames, and set the touches, mouse, screen and platform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60;
        /// <summary>Builds scene n; the objects it makes get Awake and OnEnable when it returns.</summary>
        public static Action<int> BuildScene;
        public static Action<string> Log = Console.WriteLine;
        /// <summary>The touches of the next frame; cleared after it.</summary>
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        /// <summary>What GUI.Box drew in the last frame.</summary>
        public static readonly List<Rect> boxes = new List<Rect>();

        internal static List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static bool building;
        internal static int pendingLevel = -1;
        internal static double clock;

        internal class Timer
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
        }

        public static IReadOnlyList<GameObject> Scene { get { return scene; } }

        /// <summary>Ends the scene, its objects and their timers, and builds scene n.</summary>
        public static void Load(int n)
        {
            pendingLevel = -1;
            scene = new List<GameObject>();
            timers.Clear();
            Application.loadedLevel = n;
            building = true;
            try
            {
                BuildScene?.Invoke(n);
            }
            finally
            {
                building = false;
            }
            foreach (GameObject root in scene.Where(g => g.transform.parent == null).ToArray())
            {
                root.Refresh();
            }
        }

        /// <summary>One frame of 1/60 s: a pending load, Start, Update, the agents, due Invoke timers, OnGUI.</summary>
        public static void Frame()
        {
            if (pendingLevel >= 0) Load(pendingLevel);
            Time.deltaTime = FrameTime * Time.timeScale;
            clock += Time.deltaTime;
            Component[] components = ActiveComponents().ToArray();
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.live && !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            Send(components, "Update");
            foreach (AI.NavMeshAgent agent in components.OfType<AI.NavMeshAgent>().Where(a => a.enabled))
            {
                agent.Step();
            }
            foreach (Timer t in timers.ToArray())
            {
                if (!timers.Contains(t) || t.due > clock + 1e-6) continue;
                if (t.rate < 0) timers.Remove(t); else t.due += t.rate;
                t.target.Send(t.method);
            }
            boxes.Clear();
            Send(components, "OnGUI");
            touches = new Touch[0];
        }

        static void Send(Component[] components, string message)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.live && b.started))
            {
                b.Send(message);
            }
        }

        internal static IEnumerable<Component> ActiveComponents()
        {
            return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray());
        }
    }
}

// Stand-in for the Unity engine, written from the scripts' calls: the scene and its frame loop, the
// screen, time, random numbers, the application and the log. Devices print one line of what they were asked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum ScreenOrientation
    {
        LandscapeLeft
    }

    public static class Screen
    {
        public static int width;
        public static int height;
        public static ScreenOrientation orientation;
    }

    public static class Time
    {
        public static float timeScale = 1;

        // One frame lasts 1/60 s.
        public static float deltaTime
        {
            get { return timeScale / 60; }
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL " + url);
        }

        public static void ExternalEval(string script)
        {
            Console.WriteLine("Application.ExternalEval " + script);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("Debug.Log " + message);
        }
    }

    // The engine's frame loop over the scene's objects.
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        // What the last OnGUI drew.
        public static List<string> drawn = new List<string>();
        public static bool quit;
        private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        // An empty scene, timeScale 1 and no quit.
        public static void Reset()
        {
            scene.Clear();
            drawn.Clear();
            started.Clear();
            contacts.Clear();
            Input.held.Clear();
            Time.timeScale = 1;
            quit = false;
        }

        // Plays one frame holding those keys, with a mouse click at a GUI point if one is given.
        public static void Frame(IEnumerable<string> keys, Vector2? click = null)
        {
            Input.previous = Input.held;
            Input.held = new HashSet<string>(keys);
            GUI.click = click;
            // Start runs once before the first Update, also for objects instantiated by another Start.
            List<MonoBehaviour> toStart;
            while ((toStart = Scripts().Where(script => !started.Contains(script)).ToList()).Count > 0)
            {
                foreach (MonoBehaviour script in toStart)
                {
                    started.Add(script);
                    Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in Scripts())
            {
                Call(script, "Update");
            }
            Triggers();
            drawn.Clear();
            foreach (MonoBehaviour script in Scripts())
            {
                Call(script, "OnGUI");
            }
        }

        // Calls a method by its name, whatever its access, if the object has it.
        internal static void Call(object target, string methodName, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private static List<MonoBehaviour> Scripts()
        {
            return scene.SelectMany(objet => objet.components.OfType<MonoBehaviour>()).ToList();
        }

        // OnTriggerEnter2D on both objects of each two colliders whose boxes begin to overlap.
        private static void Triggers()
        {
            List<Collider2D> colliders = scene.Select(objet => objet.GetComponent<Collider2D>()).Where(collider => collider != null).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if (Overlap(a.transform, b.transform) && now.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    }
                }
            }
            contacts = now;
        }

        private static bool Overlap(Transform a, Transform b)
        {
            return Math.Abs(a.position.x - b.position.x) < (a.localScale.x + b.localScale.x) / 2
                && Math.Abs(a.position.y - b.position.y) < (a.localScale.y + b.localScale.y) / 2;
        }
    }
}

// Stand-in for the Unity engine, written from the scripts' calls: keyboard, input axes and touches.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }

    public enum TouchPhase
    {
        Began,
        Moved
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        // Keys held in this frame and in the one before, by Unity's key names.
        internal static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> previous = new HashSet<string>();
        private static Dictionary<string, Dictionary<string, string>> axes;

        // There is no touch screen here.
        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static bool GetKey(string name)
        {
            return held.Contains(name);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            string name = key.ToString().ToLowerInvariant();
            return held.Contains(name) && !previous.Contains(name);
        }

        // +1 while the axis's positive key is held, -1 for its negative key, 0 otherwise.
        public static float GetAxis(string axisName)
        {
            Dictionary<string, string> axis = (axes ??= LoadAxes())[axisName];
            return (GetKey(axis["positiveButton"]) ? 1 : 0) - (GetKey(axis["negativeButton"]) ? 1 : 0);
        }

        // Reads ProjectSettings/InputManager.asset, looked for from the program's folder upward.
        private static Dictionary<string, Dictionary<string, string>> LoadAxes()
        {
            DirectoryInfo folder = new DirectoryInfo(AppContext.BaseDirectory);
            string path;
            while (!File.Exists(path = Path.Combine(folder.FullName, "ProjectSettings", "InputManager.asset")))
            {
                folder = folder.Parent;
            }
            Dictionary<string, Dictionary<string, string>> found = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> axis = null;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Trim(' ', '-').Split(':', 2);
                if (parts[0] == "m_Name")
                {
                    found[parts[1].Trim()] = axis = new Dictionary<string, string>();
                }
                else if (axis != null && parts.Length == 2)
                {
                    axis[parts[0]] = parts[1].Trim();
                }
            }
            return found;
        }
    }
}

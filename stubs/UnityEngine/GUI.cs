// Stand-in for the Unity engine, written from the scripts' calls: the immediate-mode GUI, which records
// what it draws, labels as drawn, buttons in brackets, a window's title then its contents.
namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin;
        // The mouse click of this frame, if any, at a GUI point.
        internal static Vector2? click;
        // The top left of the window being drawn: inside it, a Rect is relative to it.
        private static Vector2 origin;

        public static void Label(Rect position, string text)
        {
            Engine.drawn.Add(text);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Label(position, text);
        }

        public static bool Button(Rect position, string text)
        {
            Engine.drawn.Add("[" + text + "]");
            return click.HasValue && position.Contains(click.Value - origin);
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Engine.drawn.Add(text);
            origin = new Vector2(clientRect.x, clientRect.y);
            func(id);
            origin = Vector2.zero;
            return clientRect;
        }
    }

    public class GUISkin : Object
    {
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
    }
}

// Stand-in for Unity's immediate-mode GUI (not Unity's code): every draw goes to the screen
// listing; a click goes to the first button drawn that holds it; text fields take focus and typing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public enum TextClipping { Overflow, Clip }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public float fixedWidth, fixedHeight;
        public TextClipping clipping;
        public bool wordWrap;
        public Font font;
    }

    public class GUISettings
    {
        public Color cursorColor;
    }

    public class GUISkin
    {
        public GUISettings settings = new GUISettings();
    }

    public static class GUI
    {
        public static Color color = Color.white;
        /// <summary>
        /// No code here reads matrix, so listed rectangles are never scaled or moved by it, unlike
        /// Unity, which applies it to all GUI drawing.
        /// </summary>
        public static Matrix4x4 matrix;
        public static int depth;
        public static bool changed;
        public static GUISkin skin = new GUISkin();

        internal static List<string> drawn = new List<string>();
        internal static bool clickTaken;
        internal static string typed;
        static readonly Stack<Vector2> offsets = new Stack<Vector2>();
        static Vector2 offset;
        static string nextName, focusName, pressedName;
        static Rect? focusRect, pressedRect;

        internal static void BeginFrame()
        {
            drawn = new List<string>();
            clickTaken = false;
            changed = false;
            offsets.Clear();
            offset = Vector2.zero;
            pressedRect = null;
        }

        // A press outside every text field drops the keyboard focus.
        internal static void EndFrame()
        {
            if (Input.down) { focusRect = pressedRect; focusName = pressedName; }
            typed = null;
        }

        internal static void ResetFocus() { focusRect = null; focusName = null; }

        static Rect Place(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }

        static Vector2 Mouse() { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }

        static void List(string kind, Rect r, string what)
        {
            drawn.Add(string.Format("{0} {1:0} {2:0} {3:0} {4:0} {5}", kind, r.x, r.y, r.width, r.height, what));
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            List("texture", Place(position), image == null ? "(none)" : image.name);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            Rect r = Place(position);
            List("button", r, image == null ? "(none)" : image.name);
            if ((Input.down || Input.up) && !clickTaken && r.Contains(Mouse()))
            {
                clickTaken = true;
                return Input.up;
            }
            return false;
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            List("label", Place(position), Escape(text));
        }

        public static string TextField(Rect position, string text) { return Field("field", position, text, text); }
        public static string TextField(Rect position, string text, GUIStyle style) { return Field("field", position, text, text); }
        public static string TextArea(Rect position, string text) { return Field("area", position, text, text); }
        public static string TextArea(Rect position, string text, GUIStyle style) { return Field("area", position, text, text); }

        public static string PasswordField(Rect position, string password, char maskChar)
        {
            return Field("field", position, password, new string(maskChar, password == null ? 0 : password.Length));
        }

        static string Field(string kind, Rect position, string text, string shown)
        {
            Rect r = Place(position);
            string name = nextName ?? string.Empty;
            nextName = null;
            if (Input.down && pressedRect == null && r.Contains(Mouse())) { pressedRect = r; pressedName = name; }
            if (typed != null && focusRect.Equals(r) && focusName == name)
            {
                text = shown = typed;
                typed = null;
                changed = true;
            }
            List(kind, r, Escape(shown));
            return text;
        }

        static string Escape(string text) { return (text ?? string.Empty).Replace("\n", "\\n"); }

        public static void SetNextControlName(string name) { nextName = name; }

        public static string GetNameOfFocusedControl() { return focusRect == null ? string.Empty : focusName; }

        /// <summary>
        /// A name other than null is ignored, unlike Unity, which gives keyboard focus to the
        /// control of that name.
        /// </summary>
        public static void FocusControl(string name)
        {
            if (name == null) ResetFocus();
        }

        /// <summary>
        /// Only shifts the rects drawn after it; Unity also clips the contents to position and
        /// returns a scroll position moved by the user.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
        {
            offsets.Push(offset);
            offset = new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y);
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            offset = offsets.Count > 0 ? offsets.Pop() : Vector2.zero;
        }

        /// <summary>
        /// Draws nothing and returns value as given, while Unity draws a scrollbar and returns the
        /// value the user dragged it to.
        /// </summary>
        public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
        {
            return value;
        }
    }
}

// Stand-in for the Unity 4 engine's immediate-mode GUI (UnityEngine.GUI/GUILayout) as the game's OnGUI code
// calls it: a plain top-to-bottom, left-to-right layout; a button is clicked by a touch pressed and released on
// it. Nothing is drawn: each frame's labels and buttons are kept in GUI.Drawn for the host's screen listing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's immediate-mode GUI as the game's OnGUI code calls it: RunFrame sends OnGUI
    /// once per mouse or key event and once for the repaint, GUILayout places controls from a stack
    /// of column and row groups with fixed 30-pixel lines rather than measuring styles, and only
    /// the repaint pass records controls.
    /// </summary>
    public enum EventType { MouseDown, MouseUp, KeyDown, Repaint }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class Event
    {
        public static Event current { get; internal set; } = new Event();
        public EventType type;
        /// GUI coordinates: pixels from the top-left corner.
        public Vector2 mousePosition;
        public KeyCode keyCode;
        public char character;
    }

    public class GUIStyle
    {
        public int fontSize;
        public bool wordWrap;
        public TextAnchor alignment;
        internal string styleName = "";
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; wordWrap = other.wordWrap; alignment = other.alignment; styleName = other.styleName; }
        public static implicit operator GUIStyle(string name) { return GUI.skin.Find(name); }
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle label = new GUIStyle { styleName = "label" };
        public GUIStyle textField = new GUIStyle { styleName = "textField" };
        public GUIStyle button = new GUIStyle { styleName = "button" };
        public GUIStyle box = new GUIStyle { styleName = "box" };
        internal GUIStyle Find(string name)
        {
            foreach (GUIStyle s in new[] { label, textField, button, box })
                if (string.Equals(s.styleName, name, System.StringComparison.OrdinalIgnoreCase)) return s;
            return label;
        }
    }

    public sealed class GUILayoutOption
    {
        internal float? width, height, minHeight;
    }

    public static class GUI
    {
        static GUISkin defaultSkin = new GUISkin();
        static GUISkin currentSkin;
        public static GUISkin skin { get { return currentSkin ?? defaultSkin; } set { currentSkin = value; } }
        public static Color contentColor = Color.white;

        public static void Label(Rect position, string text) { Control("label", text, position); }
        public static bool Button(Rect position, string text)
        {
            Control("button", text, position);
            return Clicked(position);
        }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            Control("texture", image != null ? image.name : "", position);
        }
        /// Keys pressed this frame are typed into the field, up to maxLength characters.
        public static string TextField(Rect position, string text, int maxLength)
        {
            Event e = Event.current;
            if (e.type == EventType.KeyDown)
            {
                if (e.keyCode == KeyCode.Backspace && text.Length > 0) text = text.Substring(0, text.Length - 1);
                else if (e.character != '\0' && text.Length < maxLength) text += e.character;
            }
            Control("textfield", text, position);
            return text;
        }

        /// The labels and buttons of the last OnGUI pass: kind, text and rect in screen pixels (origin bottom-left).
        public static readonly List<(string kind, string text, Rect rect)> Drawn = new List<(string, string, Rect)>();
        static Vector2 pressedAt = new Vector2(-1, -1);

        internal static void Control(string kind, string text, Rect r)
        {
            if (Event.current.type == EventType.Repaint)
                Drawn.Add((kind, text, new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height)));
        }

        internal static bool Clicked(Rect r)
        {
            Event e = Event.current;
            return e.type == EventType.MouseUp && r.Contains(e.mousePosition) && r.Contains(pressedAt);
        }

        /// Sends OnGUI for this frame's mouse events, then for the repaint.
        internal static void RunFrame(System.Action<string> send)
        {
            Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            if (Input.GetMouseButtonDown(0))
            {
                pressedAt = mouse;
                Pass(send, EventType.MouseDown, mouse);
            }
            if (Input.GetMouseButtonUp(0)) Pass(send, EventType.MouseUp, mouse);
            foreach (KeyCode key in Input.KeysDown()) Pass(send, EventType.KeyDown, mouse, key);
            Drawn.Clear();
            Pass(send, EventType.Repaint, mouse);
            currentSkin = null;
        }

        static void Pass(System.Action<string> send, EventType type, Vector2 mouse, KeyCode key = KeyCode.None)
        {
            // Only digit keys yield a character, so a text field here takes just digits and
            // backspace, unlike Unity, which types any key; and with no keyboard focus, every
            // field on screen gets the keys.
            char digit = key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9 ? (char)('0' + (key - KeyCode.Alpha0)) : '\0';
            Event.current = new Event { type = type, mousePosition = mouse, keyCode = key, character = digit };
            GUILayout.Begin();
            send("OnGUI");
        }
    }

    /// Groups lay their controls out in a column (areas, scroll views) or a row (horizontals).
    public static class GUILayout
    {
        class Group { public Rect area; public float x, y, rowHeight; public bool row; }
        static readonly Stack<Group> groups = new Stack<Group>();
        const float LineHeight = 30;

        internal static void Begin()
        {
            groups.Clear();
            groups.Push(new Group { area = new Rect(0, 0, Screen.width, Screen.height) });
        }

        public static GUILayoutOption Width(float w) { return new GUILayoutOption { width = w }; }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption { height = h }; }
        public static GUILayoutOption MinHeight(float h) { return new GUILayoutOption { minHeight = h }; }

        static Rect Next(string text, GUILayoutOption[] options)
        {
            Group g = groups.Peek();
            float? w = null, h = null;
            foreach (GUILayoutOption o in options)
            {
                if (o.width.HasValue) w = o.width;
                if (o.height.HasValue) h = o.height;
                if (o.minHeight.HasValue) h = Mathf.Max(h ?? LineHeight, o.minHeight.Value);
            }
            float width = w ?? (g.row ? (text ?? "").Length * 10 + 20 : g.area.width);
            float height = h ?? LineHeight;
            Rect r = new Rect(g.area.x + g.x, g.area.y + g.y, width, height);
            if (g.row) { g.x += width; g.rowHeight = Mathf.Max(g.rowHeight, height); }
            else g.y += height;
            return r;
        }

        static void Push(Rect area, bool row) { groups.Push(new Group { area = area, row = row }); }
        static void Pop()
        {
            Group g = groups.Pop();
            Group parent = groups.Peek();
            float w = g.row ? g.x : g.area.width, h = g.row ? g.rowHeight : g.y;
            if (parent.row) { parent.x += w; parent.rowHeight = Mathf.Max(parent.rowHeight, h); }
            else parent.y += h;
        }

        public static void BeginArea(Rect screenRect) { groups.Push(new Group { area = screenRect }); }
        public static void EndArea() { groups.Pop(); }
        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
            Group g = groups.Peek();
            Push(new Rect(g.area.x + g.x, g.area.y + g.y, g.area.width - g.x, 0), true);
        }
        public static void EndHorizontal() { Pop(); }
        /// <summary>
        /// Adds no space here, unlike Unity, where this space grows to push later controls aside.
        /// </summary>
        public static void FlexibleSpace() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options)
        {
            Rect r = Next(null, options);
            groups.Push(new Group { area = new Rect(r.x, r.y - scrollPosition.y, r.width, r.height) });
            // The position comes back unchanged, so the view never scrolls, unlike Unity, where
            // dragging or the wheel moves it.
            return scrollPosition;
        }
        public static void EndScrollView() { groups.Pop(); }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.Control("label", text, Next(text, options)); }
        /// <summary>
        /// The style is ignored here, unlike Unity, which lays the label out with its font size,
        /// wrapping and alignment.
        /// </summary>
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Label(text, options); }
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Rect r = Next(text, options);
            GUI.Control("button", text, r);
            return GUI.Clicked(r);
        }
    }

    public static class GUIUtility
    {
        /// Nothing is drawn, so a rotation changes nothing.
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }
}

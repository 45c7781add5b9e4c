// Stand-in for Unity's immediate-mode GUI (UnityEngine): OnGUI is never called, so calls do nothing and return their defaults.
namespace UnityEngine
{
    public class GUIContent
    {
        public string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public class GUIStyle
    {
        public int fontSize;

        public GUIStyle()
        {
        }

        /// <summary>
        /// Copies only fontSize, where Unity's copy constructor copies every setting of the style.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
        }

        // A rough measure: 7 px per character, 16 px per line.
        public Vector2 CalcSize(GUIContent content)
        {
            // fontSize plays no part here, unlike Unity, which measures with the style's font and
            // size; "ab\ncde" gives 21 by 32.
            string[] lines = (content.text ?? "").Split('\n');
            int longest = 0;
            foreach (string l in lines)
            {
                longest = System.Math.Max(longest, l.Length);
            }
            return new Vector2(longest * 7f, lines.Length * 16f);
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle box = new GUIStyle();
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static bool changed { get; set; }
        public static GUISkin skin { get; set; } = new GUISkin();

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Box(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Space(float pixels) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
    }
}

// Stand-in for Unity's immediate-mode GUI: GUI, GUIStyle, GUIContent, GUITexture (Unity engine, not
// available here): it draws nothing; the values set are kept.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static GUISkin skin { get; } = new GUISkin();
        public static void Box(Rect position, GUIContent content, GUIStyle style) { }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, Texture image) { }
    }

    public sealed class GUISkin
    {
        public GUIStyle label { get; } = new GUIStyle();
    }

    public sealed class GUIStyle
    {
        public GUIStyleState normal { get; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
    }

    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
    }

    public sealed class GUIContent
    {
        public static readonly GUIContent none = new GUIContent();
    }

    public sealed class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
    }
}

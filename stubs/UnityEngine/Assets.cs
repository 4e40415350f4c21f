// Stand-in for Unity's art assets: Texture, Texture2D, Sprite, AudioClip, TextAsset, Material
// (Unity engine, not available here). Art is not made: each is a blank placeholder named after its path.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
        public void ReadPixels(Rect source, int destX, int destY) { }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, DXT1 = 10 }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; internal set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture }; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class TextAsset : Object
    {
        public string text { get; set; } = "";
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        readonly System.Collections.Generic.Dictionary<string, Color> m_Colors = new System.Collections.Generic.Dictionary<string, Color>();
        public void SetColor(string name, Color value) { m_Colors[name] = value; }
        public Color GetColor(string name) { Color c; return m_Colors.TryGetValue(name, out c) ? c : Color.black; }
        public bool SetPass(int pass) { return true; }
    }
}

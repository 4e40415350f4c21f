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

    public enum TextureFormat { DXT1 = 10 }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; internal set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture }; }
    }

    public sealed class AudioClip : Object { }

    public class TextAsset : Object { }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public void SetColor(string name, Color value) { }
        public bool SetPass(int pass) { return true; }
    }
}

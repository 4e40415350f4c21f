// Stand-in for UnityEngine.GL immediate drawing (Unity engine, not available here): nothing is drawn.
namespace UnityEngine
{
    public static class GL
    {
        public const int LINES = 1;
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex3(float x, float y, float z) { }
    }
}

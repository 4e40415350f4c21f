// Stand-in for UnityEngine.Screen, SystemInfo, QualitySettings and RenderSettings (Unity engine, not available here): they hold values.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 800;
        public static int height { get; set; } = 480;
        public static ScreenOrientation orientation { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        /// <summary>
        /// The fullscreen argument is ignored and the size changes at once; Unity switches when the
        /// frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public enum ScreenOrientation { AutoRotation = 5 }

    public static class SystemInfo
    {
        /// <summary>
        /// This is a fixed value, where Unity's differs per device.
        /// </summary>
        public static string deviceUniqueIdentifier { get; set; } = "stand-in-device";
        public static int systemMemorySize { get; set; } = 4096;
    }

    public static class QualitySettings
    {
        static int s_Level = 2;
        public static string[] names { get; set; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int GetQualityLevel() { return s_Level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = Mathf.Clamp(index, 0, names.Length - 1); }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }
}

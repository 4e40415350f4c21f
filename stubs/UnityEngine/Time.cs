// Stand-in for UnityEngine.Time (Unity engine, not available here); the host advances it each frame.
namespace UnityEngine
{
    public static class Time
    {
        static float s_TimeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value < 0f ? 0f : value; } }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // This is not capped, unlike Unity, which limits the frame step to
            // Time.maximumDeltaTime.
            deltaTime = dt * s_TimeScale;
            time += deltaTime;
            // This follows the host's steps, not the wall clock as Unity's does.
            realtimeSinceStartup += dt;
        }

        internal static void ResetClock()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}

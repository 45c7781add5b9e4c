// Stand-in for UnityEngine.Time (Unity engine): simulated clocks advanced by Engine.FrameStep each frame.
namespace UnityEngine
{
    public static class Time
    {
        static float scaledTime;
        static float scaledDelta;
        static float levelLoadTime;
        internal static bool inFixedStep;

        public static float time
        {
            get { return inFixedStep ? fixedTime : scaledTime; }
        }

        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : scaledDelta; }
        }

        public static float smoothDeltaTime
        {
            // This returns the raw scaled delta, not Unity's smoothed average.
            get { return scaledDelta; }
        }

        public static float unscaledTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float realtimeSinceStartup { get; private set; }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float fixedTime { get; internal set; }

        public static float fixedUnscaledDeltaTime
        {
            get { return fixedDeltaTime; }
        }

        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static float timeSinceLevelLoad
        {
            get { return scaledTime - levelLoadTime; }
        }

        internal static void LevelLoaded()
        {
            levelLoadTime = scaledTime;
        }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            // This advances by the simulated step, not by wall-clock time as in Unity.
            realtimeSinceStartup += step;
            scaledDelta = step * timeScale;
            scaledTime += scaledDelta;
        }

        internal static void Reset()
        {
            scaledTime = scaledDelta = levelLoadTime = 0f;
            unscaledTime = unscaledDeltaTime = realtimeSinceStartup = fixedTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            inFixedStep = false;
        }
    }
}

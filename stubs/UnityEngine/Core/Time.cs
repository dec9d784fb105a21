// Stand-in for UnityEngine's Time (engine not available here): follows Engine.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeAsDouble;
        private static double unscaled;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }

        public static float time
        {
            get { return (float)timeAsDouble; }
        }

        public static float unscaledTime
        {
            get { return (float)unscaled; }
        }

        // Real time is the engine's unscaled time here, so runs are repeatable.
        public static float realtimeSinceStartup
        {
            get { return (float)unscaled; }
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // deltaTime is never capped here, whereas Unity limits it to Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            unscaled += dt;
            timeAsDouble += deltaTime;
        }

        internal static void Reset()
        {
            timeAsDouble = 0;
            unscaled = 0;
            deltaTime = 0;
            unscaledDeltaTime = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }
}

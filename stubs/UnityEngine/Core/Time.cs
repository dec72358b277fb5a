// Stand-in for UnityEngine's Time: frame and fixed-step times advanced by Host.Frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static float scaledDelta;
        internal static bool inFixedStep;

        public static float deltaTime => inFixedStep ? fixedDeltaTime : scaledDelta;

        public static float unscaledDeltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float unscaledTime { get; internal set; }

        public static int frameCount { get; internal set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale { get; set; } = 1f;

        internal static void ResetAll()
        {
            scaledDelta = 0f;
            inFixedStep = false;
            unscaledDeltaTime = 0f;
            time = 0f;
            unscaledTime = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }
}

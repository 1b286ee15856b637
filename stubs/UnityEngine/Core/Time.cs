// Stand-in for the Unity engine (UnityEngine): Time, the frame clock. PlayerLoopStandIn advances
// it once per RunFrame (a fixed step of 1/60 s by default, or real elapsed time). While
// FixedUpdate runs, deltaTime and time report the fixed step, as in Unity.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();

        internal static double s_Time, s_UnscaledTime, s_FixedTime, s_LevelLoadTime;
        internal static float s_DeltaTime, s_UnscaledDeltaTime;
        internal static int s_FrameCount;
        internal static long s_FixedStepCount;
        internal static bool s_InFixedStep;
        static float s_TimeScale = 1f;
        static float s_FixedDeltaTime = 0.02f;
        static float s_MaximumDeltaTime = 1f / 3f;

        public static float time => (float)(s_InFixedStep ? s_FixedTime : s_Time);
        public static float deltaTime => s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime;
        public static float unscaledTime => (float)s_UnscaledTime;

        internal static double RealSeconds => s_Clock.Elapsed.TotalSeconds;

        public static float timeScale
        {
            get => s_TimeScale;
            set => s_TimeScale = value < 0f ? 0f : value;
        }

        public static float fixedDeltaTime
        {
            get => s_FixedDeltaTime;
            set => s_FixedDeltaTime = value > 0.0001f ? value : 0.0001f;
        }

        public static float maximumDeltaTime
        {
            get => s_MaximumDeltaTime;
            set => s_MaximumDeltaTime = value;
        }

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_FixedTime = s_LevelLoadTime = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_FrameCount = 0;
            s_FixedStepCount = 0;
            s_InFixedStep = false;
            s_TimeScale = 1f;
        }
    }
}

// Stand-in for the Unity engine: Time, the game clock that the frame loop (Engine.Tick) advances.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        private static float s_TimeScale = 1f;
        private static double s_Time;

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float fixedTime { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        /// <summary>Seconds of real time since the program started.</summary>
        public static float realtimeSinceStartup
        {
            get { return (float)s_Clock.Elapsed.TotalSeconds; }
        }

        internal static void Advance(float realDelta)
        {
            frameCount++;
            deltaTime = realDelta * s_TimeScale;
            s_Time += deltaTime;
            time = (float)s_Time;
        }
    }
}

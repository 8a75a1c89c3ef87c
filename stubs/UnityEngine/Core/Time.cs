// Part of the stand-in of the Unity engine: Time, the game clock stepped by Engine (1/60 s a frame).
namespace UnityEngine
{
    public static class Time
    {
        internal const double FrameSeconds = 1.0 / 60.0;
        internal const float FixedStep = 0.02f;

        internal static int frame;
        internal static double timeD, fixedTimeD, levelStartD, realD;
        internal static bool inFixedStep;
        static float m_Delta, m_SmoothDelta;

        /// <summary>Game time in seconds (the fixed step's time inside FixedUpdate).</summary>
        public static float time { get { return (float)(inFixedStep ? fixedTimeD : timeD); } }
        public static float deltaTime { get { return inFixedStep ? FixedStep : m_Delta; } }
        public static float fixedDeltaTime { get { return FixedStep; } }
        public static float smoothDeltaTime { get { return m_SmoothDelta; } }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get { return (float)realD; } }
        public static float timeSinceLevelLoad { get { return (float)System.Math.Max(0.0, (inFixedStep ? fixedTimeD : timeD) - levelStartD); } }

        internal static void BeginFrame()
        {
            frame++;
            // Each frame counts as exactly 1/60 s of real time, so realtimeSinceStartup and
            // deltaTime never reflect the wall clock. Unity measures the real time that passed
            // between frames.
            realD += FrameSeconds;
            m_Delta = (float)(FrameSeconds * timeScale);
            m_SmoothDelta = frame == 1 ? m_Delta : m_SmoothDelta + (m_Delta - m_SmoothDelta) * 0.2f;
            timeD += m_Delta;
        }

        internal static void Reset()
        {
            frame = 0;
            timeD = fixedTimeD = levelStartD = realD = 0;
            inFixedStep = false;
            m_Delta = m_SmoothDelta = 0f;
            timeScale = 1f;
        }
    }
}

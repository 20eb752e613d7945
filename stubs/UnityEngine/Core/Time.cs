// Stand-in for Unity's UnityEngine.Time: the engine clock. It advances by a fixed step each frame
// (Engine.FrameStep), so runs repeat; time and deltaTime are scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		private static float s_Time;
		private static float s_DeltaTime = Engine.FrameStep;
		private static float s_UnscaledDeltaTime = Engine.FrameStep;
		private static float s_Realtime;
		private static int s_FrameCount;
		private static float s_TimeScale = 1f;
		private static float s_FixedDeltaTime = 0.02f;

		internal static bool inFrame;

		public static float time
		{
			get { return s_Time; }
		}

		public static float deltaTime
		{
			get { return s_DeltaTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return s_UnscaledDeltaTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return s_Realtime; }
		}

		public static int frameCount
		{
			get { return s_FrameCount; }
		}

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		public static float fixedDeltaTime
		{
			get { return s_FixedDeltaTime; }
			set { s_FixedDeltaTime = value; }
		}

		internal static void Advance(float step)
		{
			s_FrameCount++;
			s_UnscaledDeltaTime = step;
			s_DeltaTime = step * s_TimeScale;
			s_Time += s_DeltaTime;
			s_Realtime += step;
			inFrame = true;
		}

		// The app away in the background: the real clock goes on, the frames' clock (time) does not
		// (Unity caps the first frame back at its maximum delta time).
		internal static void Away(float seconds)
		{
			s_Realtime += seconds;
		}

		internal static void Reset()
		{
			s_Time = 0f;
			s_Realtime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
			s_DeltaTime = Engine.FrameStep;
			s_UnscaledDeltaTime = Engine.FrameStep;
			s_FixedDeltaTime = 0.02f;
			inFrame = false;
		}
	}
}

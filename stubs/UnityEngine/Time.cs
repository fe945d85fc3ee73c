// Engine stand-in (not Unity): Time - the game clock that EngineHost.Frame advances.
namespace UnityEngine
{
	public static class Time
	{
		static float s_Time, s_DeltaTime, s_Real, s_TimeScale = 1f;
		static int s_FrameCount;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		/// <summary>
		/// Not smoothed here, unlike Unity: it returns this frame's deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return s_DeltaTime; } }
		public static float realtimeSinceStartup { get { return s_Real; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }

		internal static void Advance(float dt)
		{
			s_FrameCount++;
			s_Real += dt;
			s_DeltaTime = dt * s_TimeScale;
			s_Time += s_DeltaTime;
		}
		internal static void Reset() { s_Time = 0f; s_DeltaTime = 0f; s_Real = 0f; s_TimeScale = 1f; s_FrameCount = 0; }
	}
}

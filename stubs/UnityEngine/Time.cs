// Stand-in for UnityEngine.Time: scaled and unscaled frame time, advanced by the player loop.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Frame time. deltaTime follows timeScale; unscaledDeltaTime and realtimeSinceStartup do not.
	/// realtimeSinceStartup advances with the frames' unscaled time (the host steps time, it does not wait).
	/// </summary>
	public static class Time
	{
		internal static double s_Time = 0.0;
		internal static double s_UnscaledTime = 0.0;
		internal static double s_RealTime = 0.0;
		internal static double s_LevelLoadTime = 0.0;
		internal static float s_DeltaTime = 0f;
		internal static float s_UnscaledDeltaTime = 0f;
		internal static float s_TimeScale = 1f;
		internal static int s_FrameCount = 0;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float unscaledTime { get { return (float)s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float realtimeSinceStartup { get { return (float)s_RealTime; } }
		public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = Math.Max(0f, value); }
		}

		internal static void BeginFrame(float dt)
		{
			s_FrameCount++;
			s_UnscaledDeltaTime = dt;
			s_DeltaTime = dt * s_TimeScale;
			s_Time += s_DeltaTime;
			s_UnscaledTime += dt;
			s_RealTime += dt;
		}

		internal static void Reset()
		{
			s_Time = 0.0;
			s_UnscaledTime = 0.0;
			s_RealTime = 0.0;
			s_LevelLoadTime = 0.0;
			s_DeltaTime = 0f;
			s_UnscaledDeltaTime = 0f;
			s_TimeScale = 1f;
			s_FrameCount = 0;
			fixedDeltaTime = 0.02f;
		}
	}
}

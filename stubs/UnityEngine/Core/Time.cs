// Stand-in for UnityEngine.Time (Unity engine): simulated clocks advanced by EngineLoop.Step — each
// frame 1/60 s unscaled and 1/60*timeScale scaled; inside fixed steps deltaTime = fixedDeltaTime and
// time = fixedTime. Never the wall clock.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Simulated clocks kept as doubles and read as floats. Here smoothDeltaTime simply returns
	/// deltaTime, unlike Unity, which smooths it over recent frames.
	/// </summary>
	public static class Time
	{
		internal static double timeD, unscaledD, fixedTimeD, levelLoadD;
		internal static bool inFixed;
		static float dt, scale = 1f, fixedDt = 0.02f;

		public static float deltaTime { get { return inFixed ? fixedDt : dt; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return EngineLoop.FrameCount > 0 ? EngineLoop.FrameTime : 0f; } }
		public static float fixedDeltaTime { get { return fixedDt; } set { fixedDt = Math.Max(0.0001f, value); } }
		public static float time { get { return (float)(inFixed ? fixedTimeD : timeD); } }
		public static float fixedTime { get { return (float)fixedTimeD; } }
		public static float unscaledTime { get { return (float)unscaledD; } }
		public static float realtimeSinceStartup { get { return (float)unscaledD; } }
		public static float timeSinceLevelLoad { get { return (float)(timeD - levelLoadD); } }
		public static int frameCount { get { return EngineLoop.FrameCount; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

		internal static void BeginFrame()
		{
			dt = EngineLoop.FrameTime * scale;
			timeD += dt;
			unscaledD += EngineLoop.FrameTime;
		}

		internal static void BeginFixed(double step)
		{
			fixedTimeD += step;
			inFixed = true;
		}

		internal static void ResetClock()
		{
			timeD = unscaledD = fixedTimeD = levelLoadD = 0;
			inFixed = false;
			dt = 0f;
			scale = 1f;
			fixedDt = 0.02f;
		}
	}
}

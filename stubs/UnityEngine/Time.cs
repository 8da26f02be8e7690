// Stands in for UnityEngine.Time: the clock of the player loop, advanced by EngineHost.Step.
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale
		{
			get { return scale; }
			set { if (value < 0f) Debug.LogError("Time.timeScale is out of range."); else scale = value; }
		}

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * scale;
			time += deltaTime;
			unscaledTime += dt;
			// realtimeSinceStartup follows the host's steps, not the wall clock as in Unity.
			realtimeSinceStartup += dt;
		}

		internal static void Reset()
		{
			scale = 1f;
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}
}

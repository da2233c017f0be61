// Stand-in for the Unity engine's Time: the clock moves only when EngineLoop runs a frame, by a
// fixed step, so that runs repeat.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get { return time; } }
		public static float unscaledDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get { return time; } }
		public static float timeSinceLevelLoad { get { return time; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			deltaTime = step;
			time += step;
			frameCount++;
		}

		internal static void Restart()
		{
			time = deltaTime = 0f;
			frameCount = 0;
		}
	}
}

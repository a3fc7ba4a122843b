// Engine stand-in for Time: the frame clock that EngineHost.Frame advances.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		static double realNow;

		public static float deltaTime { get; private set; }

		public static float unscaledDeltaTime { get; private set; }

		public static float timeScale { get; set; } = 1f;

		/// <summary>Unscaled seconds since the start, on the host's frame clock.</summary>
		public static float realtimeSinceStartup => (float)realNow;

		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			now += deltaTime;
			realNow += dt;
		}

		internal static void Reset()
		{
			now = realNow = 0;
			deltaTime = unscaledDeltaTime = 0;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}

// Stand-in for UnityEngine.Time (fixed frame time, advanced by Engine.Step).
namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Scaled seconds since the start, kept in double so waits don't drift.</summary>
		internal static double now;

		public static float deltaTime { get; internal set; } = Engine.FrameTime;
		public static float time { get { return (float)now; } }
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			now = 0d;
			frameCount = 0;
			deltaTime = Engine.FrameTime;
		}
	}
}

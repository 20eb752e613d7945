// Stand-in for Unity's UnityEngine.Profiling.Profiler: marks named sections for the profiler window.
// No profiler is attached here, so the marks record nothing.
namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		public static void BeginSample(string name)
		{
		}

		public static void EndSample()
		{
		}
	}
}

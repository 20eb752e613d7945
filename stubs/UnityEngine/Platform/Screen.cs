// Stand-in for Unity's UnityEngine.Screen: the display's size in pixels and its density. No display
// exists here, so the screen is a fixed landscape 1136x640 at 326 dpi, which the start may change
// with SetResolution before the game runs.
namespace UnityEngine
{
	public static class Screen
	{
		private static int screenWidth = 1136;
		private static int screenHeight = 640;

		public static int width
		{
			get { return screenWidth; }
		}

		public static int height
		{
			get { return screenHeight; }
		}

		public static float dpi
		{
			get { return 326f; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			screenWidth = width;
			screenHeight = height;
		}
	}
}

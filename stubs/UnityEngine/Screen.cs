// Stands in for UnityEngine.Screen: the display size, which the host sets (EngineHost.SetScreenSize).
namespace UnityEngine
{
	public static class Screen
	{
		internal const int DefaultWidth = 1080, DefaultHeight = 1920;
		internal static int w = DefaultWidth, h = DefaultHeight;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}
}

// Engine stand-in for Screen: the size of the phone screen in pixels (portrait).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
	}
}

// Engine stand-in for Input: the touches, keys and mouse releases that the host feeds in for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Touch[] touchList = new Touch[0];
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<int> mouseUps = new HashSet<int>();

		public static int touchCount => touchList.Length;

		public static Touch GetTouch(int index) => touchList[index];

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		public static bool GetMouseButtonUp(int button) => mouseUps.Contains(button);

		internal static void Clear()
		{
			touchList = new Touch[0];
			keysDown.Clear();
			mouseUps.Clear();
		}
	}
}

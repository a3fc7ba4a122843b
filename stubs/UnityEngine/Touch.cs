// Engine stand-in for Touch: one finger on the screen in this frame.
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; set; }

		/// <summary>How far the finger moved since the last frame, in pixels.</summary>
		public Vector2 deltaPosition { get; set; }

		public TouchPhase phase { get; set; }
	}
}

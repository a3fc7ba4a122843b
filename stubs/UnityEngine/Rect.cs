// Engine stand-in for Rect: an axis-aligned 2D rectangle by its left edge and its size.
namespace UnityEngine
{
	public struct Rect
	{
		public float x { get; set; }
		public float width { get; set; }
		public float height { get; set; }

		public Rect(float x, float y, float width, float height) { this.x = x; this.width = width; this.height = height; }

		public Vector2 size => new Vector2(width, height);
		public float xMax => x + width;
	}
}

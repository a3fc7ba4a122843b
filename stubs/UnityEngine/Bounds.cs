// Engine stand-in for Bounds: an axis-aligned box by centre and size.
namespace UnityEngine
{
	/// <summary>
	/// This stub has fewer members than Unity's Bounds: Contains, Expand and Encapsulate(Bounds)
	/// are absent.
	/// </summary>
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 size => extents * 2f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			extents = (max - min) * 0.5f;
			center = min + extents;
		}

		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			SetMinMax(new Vector3(System.MathF.Min(lo.x, point.x), System.MathF.Min(lo.y, point.y), System.MathF.Min(lo.z, point.z)),
				new Vector3(System.MathF.Max(hi.x, point.x), System.MathF.Max(hi.y, point.y), System.MathF.Max(hi.z, point.z)));
		}

		public bool Intersects(Bounds other)
		{
			Vector3 lo = min, hi = max, olo = other.min, ohi = other.max;
			return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
		}
	}
}

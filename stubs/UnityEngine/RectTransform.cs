// Engine stand-in for RectTransform: a UI transform with a size; its anchors sit at the parent's centre.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		/// <summary>With the anchors at the parent's centre this is the local x and y.</summary>
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta { get; set; }

		/// <summary>The rectangle in local space, centred on the object (the pivot in the middle).</summary>
		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
	}
}

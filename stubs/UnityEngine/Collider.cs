// Engine stand-in for Collider: a shape that sends OnTriggerEnter when it starts to overlap another.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger { get; set; }

		/// <summary>The axis-aligned box the shape takes in the world.</summary>
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}
}

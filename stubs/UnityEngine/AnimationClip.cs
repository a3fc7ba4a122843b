// Engine stand-in for AnimationClip: a named clip of a given length; it holds no curves.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		/// <summary>Seconds. Set directly here (stand-in), since no curves define it.</summary>
		public float length;
	}
}

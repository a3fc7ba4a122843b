// Engine stand-in for TouchPhase: where a touch is in its life.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}
}

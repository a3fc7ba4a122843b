// Engine stand-in for WrapMode: what an animation does at the end of its clip.
namespace UnityEngine
{
	public enum WrapMode { Loop = 2 }
}

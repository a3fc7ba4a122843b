// Engine stand-in for Canvas: the root of a UI tree; nothing is laid out or drawn.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}
}

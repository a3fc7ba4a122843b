// Engine stand-in for IPointerExitHandler: told when the pointer leaves the object.
namespace UnityEngine.EventSystems
{
	public interface IPointerExitHandler : IEventSystemHandler
	{
	}
}

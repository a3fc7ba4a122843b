// Engine stand-in for IPointerEnterHandler: told when the pointer enters the object.
namespace UnityEngine.EventSystems
{
	public interface IPointerEnterHandler : IEventSystemHandler
	{
	}
}

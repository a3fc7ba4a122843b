// Engine stand-in for IEventSystemHandler: the base of every UI event handler interface.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}
}

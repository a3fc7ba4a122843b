// Engine stand-in for BaseEventData: a UI event and the event system that sends it.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
			this.eventSystem = eventSystem;
		}

		protected EventSystem eventSystem { get; }
	}
}

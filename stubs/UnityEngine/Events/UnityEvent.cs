// Engine stand-in for UnityEvent: listeners without arguments, called in the order added.
namespace UnityEngine.Events
{
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);

		public void Invoke()
		{
			foreach (UnityAction call in Listeners)
				call();
		}
	}
}

// Engine stand-in for UnityEvent<T0>: listeners taking one argument, called in the order added.
namespace UnityEngine.Events
{
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);

		public void RemoveListener(UnityAction<T0> call) => Remove(call);

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in Listeners)
				call(arg0);
		}
	}
}

// Engine stand-in for UnityEventBase: the listener list shared by UnityEvent and UnityEvent<T0>.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		readonly List<System.Delegate> listeners = new List<System.Delegate>();

		protected void Add(System.Delegate call) => listeners.Add(call);

		protected void Remove(System.Delegate call) => listeners.RemoveAll(l => l.Equals(call));

		/// <summary>The listeners as they are now, so a listener may add or remove others during Invoke.</summary>
		protected System.Delegate[] Listeners => listeners.ToArray();
	}
}

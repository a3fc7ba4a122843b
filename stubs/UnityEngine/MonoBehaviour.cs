// Engine stand-in for MonoBehaviour: a script; the engine sends it messages and runs its coroutines.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool isOn;
		[NonSerialized] internal bool started;

		bool Active => !destroyed && gameObject.activeInHierarchy;

		/// <summary>
		/// Brings the script in step with its object: Awake the first time the object is active, then OnEnable or
		/// OnDisable as it is switched; its coroutines stop while the object is inactive.
		/// </summary>
		internal void Sync()
		{
			if (destroyed)
				return;
			if (!awoken && Active)
			{
				awoken = true;
				EngineHost.Send(this, "Awake");
			}
			bool on = awoken && Active && enabled;
			if (on != isOn)
			{
				isOn = on;
				EngineHost.Send(this, on ? "OnEnable" : "OnDisable");
			}
			if (!Active)
				EngineHost.StopCoroutines(this, null);
		}

		/// <summary>Runs the routine up to its first yield before returning.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = EngineHost.FindMessage(GetType(), methodName, 0);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Run((IEnumerator)method.Invoke(this, null), methodName);
		}

		Coroutine Run(IEnumerator routine, string methodName)
		{
			if (!Active)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineHost.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine) => EngineHost.StopCoroutines(this, c => c.routine == routine);

		public void StopCoroutine(string methodName) => EngineHost.StopCoroutines(this, c => c.methodName == methodName);

		public void StopAllCoroutines() => EngineHost.StopCoroutines(this, null);
	}
}

// Engine stand-in for EventSystem: the scene's UI event system; whether the pointer is over UI is what the host tells it.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

		/// <summary>The first enabled event system, null while none is.</summary>
		public static EventSystem current
		{
			get { return enabledSystems.Count > 0 ? enabledSystems[0] : null; }
		}

		void OnEnable()
		{
			enabledSystems.Add(this);
		}

		void OnDisable()
		{
			enabledSystems.Remove(this);
		}

		public bool IsPointerOverGameObject(int pointerId) => EngineHost.PointerOverUI;
	}
}

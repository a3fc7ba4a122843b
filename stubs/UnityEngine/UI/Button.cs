// Engine stand-in for Button: a click on an active, enabled button invokes onClick.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick => m_OnClick;

		public void OnPointerClick(PointerEventData eventData)
		{
			if (enabled && gameObject.activeInHierarchy)
				m_OnClick.Invoke();
		}
	}
}

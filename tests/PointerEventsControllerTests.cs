// PointerEventsController: a click plays one grow-then-shrink pulse, then onClick fires once.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Xunit;

public class PointerEventsControllerTests
{
	[Fact]
	public void AClickOnAButtonGrownByHoverActsOnce()
	{
		Fresh.Start();
		PointerEventsController button = new GameObject("button").AddComponent<PointerEventsController>();
		int clicks = 0;
		button.onClick = new UnityEvent();
		button.onClick.AddListener(() => clicks++);
		button.OnPointerEnter(new PointerEventData(EventSystem.current));
		Fresh.Frames(0.3f);

		// The release reaches Update before the event system hands on the click.
		EngineHost.ReleaseMouseButton(0);
		EngineHost.Frame(1 / 60f);
		button.OnPointerClick(new PointerEventData(EventSystem.current));
		Fresh.Frames(0.5f);

		Assert.Equal(1, clicks);
	}
}

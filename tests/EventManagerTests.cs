// EventManager: listeners by event name, fired synchronously with the caller's parameters.
using System.Collections.Generic;
using Xunit;

public class EventManagerTests
{
	[Fact]
	public void TriggerCallsEveryListenerOfThatNameWithTheParams()
	{
		EventManager.Initialize();
		List<string> calls = new List<string>();
		EventManager.EventParams sent = new EventManager.NativeMessageEventParams("hi");
		EventManager.StartListening("T_A", p => calls.Add("a1 " + ((EventManager.NativeMessageEventParams)p).message));
		// p == sent passes only if the listener gets the very object given to TriggerEvent.
		EventManager.StartListening("T_A", p => calls.Add("a2 " + (p == sent)));
		EventManager.StartListening("T_B", p => calls.Add("b"));

		EventManager.TriggerEvent("T_A", sent);
		// A name with no listeners is triggered without error and calls nothing.
		EventManager.TriggerEvent("T_NOBODY", sent);

		// Both T_A listeners run in the order they were added; the T_B listener never runs.
		Assert.Equal(new[] { "a1 hi", "a2 True" }, calls);
	}

	[Fact]
	public void StopListeningRemovesOnlyThatListener()
	{
		EventManager.Initialize();
		List<string> calls = new List<string>();
		// The delegate is kept in a variable so StopListening gets the same instance that
		// StartListening added.
		UnityEngine.Events.UnityAction<EventManager.EventParams> one = p => calls.Add("one");
		EventManager.StartListening("T_STOP", one);
		EventManager.StartListening("T_STOP", p => calls.Add("two"));

		EventManager.StopListening("T_STOP", one);
		EventManager.TriggerEvent("T_STOP", new EventManager.EventParams());

		Assert.Equal(new[] { "two" }, calls);
	}

	[Fact]
	public void InitializeAgainKeepsTheListeners()
	{
		EventManager.Initialize();
		int calls = 0;
		EventManager.StartListening("T_AGAIN", p => calls++);

		EventManager.Initialize();
		EventManager.TriggerEvent("T_AGAIN", new EventManager.EventParams());

		// Exactly 1 call: a clearing Initialize would give 0, and a listener registered twice
		// would give 2.
		Assert.Equal(1, calls);
	}
}

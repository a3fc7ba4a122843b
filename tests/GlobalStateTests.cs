// GlobalState: a stack of screens, the top one current.
using Xunit;

public class GlobalStateTests
{
	[Fact]
	public void PushMakesTheStateCurrentAndPopRestoresTheOneBelow()
	{
		// The current state is recorded instead of assumed, because the shared stack need not
		// start empty. The last check needs only the two pops to undo the two pushes.
		GlobalState.State before = GlobalState.CurrentState();

		GlobalState.PushState(GlobalState.State.GAME);
		GlobalState.PushState(GlobalState.State.GAME_OVER);
		Assert.Equal(GlobalState.State.GAME_OVER, GlobalState.CurrentState());
		GlobalState.PopState();
		Assert.Equal(GlobalState.State.GAME, GlobalState.CurrentState());
		GlobalState.PopState();

		Assert.Equal(before, GlobalState.CurrentState());
	}
}

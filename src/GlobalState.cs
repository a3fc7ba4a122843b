/*
 * Tracks app states in a static ten-slot stack; index starts at zero, whose slot holds NONE, and
 * each push writes one slot higher.
 */
using UnityEngine;

public class GlobalState {
	public enum State{
		NONE = 0, 
		GAME = 1, 
		CHARACTER_SHOP = 2, 
		GAME_OVER = 3,
        HOME = 4
	};

	private static State[] stack = new State[10];
	private static int index = 0;

    public static State CurrentState()
    {
		return stack[index];
	}

	public static void PushState(State state)
    {
		stack[++index] = state;
	}

	public static void PopState()
    {
		--index;
	}
}

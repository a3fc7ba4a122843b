// Engine stand-in for KeyCode: the keys the game reads (Escape is the phone's back button).
namespace UnityEngine
{
	public enum KeyCode
	{
		Return = 13,
		Escape = 27
	}
}

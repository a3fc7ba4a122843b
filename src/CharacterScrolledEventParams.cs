/// <summary>
/// Sent with CHARACTER_SCROLLED: the hero now centred in the picker.
/// </summary>
public class CharacterScrolledEventParams : EventManager.EventParams
{
	public Character character;
	public CharacterScrolledEventParams(Character c)
	{
		character = c;
	}
}

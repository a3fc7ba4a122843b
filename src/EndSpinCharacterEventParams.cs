/// <summary>
/// Sent with SPIN_END: the name and category of the hero the spin landed on.
/// </summary>
public class EndSpinCharacterEventParams : EventManager.EventParams
{
	public string charName;
	public CharacterCategory charCategory;
}

using UnityEngine;

/// <summary>
/// On each hero prefab of HippoSource. ID is the hero's store item; the object's name is the name
/// shown to the player. index and unlocked are filled in at run time by HippoSource and the picker.
/// </summary>
public class Character : MonoBehaviour
{
	public string ID;
	public CharacterCategory category;
	public int index;
	public bool unlocked;

	/// <summary>
	/// The colour the category label is drawn in, one per category.
	/// </summary>
	public static Color CategoryColor(CharacterCategory category)
	{
		switch (category)
		{
		case CharacterCategory.RARE:
			return Global.HexToColor("2F8FE0");
		case CharacterCategory.UNIQUE:
			return Global.HexToColor("A24BDB");
		case CharacterCategory.UNICORN:
			return Global.HexToColor("F2A900");
		default:
			return Global.HexToColor("8A8A8A");
		}
	}
}

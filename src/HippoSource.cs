/*
 * Holds the character prefabs in a ScriptableObject loaded from Resources on first access and
 * exposes their Character components. The characters array is built once, sorted by category and
 * then prefab order, and every read refreshes each unlocked flag from Settings. Category and ID
 * lookups read this data, and an unknown ID resolves to the default character's prefab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[CreateAssetMenu(fileName = "HippoSource", menuName = "Assets/HippoSource", order = 1)]
public class HippoSource : ScriptableObject {
    public const string DefaultCharacterID = "DEF-HERO";
    public const string KetcherCharacterID = "K";

    public const int UnlockCost = 999;

    private const string InstancePath = "HippoSource";
	private static HippoSource instance = null;
	public static HippoSource Instance {
        get {
            if (instance == null) {
                instance = Resources.Load<HippoSource>(InstancePath);
                // Clearing the cache makes the first characters read rebuild it from hippos.
                instance.characters_ = null;
            }
            return instance;
        }
    }

	public GameObject[] hippos;
	private Character[] characters_ ;

	public Character[] characters
    {
        get {
            if (characters_ == null || characters_.Length == 0) {
                characters_ = new Character[hippos.Length];
                for (int n = 0; n < hippos.Length; n ++) {
                    characters_[n] = hippos[n].GetComponent<Character>();
                    characters_[n].index = n;
                }
                // The nested characters read finds characters_ filled, so it refreshes flags and
                // returns that same array, which the sort reorders in place.
                SortedByCategory(characters);
            }

            for (int i = 0; i < characters_.Length; i ++) {
                characters_[i].unlocked = Settings.IsCharacterUnlocked(characters_[i].ID);
            }
            return characters_;
        }
    }
	
	public List<Character> CharactersBycategory(CharacterCategory cat)
	{
		List<Character> res = new List<Character>();
		foreach(Character c in characters)
		{
			if(c.category == cat)
				res.Add(c);
		}
		return res;
	}
	
	public GameObject CharacterPrefabByID(string id)
	{
		GameObject res = System.Array.Find(hippos, g => string.Compare(id, g.GetComponent<Character>().ID) == 0);
		if (res != null)
			return res;
		else
			return CharacterPrefabByID(HippoSource.DefaultCharacterID);
	}

	public void SortedByCategory(Character[] chs)
	{
		System.Array.Sort(chs, 
			(Character c1, Character c2) =>
			{
				// Category order comes first, then the index set from prefab order; the tiebreak
				// matters because Array.Sort is not stable.
				int cres = (int)c1.category - (int)c2.category;
				if(cres != 0)
					return cres;
				else
					return c1.index - c2.index;
			}
		);
	}
}

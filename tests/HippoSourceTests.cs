// HippoSource: the hero roster, sorted for the picker, and the default hero for an unknown id.
using System.Linq;
using UnityEngine;
using Xunit;

public class HippoSourceTests
{
	[Fact]
	public void HeroesSortByCategoryThenOriginalOrder()
	{
		Fresh.Start();
		// The indexes and categories are 0 RARE, 1 COMMON, 2 UNICORN, 3 COMMON and 4 RARE. The
		// expected order 1,3,0,4,2 puts COMMON before RARE before UNICORN, and keeps equal
		// categories in index order.
		CharacterCategory[] categories = { CharacterCategory.RARE, CharacterCategory.COMMON, CharacterCategory.UNICORN, CharacterCategory.COMMON, CharacterCategory.RARE };
		Character[] heroes = new Character[categories.Length];
		for (int i = 0; i < heroes.Length; i++)
		{
			heroes[i] = new GameObject("hero" + i).AddComponent<Character>();
			heroes[i].category = categories[i];
			heroes[i].index = i;
		}

		HippoSource.Instance.SortedByCategory(heroes);

		Assert.Equal(new[] { 1, 3, 0, 4, 2 }, heroes.Select(h => h.index));
		// The live roster must already follow the same order. It must be as long as hippos, and
		// each neighbouring pair must rise by category, or by index when categories are equal.
		Character[] roster = HippoSource.Instance.characters;
		Assert.Equal(HippoSource.Instance.hippos.Length, roster.Length);
		for (int i = 1; i < roster.Length; i++)
			Assert.True(roster[i - 1].category < roster[i].category || roster[i - 1].category == roster[i].category && roster[i - 1].index < roster[i].index);
	}

	[Fact]
	public void UnknownHeroIdFallsBackToTheDefaultHeroPrefab()
	{
		Fresh.Start();

		// An id that matches no hero must yield the prefab for DefaultCharacterID. A known id such
		// as KetcherCharacterID must yield its own prefab.
		Assert.Equal(HippoSource.DefaultCharacterID, HippoSource.Instance.CharacterPrefabByID("NO-SUCH-HERO").GetComponent<Character>().ID);
		Assert.Equal(HippoSource.KetcherCharacterID, HippoSource.Instance.CharacterPrefabByID(HippoSource.KetcherCharacterID).GetComponent<Character>().ID);
	}
}

using UnityEngine;
using System.Collections.Generic;

public class MathUtils
{
	/// <summary>
	/// One item of a list or array, each equally likely.
	/// </summary>
	public static T GetRandomItem<T>(IList<T> items)
	{
		return items[Random.Range(0, items.Count)];
	}
}

using UnityEngine;
using System.Collections.Generic;

public class Global
{
	/// <summary>
	/// The outer edges of the four lanes. PlayGame sets them in Awake; these are its values, lanes
	/// centred at x -2, -1, 0 and 1.
	/// </summary>
	public static float wallLeft = -2.5f;
	public static float wallRight = 1.5f;

	/// <summary>
	/// Centre height of a block: block meshes are 0.6 high around their centre, so a block stands
	/// on the ground at y 0, where the cube rolls.
	/// </summary>
	public const float ENEMY_POS_Y = 0.3f;

	/// <summary>
	/// "RRGGBB" to an opaque colour, e.g. "DEDEDE" is 222/255 on each channel.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		float r = System.Convert.ToInt32(hex.Substring(0, 2), 16) / 255f;
		float g = System.Convert.ToInt32(hex.Substring(2, 2), 16) / 255f;
		float b = System.Convert.ToInt32(hex.Substring(4, 2), 16) / 255f;
		return new Color(r, g, b, 1);
	}

	/// <summary>
	/// Clash rule for placing a point: failed holds [arrow, hole, spring, mask], and the last one
	/// that clashes wins, being the type now placed. Answers its index, or -1 when none clashes.
	/// </summary>
	public static int CheckPoint(List<bool> failed)
	{
		for (int i = failed.Count - 1; i >= 0; i--)
		{
			if (failed[i])
			{
				return i;
			}
		}
		return -1;
	}
}

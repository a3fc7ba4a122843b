public class Config
{
	/// <summary>
	/// Rows at the start of the track whose path is laid in advance: the player's own lane (in
	/// the tutorial, the straight run, its turn and the lane after it); their other cells are
	/// blocks. PlayGame sets it in Awake: 6 for a run, 15 for the tutorial.
	/// </summary>
	public static int freeRowCount = 6;
}

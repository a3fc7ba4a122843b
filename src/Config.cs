public class Config
{
	/// <summary>
	/// Rows at the start of the track that hold only the player's lane and no blocks. PlayGame
	/// sets it in Awake: 6 for a run, 15 for the tutorial.
	/// </summary>
	public static int freeRowCount = 6;
}

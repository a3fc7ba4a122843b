/// <summary>
/// The text shared with a screenshot of the game over.
/// </summary>
public class ShareMessage
{
	public static readonly ShareMessage Instance = new ShareMessage();

	public string GetShareMessage(int score)
	{
		return "I just scored " + score + "! Can you beat me?";
	}
}

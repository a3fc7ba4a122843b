/// <summary>
/// The text shared with a screenshot of the game over.
/// </summary>
public class ShareMessage
{
	private static ShareMessage instance = null;

	public static ShareMessage Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ShareMessage();
			}
			return instance;
		}
	}

	public string GetShareMessage(int score)
	{
		return "I just scored " + score + "! Can you beat me?";
	}
}

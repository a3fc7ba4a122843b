/// <summary>
/// Sent with SPIN_START: the coins a spin costs and the coins left after it.
/// </summary>
public class StartSpinCharacterEventParams : EventManager.EventParams
{
	public int spendCoin;
	public int remainCoin;
	public StartSpinCharacterEventParams(int spend, int remain)
	{
		spendCoin = spend;
		remainCoin = remain;
	}
}

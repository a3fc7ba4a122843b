/// <summary>
/// Sent with COIN_REWARDED and COIN_BOUGHT: the coins just credited.
/// </summary>
public class CoinRewardedEventParams : EventManager.EventParams
{
	public int rewardedCoin;
	public CoinRewardedEventParams(int coin)
	{
		rewardedCoin = coin;
	}
}

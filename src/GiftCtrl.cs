using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The free gift: the box pops up, shakes and bursts, its coins fly out and are credited. The
/// game-over panel shows them as its bonus when it comes back.
/// </summary>
public class GiftCtrl : MonoBehaviour
{
	const int BurstCoinCount = 12;

	public MenuGiftCtrl menuGiftCtrl;
	public GameObject giftBox;
	public int minCoin = 20;
	public int maxCoin = 60;

	private List<GameObject> coins = new List<GameObject>();

	public void Show()
	{
		gameObject.SetActive(true);
		StartCoroutine(StartOpen());
	}

	public void Hide()
	{
		foreach (GameObject coin in coins)
		{
			PoolCtrl.Instance.ReleaseObject(coin);
		}
		coins.Clear();
		gameObject.SetActive(false);
	}

	IEnumerator StartOpen()
	{
		giftBox.SetActive(true);
		giftBox.transform.localScale = Vector3.zero;
		GameSound.PlaySoundEffect(AudioCtrl.Instance.giftDrop);
		GameUtil.ScaleGO(this, giftBox, 0.3f, Vector3.one, 0);

		yield return new WaitForSeconds(0.5f);

		GameUtil.ShakeGO(this, giftBox, 0.01f, 0.8f);

		yield return new WaitForSeconds(0.8f);

		GameUtil.ScaleGO(this, giftBox, 0.2f, new Vector3(3, 3, 3), 0);

		yield return new WaitForSeconds(0.2f);

		giftBox.SetActive(false);

		// The coins burst out in a ring across this object's x-y plane.
		Vector3 from = giftBox.transform.position;
		for (int i = 0; i < BurstCoinCount; i++)
		{
			GameObject coin = PoolCtrl.Instance.GetObject(EntityType.GiftCoin);
			coin.transform.position = from;
			GameUtil.SetLayerRecurtive(coin, gameObject.layer);
			float angle = Mathf.PI * 2 * i / BurstCoinCount;
			Vector3 to = from + transform.TransformDirection(new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0)) * Random.Range(1.0f, 2.0f);
			GameUtil.MoveGO(this, coin, 0.4f, to, 0);
			coins.Add(coin);
		}
		GameSound.PlaySoundEffect(AudioCtrl.Instance.earnCoin);

		int amount = Random.Range(minCoin, maxCoin + 1);
		Settings.AddCoin(amount, true);
		Settings.SetGiftPlayCounter(0);
		TempSetting.BonusCoin = amount;
		menuGiftCtrl.OnGiftOpened(amount);
	}
}

/*
 * Gift overlay that shows the gift animation with the coin amount hidden until OnGiftOpened
 * reveals the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGiftCtrl : MonoBehaviour {

	public GiftCtrl giftCtrl;
	public Text coinText;
	public GameObject coinIcon;

	public void Show() {
		giftCtrl.Show();
		gameObject.SetActive(true);
		coinText.gameObject.SetActive(false);
		coinIcon.SetActive(false);
	}

	public void Hide() {
		giftCtrl.Hide();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Reveals the coin text and icon that Show hid.
	/// </summary>
	public void OnGiftOpened(int coinValue) {
		coinText.gameObject.SetActive(true);
		coinIcon.SetActive(true);
		coinText.text = "" + coinValue;
	}
}

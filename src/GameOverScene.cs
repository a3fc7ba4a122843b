/*
 * Lays out and animates the game-over menu. Awake reads this panel's rect, puts the shop button at
 * positive x beyond half the panel width and the retry button at the mirrored negative x, and
 * turns the bottom button edge-on. It then calls Show, whose coroutine slides both buttons to x 0
 * and then turns the bottom button flat. The retry and home handlers load other scenes by name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOverScene : MonoBehaviour {

	private GameObject btnShop;
	private GameObject btnRetry;
	private GameObject btnBottom;
	private Rect pixelRect;
	private float widthHalf;

	private float GetHalf(float number) { return number * 0.5f; }

	private RectTransform GetRectTransform(GameObject obj) {
		return obj.GetComponent<RectTransform> ();
	}

	private Vector2 GetSize(GameObject obj) {
		return GetRectTransform (obj).rect.size;
	}

	private void SetUIPosition(GameObject obj, Vector2 pos) {
		GetRectTransform (obj).anchoredPosition = pos;
	}

	void Awake()
	{
		pixelRect = GetRectTransform (this.gameObject).rect;
		widthHalf = GetHalf (pixelRect.width);

		btnShop = GameObject.Find("btnShop");
		btnRetry = GameObject.Find ("btnRetry");
		btnBottom = GameObject.Find ("btnBottom");

		// For example, a panel width of 1000 and a button width of 200 give x = 500 + 120 = 620,
		// and y is 5% of the panel height below 0.
		SetUIPosition (btnShop, new Vector2 (widthHalf + GetSize(btnShop).x * 0.6f, -pixelRect.height * 0.05f));
		// This reads shop's new y, so shop must be placed first; retry sits 1.5 of its own heights
		// below it.
		SetUIPosition (btnRetry, new Vector2 (-widthHalf - GetSize(btnRetry).x * 0.6f, GetRectTransform(btnShop).anchoredPosition.y - GetSize(btnRetry).y * 1.5f));

		btnBottom.transform.RotateAround (btnBottom.transform.position, Vector3.up, 90);
		Show ();
	}

	public void Show() {
		StartCoroutine("AnimateTitle");
	}

	IEnumerator AnimateTitle()
	{
		//left -> right
		while (GetRectTransform (btnRetry).anchoredPosition.x < 0) {
			GetRectTransform (btnShop).anchoredPosition += new Vector2 (-70, 0);
			GetRectTransform (btnRetry).anchoredPosition += new Vector2 (70, 0);

			// Both buttons move 70 a frame, so once retry passes 0 both are snapped to x 0, which
			// also ends the loop.
			if (GetRectTransform (btnRetry).anchoredPosition.x > 0) {
				GetRectTransform (btnShop).anchoredPosition = new Vector2 (0, GetRectTransform (btnShop).anchoredPosition.y);
				GetRectTransform (btnRetry).anchoredPosition = new Vector2 (0, GetRectTransform (btnRetry).anchoredPosition.y);
			}
			yield return null;
		}
		// rotation.y is a quaternion component, not degrees. At 90 degrees it is about 0.707, so
		// the first turn is about -9.3 degrees, repeating until y passes 0; the last turn
		// overshoots, so the button is then set flat.
		while (btnBottom.transform.rotation.y > 0) {
			btnBottom.transform.RotateAround(btnBottom.transform.position, Vector3.up, btnBottom.transform.rotation.y - 10);
			yield return null;
		}
		btnBottom.transform.rotation = Quaternion.identity;
		yield return null;
	}

	public void OnBtnRetryClick() {
		Debug.Log ("RETRY");
		Application.LoadLevel ("GameScene");
	}

	public void OnBtnShopClick() {

	}

	public void OnBtnHomeClick() {
        Application.LoadLevel("HomeScene");
	}

	public void OnBtnRankClick() {
	}

	public void OnBtnRateClick() {

	}

	public void OnBtnTwitterClick() {
		
	}
	
}

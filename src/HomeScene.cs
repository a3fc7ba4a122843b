/*
 * Awake finds the menu objects by name, shows only the sound-on button and places each element
 * relative to this panel's rect. Start then runs one coroutine that plays the intro in order: the
 * titles slide in, Play appears and turns flat, the logo slides left, and the bottom button turns
 * flat. The click handlers load the game scene or swap the two sound buttons.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Lays out and animates the home menu. The titles and the logo start off-screen, Play and the
/// bottom button edge-on.
/// </summary>
public class HomeScene : MonoBehaviour {

	private GameObject title1;
	private GameObject title2;
	private GameObject logo;
	private GameObject btnPlay;
	private GameObject btnBottom;
	private GameObject btnSoundOn;
	private GameObject btnSoundOff;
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

		title1 = GameObject.Find ("homeTitle1");
		title2 = GameObject.Find ("homeTitle2");
		logo = GameObject.Find ("logo");
		btnPlay = GameObject.Find ("btnPlay");
		btnSoundOn = GameObject.Find ("btnSoundOn");
		btnSoundOff = GameObject.Find ("btnSoundOff");
		btnBottom = GameObject.Find ("btnBottom");

		btnSoundOn.SetActive (true);
		btnSoundOff.SetActive (false);

		// The titles sit a quarter of the panel height above centre, for example 200 for a panel
		// 800 tall, and title1 sits 20% of title2's height higher.
		float height = pixelRect.height * 0.25f;

		SetUIPosition (title2, new Vector2 (widthHalf + GetSize(title2).x * 0.6f, height));
		SetUIPosition (title1, new Vector2 (-widthHalf - GetSize(title1).x * 0.6f, height + GetSize(title2).y * 0.2f));
		SetUIPosition (btnPlay, new Vector2 (0, -pixelRect.height * 0.15f));
		// For example, a panel 800 tall and a button 100 tall give y = -400 + 100 + 100 = -200.
		SetUIPosition (btnBottom, new Vector2 (0, -pixelRect.height * (0.5f) + 100 + GetSize(btnBottom).y));
		// This reads btnBottom's position, so btnBottom must be placed on the line above. The logo
		// starts a full panel width plus 0.6 of its own width to the right.
		SetUIPosition (logo, new Vector2 (pixelRect.width + GetSize(logo).x * 0.6f, GetRectTransform(btnBottom).anchoredPosition.y + GetSize(btnBottom).y));

		btnPlay.transform.RotateAround (btnPlay.transform.position, Vector3.up, 90);
		btnBottom.transform.RotateAround (btnBottom.transform.position, Vector3.up, 90);

		Debug.Log("PIXEL RECT: " + pixelRect.width + " x HEIGHT: " + pixelRect.height);
	}

	void Start () {
		StartCoroutine ("AnimateTitle");
	}

	void Update () {

	}

	IEnumerator AnimateTitle()
	{
		btnPlay.SetActive (false);

		// title1 moves right 70 a frame until its x is at least -70, so it can stop up to 70 short
		// of 0. title2 moves left only while its x is above 70, and it stops when title1 does.
		while (GetRectTransform (title1).anchoredPosition.x < -70) {
			GetRectTransform (title1).anchoredPosition += new Vector2 (70, 0);
			if (GetRectTransform (title2).anchoredPosition.x > 70) {
				GetRectTransform (title2).anchoredPosition += new Vector2 (-70, 0);
			}

			yield return null;
		}

		btnPlay.SetActive (true);
		// Same quaternion test as btnBottom below. About 9.3 degrees back per frame until y
		// passes 0, then set flat, as the last turn overshoots.
		while (btnPlay.transform.rotation.y > 0) {
			btnPlay.transform.RotateAround(btnPlay.transform.position, Vector3.up, btnPlay.transform.rotation.y - 10);
			yield return null;
		}
		btnPlay.transform.rotation = Quaternion.identity;
			
		// The logo moves left 70 a frame until its anchored x is at or below the xMax of Play's
		// local rect.
		while (GetRectTransform (logo).anchoredPosition.x > GetRectTransform(btnPlay).rect.xMax) {
			GetRectTransform(logo).anchoredPosition -= new Vector2(70, 0);
			yield return null;
		}


		while (btnBottom.transform.rotation.y > 0) {
			btnBottom.transform.RotateAround(btnBottom.transform.position, Vector3.up, btnBottom.transform.rotation.y - 10);
			yield return null;
		}
		btnBottom.transform.rotation = Quaternion.identity;
		yield return null;
	}

	public void OnBtnPlayClick() {
		Application.LoadLevel ("GameScene");
	}
		
	public void OnBtnSoundOnClick() {
		btnSoundOn.SetActive (false);
		btnSoundOff.SetActive (true);
	}

	public void OnBtnSoundOffClick() {
		btnSoundOff.SetActive (false);
		btnSoundOn.SetActive (true);
	}

	public void OnBtnLikeClick() {
		Debug.Log ("LIKE FB");
	}

	public void OnBtnRateClick() {
		Debug.Log ("RATE APP");
	}

	public void OnBtnAdsClick() {
		Debug.Log ("TURN OFF ADS");
	}
}

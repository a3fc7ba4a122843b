/*
 * Lays out the coins-to-go row (label image, coin text, coin image) for the current Localizer
 * language. It runs again on LANGUAGE_CHANGED and whenever MenuGameOverCtrl.RefreshUI calls
 * Refresh. In each language one or two elements get fixed positions, and the rest are placed to
 * the left of the coin text based on its measured width.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGameOverLocalizeCtrl : MonoBehaviour {

	public Text toGoCoinText;
	public Image toGoCoinImage;
	public Image toGoLbImage; // lb => Label
	/// <summary>
	/// Applied to the text's preferredWidth to get the width used for the layout.
	/// </summary>
	const float ToGoCoinTextScale = 1.1f;

	const float TextDx = -1f * 40f;
	const float xFr = 350f;
	const float xJa = 311f;
	const float xKo = 309f;
	const float xZh = 309f;
	const float xEn = 264f;
	const float xPo = 346f;

	void OnEnable() {
		EventManager.StartListening("LANGUAGE_CHANGED", OnLanguageChanged);
	}

	void OnDisable() {
		EventManager.StopListening("LANGUAGE_CHANGED", OnLanguageChanged);
	}

	void OnLanguageChanged(EventManager.EventParams eventParams) {
		Refresh();
	}


	void SetUIPos(GameObject obj, Vector2 pos) {
		obj.GetComponent<RectTransform>().anchoredPosition = pos;
	}

	/// <summary>
	/// Puts the graphic to the left of an anchor x by the given width plus a gap: x = fromX −
	/// fromWidth − dx.
	/// </summary>
	void SetUIPosWithUI(Graphic g, float fromX, float fromWidth, float dx, float y) {
		float x = fromX - fromWidth - dx;
		g.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
	}

	public void Refresh() {
		SystemLanguage language = Localizer.Language;
		Debug.Log("Refresh UI Localilze: " + language);

		// Each branch sets the coin text's position before measuring from it, so the dependent
		// element follows the text written by RefreshUI.
		if (language == SystemLanguage.French) {
			SetUIPos(toGoLbImage.gameObject, new Vector2(xFr, 0));
			SetUIPos(toGoCoinText.gameObject, new Vector2(-153f, -20f));
			SetUIPosWithUI(toGoCoinImage, toGoCoinText.GetComponent<RectTransform>().anchoredPosition.x , toGoCoinText.preferredWidth * ToGoCoinTextScale, 28f, 0f);
		} else if (language == SystemLanguage.Japanese) {
			// Japanese fixes the coin image rather than the label and places the label relative to
			// the text.
			SetUIPos(toGoCoinImage.gameObject, new Vector2(xJa, 0));
			SetUIPos(toGoCoinText.gameObject, new Vector2(208, -20f));
			SetUIPosWithUI(toGoLbImage, toGoCoinText.GetComponent<RectTransform>().anchoredPosition.x , toGoCoinText.preferredWidth * ToGoCoinTextScale, 34f, 0);
		} else if (language == SystemLanguage.Korean) {
			SetUIPos(toGoLbImage.gameObject, new Vector2(xKo, 0));
			SetUIPos(toGoCoinText.gameObject, new Vector2(-23f, -20f));
			SetUIPosWithUI(toGoCoinImage, toGoCoinText.GetComponent<RectTransform>().anchoredPosition.x , toGoCoinText.preferredWidth * ToGoCoinTextScale, 21f, 0);
		} else if (language == SystemLanguage.Chinese) {
			// Chinese fixes only the text and places both images to its left, with gaps of 10 and
			// 200.
			SetUIPos(toGoCoinText.gameObject, new Vector2(xZh, -20));
			SetUIPosWithUI(toGoLbImage, toGoCoinText.GetComponent<RectTransform>().anchoredPosition.x , toGoCoinText.preferredWidth * ToGoCoinTextScale, 10f, 0);
			SetUIPosWithUI(toGoCoinImage, toGoCoinText.GetComponent<RectTransform>().anchoredPosition.x , toGoCoinText.preferredWidth * ToGoCoinTextScale, 200f, 0);

		} else if (language == SystemLanguage.Portuguese) {
			SetUIPos(toGoLbImage.gameObject, new Vector2(xPo, 0));
			SetUIPos(toGoCoinText.gameObject, new Vector2(-23f - 127f, -20f));
			SetUIPosWithUI(toGoCoinImage, toGoCoinText.GetComponent<RectTransform>().anchoredPosition.x , toGoCoinText.preferredWidth * ToGoCoinTextScale, 25f, 0);
		} else { // Default
			SetUIPos(toGoLbImage.gameObject, new Vector2(xEn, 0));
			SetUIPos(toGoCoinText.gameObject, new Vector2(-23f - 16f, -20f));
			SetUIPosWithUI(toGoCoinImage, toGoCoinText.GetComponent<RectTransform>().anchoredPosition.x , toGoCoinText.preferredWidth * ToGoCoinTextScale, 25f, 0);
		}
	}

}

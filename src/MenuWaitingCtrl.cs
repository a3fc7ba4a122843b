/*
 * Sets the waiting circle's height from the canvas height. Example: 1136 gives (301 + 568 − 229.5)
 * / 2 = 319.75.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuWaitingCtrl : MonoBehaviour {

	public GameObject waitPanel;
	public GameObject waitCircle;

	// Use this for initialization
	void Start () {
		float canvasHeight = GetComponent<RectTransform>().rect.size.y;
		float circleY = (301f + canvasHeight / 2f - 229.5f) / 2f;
		waitCircle.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, circleY);
	}
}

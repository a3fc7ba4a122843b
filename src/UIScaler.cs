/*
 * Pulses a RectTransform's x and y scale back and forth between fromScale and toScale, each leg
 * taking duration seconds of unscaled time. Update adds a fixed step toward the current end,
 * clamps there and flips dir.
 */
using UnityEngine;

public class UIScaler : MonoBehaviour {
	public float fromScale;
	public float toScale;
	public float duration;
	private float dir;
	private RectTransform rectTransf;

	// Use this for initialization
	void Start () {	
		rectTransf = GetComponent<RectTransform>();
		rectTransf.localScale = new Vector3(fromScale, fromScale, 1.0f);
		dir = 1;
	}

	// Update is called once per frame
	void Update () {
		float delta = (Time.unscaledDeltaTime / duration * dir * (toScale - fromScale));
		float currentScale = rectTransf.localScale.x + delta;
		if (dir > 0 && currentScale > toScale) {
			currentScale = toScale;
			dir = -1;
		} else if (dir < 0 && currentScale < fromScale) {
			currentScale = fromScale;
			dir = 1;
		}
		rectTransf.localScale = new Vector3(currentScale, currentScale, 1.0f);
	}
}

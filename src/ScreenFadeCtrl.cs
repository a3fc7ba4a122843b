/*
 * Covers its object with a white Image and animates the image's alpha using unscaled time.
 * StartFade picks the direction, and Update changes alpha by dir/duration per second. INOUT turns
 * around at full opacity into a fade out. Instance returns whichever object woke last.
 */
using UnityEngine;
using UnityEngine.UI;

// Sử dụng class này để Hiệu ứng FadeIn hoặc FadeOut màn hình
public class ScreenFadeCtrl : MonoBehaviour
{
	private static Color FadeColor = new Color (1, 1, 1);

	private static ScreenFadeCtrl instance; //singleton

	public enum FadeType {
		IN,
		OUT,
		INOUT
	}

	private float dir;
	private float timeCounter;
	private Image bg;
	private bool isFading;
	FadeType fadeType;
	float duration;

	void Awake() {
		instance = this;
		isFading = false;
		bg = gameObject.AddComponent<Image> ();
		bg.enabled = false;
	}

	public void StartFade(FadeType fadeType, float duration) {
		isFading = true;
		bg.enabled = true;
		this.fadeType = fadeType;
		this.duration = duration;
		if (fadeType == FadeType.IN || fadeType == FadeType.INOUT) {
			FadeIn ();
		} else {
			FadeOut ();
		}
	}

	void StopFade() {
		isFading = false;
		// The image is hidden only after a fade out; after a fade in it stays shown and fully
		// opaque.
		if (dir < 0) {
			bg.enabled = false;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (isFading) {
			// Tính alpha
			Color c = bg.color;
			c.a += dir * Time.unscaledDeltaTime / duration;

			// Kiểm tra điều kiện thoát
			if (c.a > 1 && dir > 0) {
				if (fadeType == FadeType.INOUT) {
					FadeOut();
				} else {
					StopFade();
				}
			} else if (c.a < 0 && dir < 0) {
				StopFade();
			}

			// Clamping comes after the exit checks, which need the overshoot past 0 or 1 to detect
			// the end.
			c.a = Mathf.Clamp (c.a, 0, 1);
			bg.color = c;
		}
	}

	void FadeIn ()
	{
		dir = 1;
		bg.color = new Color (FadeColor.r, FadeColor.g, FadeColor.b, 0);
	}

	void FadeOut ()
	{
		dir = -1;
		bg.color = new Color (FadeColor.r, FadeColor.g, FadeColor.b, 1);
	}

	public static ScreenFadeCtrl Instance {
		get {
			return instance;
		}
	}
}

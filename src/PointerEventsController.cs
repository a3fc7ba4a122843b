/*
 * Gives a UI element a grow on hover and a pulse on click, and fires onClick only after the pulse
 * finishes. Enter and exit switch between the grow and shrink coroutines. A click, or a mouse
 * release while fully grown, runs ButtonClickEnd, which grows, shrinks back, then invokes the
 * event and plays a sound. Coroutines are started and stopped by name so each handler can cancel
 * the others. All timing uses unscaled time, so the animations still run when Time.timeScale is
 * zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PointerEventsController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler 
{
	/// <summary>
	/// When set, onClick fires once until ResetInvokeState runs, which OnEnable does each time the
	/// object is enabled.
	/// </summary>
	public bool invokeOnce = false;
	public UnityEvent onClick;

	private bool invoked = false;
	private bool running = false;
	private float timeZoomOut = 0.1f;
	private float timeZoomIn = 0.2f;
	private Vector3 fromScale = new Vector3 (1, 1, 1);
	private Vector3 toScale = new Vector3 (1.2f, 1.2f, 1.2f);

	void OnEnable() {
		ResetInvokeState ();
	}

	public void ResetInvokeState() {
		invoked = false;
	}

	public void OnPointerEnter(PointerEventData eventData) {
		StopCoroutine ("ButtonClickZoomIn");
		StartCoroutine ("ButtonClickZoomOut");
	}

	public void OnPointerExit(PointerEventData eventData) {
		StopCoroutine ("ButtonClickZoomOut");
		StartCoroutine ("ButtonClickZoomIn");

	}

	public void OnPointerClick(PointerEventData eventData) {
		// A pulse that Update already started for the same release is restarted, not doubled.
		StopCoroutine ("ButtonClickZoomIn");
		StopCoroutine ("ButtonClickZoomOut");
		StopCoroutine ("ButtonClickEnd");
		StartCoroutine ("ButtonClickEnd");
	}

	void Update() {
		// At toScale the grow has completed, so the pulse skips its grow loop, since the first
		// Lerp already returns toScale, and only shrinks.
		if (Input.GetMouseButtonUp(0) && transform.localScale == toScale) {
			StopCoroutine ("ButtonClickZoomIn");
			StopCoroutine ("ButtonClickZoomOut");
			StartCoroutine ("ButtonClickEnd");
		}
	}

	public IEnumerator ButtonClickZoomOut() {
		float currentTime = 0.0f;
		do {
			// Lerp starts from the current scale and its factor reaches 1 after timeZoomOut
			// seconds; Unity clamps it there and returns toScale exactly, which ends the loop.
			transform.localScale = Vector3.Lerp (transform.localScale, toScale, currentTime / timeZoomOut);
			currentTime += Time.unscaledDeltaTime;
			yield return null;
		} while (transform.localScale != toScale);      
	}

	public IEnumerator ButtonClickZoomIn() {
		float currentTime = 0.0f;
		do {
			transform.localScale = Vector3.Lerp (transform.localScale, fromScale, currentTime / timeZoomIn);
			currentTime += Time.unscaledDeltaTime;
			yield return null;
		} while (transform.localScale != fromScale);
	}

	public IEnumerator ButtonClickEnd() {
		float currentTime = 0.0f;
		do {
			transform.localScale = Vector3.Lerp (transform.localScale, toScale, currentTime / timeZoomOut);
			currentTime += Time.unscaledDeltaTime;
			if (transform.localScale == toScale) {
				break;
			}
			yield return null;
		} while (transform.localScale != toScale);
		do {
			transform.localScale = Vector3.Lerp (transform.localScale, fromScale, currentTime / timeZoomIn);
			currentTime += Time.unscaledDeltaTime;
			if (transform.localScale == fromScale) {
				break;
			}
			yield return null;
		} while (transform.localScale != fromScale);
		if(!invokeOnce || !invoked) {
			onClick.Invoke();
			PlaySound ();
		}
		invoked = true;
	}

	private void PlaySound() {
		if (gameObject.GetComponent<AudioSource> () != null) {
			GameSound.PlaySoundEffect (gameObject.GetComponent<AudioSource> ());
		} else if (AudioCtrl.Instance != null) {
			GameSound.PlaySoundEffect (AudioCtrl.Instance.button);
		} 
	}
}

/*
 * Pulses a Graphic's alpha between from and to forever. Each leg lasts duration seconds of scaled
 * time, then the ends swap and it waits delayTime. Each OnEnable restarts it from the from value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIFader : MonoBehaviour {
	public float from;
	public float to;
	public float duration;
	public float delayTime;

	void OnEnable () {
		StartCoroutine (StartAnimate ());
	}

	IEnumerator StartAnimate() {
		float t = 0;
		float tempFrom = from;
		float tempTo = to;
		Graphic graphicComp = GetComponent<Graphic> ();
		Color cc = graphicComp.color;
		while (true) {	
			t += Time.deltaTime;
			cc.a = Mathf.Lerp (tempFrom, tempTo, t / duration);
			graphicComp.color = cc;
			if (t > duration) {
				t = 0;
				float tmp = tempFrom;
				tempFrom = tempTo;
				tempTo = tmp;
				yield return new WaitForSeconds (delayTime);
			} else {
				yield return null;
			}
		}
	}
}

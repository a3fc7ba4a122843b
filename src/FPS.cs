/*
 * Writes the frame rate, taken from the last unscaled frame time, to this object's Text with two
 * decimals each frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPS : MonoBehaviour {

	Text text;
	// Use this for initialization
	void Start () {
		text = GetComponent<Text>();
	}
	

	void LateUpdate () {
        text.text = (1.0f / Time.unscaledDeltaTime).ToString("f2");
	}
}

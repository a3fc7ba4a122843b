/*
 * Keeps the first instance across scene loads and destroys every later one.
 */
using UnityEngine;

public class KeepAlive : MonoBehaviour {
	static bool _initialized;
	// Use this for initialization
	void Awake () {
		if (!_initialized) {
			DontDestroyOnLoad(gameObject);
			_initialized = true;
		} else {
			Destroy(gameObject);
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tweens for menus and scene objects. Each runs as a coroutine on the MonoBehaviour passed in, so
/// it stops when that object is switched off. Time is scaled, the same clock as the callers'
/// WaitForSeconds; no caller tweens while the game is paused.
/// </summary>
public class GameUtil
{
	public static void SetRectPosX(GameObject go, float x)
	{
		RectTransform rect = go.GetComponent<RectTransform>();
		Vector2 pos = rect.anchoredPosition;
		pos.x = x;
		rect.anchoredPosition = pos;
	}

	/// <summary>
	/// Sets the alpha of every Graphic on the object and under it, hidden children included.
	/// </summary>
	public static void SetUIOpacity(GameObject go, float alpha)
	{
		foreach (Graphic graphic in GraphicsUnder(go))
		{
			SetAlpha(graphic, alpha);
		}
	}

	public static void MoveXUI(MonoBehaviour mb, GameObject go, float toX, float duration, float delay = 0)
	{
		mb.StartCoroutine(Tween(duration, delay, () =>
		{
			float fromX = go.GetComponent<RectTransform>().anchoredPosition.x;
			return p => SetRectPosX(go, Mathf.Lerp(fromX, toX, p));
		}));
	}

	public static void FadeInUI(MonoBehaviour mb, GameObject go, float duration, float delay = 0)
	{
		FadeUI(mb, go, duration, 1, delay);
	}

	public static void FadeOutUI(MonoBehaviour mb, GameObject go, float duration)
	{
		FadeUI(mb, go, duration, 0, 0);
	}

	/// <summary>
	/// Each Graphic under the object goes from its own alpha to toAlpha.
	/// </summary>
	public static void FadeUI(MonoBehaviour mb, GameObject go, float duration, float toAlpha, float delay)
	{
		mb.StartCoroutine(Tween(duration, delay, () =>
		{
			List<Graphic> graphics = GraphicsUnder(go);
			float[] from = new float[graphics.Count];
			for (int i = 0; i < graphics.Count; i++)
			{
				from[i] = graphics[i].color.a;
			}
			return p =>
			{
				for (int i = 0; i < graphics.Count; i++)
				{
					SetAlpha(graphics[i], Mathf.Lerp(from[i], toAlpha, p));
				}
			};
		}));
	}

	public static void ScaleUI(MonoBehaviour mb, GameObject go, Vector3 toScale, float duration, System.Func<float, float> ease = null)
	{
		Scale(mb, go, toScale, duration, 0, ease);
	}

	/// <summary>
	/// Slow start and end, quick middle: 0 at 0, 0.5 at 0.5, 1 at 1.
	/// </summary>
	public static float QuartEaseInOut(float t)
	{
		if (t < 0.5f)
		{
			return 8 * t * t * t * t;
		}
		t -= 1;
		return 1 - 8 * t * t * t * t;
	}

	/// <summary>
	/// Turns the object by angle degrees about its own axis, on top of its current rotation.
	/// </summary>
	public static void RotateGO(MonoBehaviour mb, GameObject go, Vector3 axis, float angle, float duration, System.Func<float, float> ease = null)
	{
		mb.StartCoroutine(Tween(duration, 0, () =>
		{
			Transform tf = go.transform;
			Vector3 worldAxis = tf.TransformDirection(axis);
			float turned = 0;
			return p =>
			{
				float now = angle * Ease(ease, p);
				tf.RotateAround(tf.position, worldAxis, now - turned);
				turned = now;
			};
		}));
	}

	public static void SetActiveWithDelay(MonoBehaviour mb, GameObject go, bool active, float delay)
	{
		mb.StartCoroutine(SetActiveAfter(go, active, delay));
	}

	/// <summary>
	/// Moves the object to a world position.
	/// </summary>
	public static void MoveGO(MonoBehaviour mb, GameObject go, float duration, Vector3 toPosition, float delay)
	{
		mb.StartCoroutine(Tween(duration, delay, () =>
		{
			Vector3 from = go.transform.position;
			return p => go.transform.position = Vector3.Lerp(from, toPosition, p);
		}));
	}

	public static void ScaleGO(MonoBehaviour mb, GameObject go, float duration, Vector3 toScale, float delay)
	{
		Scale(mb, go, toScale, duration, delay, null);
	}

	/// <summary>
	/// Takes a float of the material, such as its alpha, to the given value.
	/// </summary>
	public static void FadeGO(MonoBehaviour mb, Material material, string propertyName, float duration, float toValue, float delay)
	{
		mb.StartCoroutine(Tween(duration, delay, () =>
		{
			float from = material.GetFloat(propertyName);
			return p => material.SetFloat(propertyName, Mathf.Lerp(from, toValue, p));
		}));
	}

	/// <summary>
	/// Jolts the object to a new random offset of up to range every frame, then puts it back.
	/// </summary>
	public static void ShakeGO(MonoBehaviour mb, GameObject go, float range, float duration)
	{
		mb.StartCoroutine(Tween(duration, 0, () =>
		{
			Vector3 origin = go.transform.localPosition;
			return p => go.transform.localPosition = p < 1 ? origin + RandomOffset(range) : origin;
		}));
	}

	/// <summary>
	/// Like ShakeGO, but the object glides to a new random offset every interval seconds.
	/// </summary>
	public static void SmoothShakeGO(MonoBehaviour mb, GameObject go, float range, float interval, float duration)
	{
		mb.StartCoroutine(SmoothShake(go.transform, range, interval, duration));
	}

	public static void SetLayerRecurtive(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			SetLayerRecurtive(child.gameObject, layer);
		}
	}

	/// <summary>
	/// Waits delay, then asks begin for the step (begin reads the start values at that moment) and
	/// calls it every frame with the progress 0 to 1 over duration, ending on exactly 1.
	/// </summary>
	static IEnumerator Tween(float duration, float delay, System.Func<System.Action<float>> begin)
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		System.Action<float> step = begin();
		float t = 0;
		while (t < duration)
		{
			step(t / duration);
			yield return null;
			t += Time.deltaTime;
		}
		step(1);
	}

	static void Scale(MonoBehaviour mb, GameObject go, Vector3 toScale, float duration, float delay, System.Func<float, float> ease)
	{
		mb.StartCoroutine(Tween(duration, delay, () =>
		{
			Vector3 from = go.transform.localScale;
			return p => go.transform.localScale = Vector3.Lerp(from, toScale, Ease(ease, p));
		}));
	}

	static IEnumerator SetActiveAfter(GameObject go, bool active, float delay)
	{
		yield return new WaitForSeconds(delay);
		go.SetActive(active);
	}

	static IEnumerator SmoothShake(Transform tf, float range, float interval, float duration)
	{
		Vector3 origin = tf.localPosition;
		Vector3 from = Vector3.zero;
		Vector3 to = RandomOffset(range);
		float t = 0;
		float k = 0;
		while (t < duration)
		{
			yield return null;
			t += Time.deltaTime;
			k += Time.deltaTime / interval;
			while (k >= 1)
			{
				k -= 1;
				from = to;
				to = RandomOffset(range);
			}
			tf.localPosition = origin + Vector3.Lerp(from, to, k);
		}
		tf.localPosition = origin;
	}

	static float Ease(System.Func<float, float> ease, float p)
	{
		return ease == null ? p : ease(p);
	}

	static Vector3 RandomOffset(float range)
	{
		return new Vector3(Random.Range(-range, range), Random.Range(-range, range), Random.Range(-range, range));
	}

	static void SetAlpha(Graphic graphic, float alpha)
	{
		Color color = graphic.color;
		color.a = alpha;
		graphic.color = color;
	}

	static List<Graphic> GraphicsUnder(GameObject go)
	{
		List<Graphic> graphics = new List<Graphic>();
		AddGraphics(go.transform, graphics);
		return graphics;
	}

	static void AddGraphics(Transform tf, List<Graphic> graphics)
	{
		Graphic graphic = tf.GetComponent<Graphic>();
		if (graphic != null)
		{
			graphics.Add(graphic);
		}
		foreach (Transform child in tf)
		{
			AddGraphics(child, graphics);
		}
	}
}

using UnityEngine;

namespace Screw
{
	/// <summary>
	/// The grey factor of the whole screen: 0 in colour, 1 fully grey. Animations run in unscaled
	/// time, because the pause menu greys the screen while the time scale is 0.
	/// </summary>
	public class Grayscale
	{
		static Ticker ticker;

		public static float Amount { get; private set; }

		public static void EnableGrayscale()
		{
			Animate(1f, 0f);
		}

		public static void DisableGrayscale()
		{
			Animate(0f, 0f);
		}

		public static void AnimateIn(float duration)
		{
			Animate(1f, duration);
		}

		public static void AnimateOut(float duration)
		{
			Animate(0f, duration);
		}

		/// <summary>
		/// Moves the factor from where it is to the target over the duration; 0 sets it at once.
		/// </summary>
		static void Animate(float target, float duration)
		{
			if (ticker == null)
			{
				GameObject go = new GameObject("Grayscale");
				Object.DontDestroyOnLoad(go);
				ticker = go.AddComponent<Ticker>();
			}
			ticker.from = Amount;
			ticker.to = target;
			ticker.duration = duration;
			ticker.elapsed = 0f;
			ticker.enabled = duration > 0f;
			if (duration <= 0f)
			{
				Amount = target;
			}
		}

		/// <summary>
		/// Ticks the running animation; switched off when it ends.
		/// </summary>
		class Ticker : MonoBehaviour
		{
			public float from, to, duration, elapsed;

			void Update()
			{
				elapsed += Time.unscaledDeltaTime;
				Amount = Mathf.Lerp(from, to, elapsed / duration);
				if (elapsed >= duration)
				{
					enabled = false;
				}
			}
		}
	}
}

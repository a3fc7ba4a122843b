/*
 * Drives the battle-screen HUD: the score label, the coin counter and the best-score label shown
 * at game over. The coin display starts from the saved total read in Start, and OnCoinChanged adds
 * the coins gained in battle to that snapshot. While the component is enabled, a SPIN_START event
 * animates the counter down from the pre-spend total to the remaining total. Game over, show and
 * hide slide the coin menu between x 59 and x -92 and fade the labels, and the select-hero
 * handlers toggle which widgets are visible.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuBattleCtrl : MonoBehaviour
{
	public GameObject coinMenu;
	public GameObject selectHeroBtn;

	public Text bestScoreText;
	public Text scoreText;
	public Text coinText;
	public GameObject coinTextContainer;

	/// <summary>
	/// The saved coin total, taken once in Start. OnCoinChanged treats its argument as coins earned
	/// on top of this, so 12 earned with a start of 300 shows 312.
	/// </summary>
	int beginCoinValue;

	void Start ()
	{
		// Starts the coin menu at the same x (59) that AnimateHide moves it back to; AnimateShow
		// and game over slide it to -92.
		GameUtil.SetRectPosX(coinMenu, 59);

		bestScoreText.gameObject.SetActive(false);

		beginCoinValue = Settings.GetCoin();
		SetCoinText(beginCoinValue);
	}

	void OnEnable ()
	{
		// Subscribed on enable and removed on disable, so an inactive HUD gets no spin events and
		// no handler stays registered after it is disabled.
		EventManager.StartListening("SPIN_START", OnSpinStart);
	}

	void OnDisable ()
	{
		EventManager.StopListening("SPIN_START", OnSpinStart);
	}

	void OnSpinStart (EventManager.EventParams param)
	{
		// The cast assumes SPIN_START always carries StartSpinCharacterEventParams; any other
		// params type throws InvalidCastException.
		StartSpinCharacterEventParams eventParam = (StartSpinCharacterEventParams)param;
		CounterCoinOnSpinStart(eventParam.spendCoin, eventParam.remainCoin);
	}

	void CounterCoinOnSpinStart (int spendCoin, int remainCoin)
	{
		// Rebuilds the pre-spend total: spending 100 with 250 left counts down from 350 to 250
		// over one second, without sound.
		int fromCoinValue = remainCoin + spendCoin;
		int toCoinValue = remainCoin;

		AnimateCounterCoin(fromCoinValue, toCoinValue, false, 1);
	}

	public void OnGameOver (bool isBestScore)
	{
		bestScoreText.gameObject.SetActive(true);
		// Collapses the label horizontally so the coroutine can scale it back up to full width as
		// its reveal.
		bestScoreText.GetComponent<RectTransform>().localScale = new Vector3(0, 1, 1);
		bestScoreText.text = "BEST " + Settings.GetHightScore();
		// Sizes the rect to the text width and positions it at 68 plus half that width, so a label
		// 120 wide is placed at 128.
		bestScoreText.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(bestScoreText.preferredWidth, 0);
		GameUtil.SetRectPosX(bestScoreText.gameObject, 68 + bestScoreText.preferredWidth / 2);
		StartCoroutine(StartAnimateOnGameOver(isBestScore));
	}

	IEnumerator StartAnimateOnGameOver (bool isBestScore)
	{
		yield return new WaitForSeconds(0.6f);
		GameUtil.MoveXUI(this, coinMenu, -92, 0.3f, 0);

		yield return new WaitForSeconds(0.5f);

		// A new best score overshoots to 1.9 and settles back to 1. Otherwise the label grows once
		// to 1 over 0.8 seconds with quart easing.
		if (isBestScore)
		{
			GameUtil.ScaleUI(this, bestScoreText.gameObject, new Vector3(1.9f, 1.9f, 1.9f), 0.3f);
			yield return new WaitForSeconds(0.3f);
			GameUtil.ScaleUI(this, bestScoreText.gameObject, Vector3.one, 0.5f);
		}
		else
		{
			GameUtil.ScaleUI(this, bestScoreText.gameObject, Vector3.one, 0.8f, GameUtil.QuartEaseInOut);
		}
	}

	public void OnScoreChanged (int scoreValue)
	{
		scoreText.text = scoreValue.ToString();
	}

	public void OnCoinChanged (int battleCoinValue)
	{
		SetCoinText(beginCoinValue + battleCoinValue);
	}

	void SetCoinText (int coinValue)
	{
		coinText.text = coinValue.ToString();

		// Shrinks the container uniformly once the text is wider than 190, so it fits that width:
		// a preferred width of 250 gives a scale of 0.76.
		if (coinText.preferredWidth > 190)
		{
			Vector3 localScale = Vector3.one * 190 / coinText.preferredWidth;
			coinTextContainer.GetComponent<RectTransform>().localScale = localScale;
		}
		else
		{
			coinTextContainer.GetComponent<RectTransform>().localScale = Vector3.one;
		}
	}

	public void AnimateHide ()
	{
		const float duration = 0.3f;

		GameUtil.FadeOutUI(this, bestScoreText.gameObject, duration);
		GameUtil.FadeOutUI(this, scoreText.gameObject, duration);
		GameUtil.MoveXUI(this, coinMenu, 59, duration);
	}

	public void AnimateShow ()
	{
		const float duration = 0.3f;

		GameUtil.FadeInUI(this, bestScoreText.gameObject, duration);
		GameUtil.FadeInUI(this, scoreText.gameObject, duration);
		GameUtil.MoveXUI(this, coinMenu, -92, duration);
	}

	public void AnimateCounterCoin (int fromCoinValue, int toCoinValue, bool withSound, float duration)
	{
		StartCoroutine(StartCounterCoin(fromCoinValue, toCoinValue, duration, withSound));
	}

	IEnumerator StartCounterCoin (int fromValue, int toValue, float duration, bool withSound)
	{
		if (withSound)
			GameSound.PlaySoundEffect(AudioCtrl.Instance.coinCounter);

		float t = 0;
		int preValue = fromValue;
		while (t < duration)
		{
			t += Time.deltaTime;
			// Mathf.Lerp clamps its factor to 1, and the int cast truncates toward zero. Going
			// from 150 to 100 over one second shows 125 at 0.5 seconds. The text is only rewritten
			// when the integer changes.
			int value = (int)Mathf.Lerp(fromValue, toValue, t / duration);
			if (value != preValue)
			{
				SetCoinText(value);
				preValue = value;
			}

			yield return null;
		}

		// Sets the exact target after the loop, because the last frame's truncated value need not
		// equal it.
		SetCoinText(toValue);

		if (withSound)
			GameSound.StopAudio(AudioCtrl.Instance.coinCounter);

	}

	public void OnStartMoveHero ()
	{
		// Only acts while the button is visible. Pointer events are disabled at once so taps
		// during the 0.2-second fade are ignored, and the object is deactivated when the fade
		// ends.
		if (selectHeroBtn.activeInHierarchy)
		{
			GameUtil.FadeOutUI(this, selectHeroBtn, 0.2f);
			GameUtil.SetActiveWithDelay(this, selectHeroBtn, false, 0.2f);
			selectHeroBtn.GetComponent<PointerEventsController>().enabled = false;
		}
	}

	public void OnShowSelectHero ()
	{
		selectHeroBtn.SetActive(false);
		coinMenu.SetActive(false);
		scoreText.gameObject.SetActive(false);
	}

	public void OnHideSelectHero ()
	{
		selectHeroBtn.SetActive(true);
		coinMenu.SetActive(true);
		scoreText.gameObject.SetActive(true);

	}

	public void OnTutorPrepareShow ()
	{
		selectHeroBtn.SetActive(false);
	}
}

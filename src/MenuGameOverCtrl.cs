/*
 * Drives the game-over screen: it starts off-screen to the left, and OnGameOver brings it back and
 * slides, fades and scales its four panels in one after another. AnimateHide and AnimateShow move
 * it aside while overlays such as the slot machine or coin shop are open. RefreshUI picks which
 * reward control to show and updates the coins-to-go row, then re-runs localized layout.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuGameOverCtrl : MonoBehaviour {

	public GameObject panel1, panel2, panel3, panel4;
	public GameObject freeGiftBtn;
	public GameObject watchToEarnBtn;
	public GameObject bonusCoinPanel;
	public GameObject winHippoBtn, coinToGoBtn;
	public Text coinToGoText;
	public Text bonusCoinText;
	public MenuBattleCtrl menuBattleCtrl;

	int score;

	void Start() {
		// Parks the whole menu one canvas-width to the left until OnGameOver moves it back.
		GetComponent<RectTransform>().anchoredPosition = new Vector2(-MenuCtrl.CanvasSize.x, 0);
	}

	public void OnGameOver(int score) {
		this.score = score;
		// Root returns to 0, while the panels are reset to their start poses (two off-screen, one
		// transparent, one squashed to zero width) for the coroutine to animate.
		GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		GameUtil.SetRectPosX(panel1, -MenuCtrl.CanvasSize.x);
		GameUtil.SetRectPosX(panel2, -MenuCtrl.CanvasSize.x);
		GameUtil.SetUIOpacity(panel3, 0f);
		panel4.GetComponent<RectTransform>().localScale = new Vector3(0f, 1f, 1f);
		StartCoroutine(StartAnimateShowOnGameOver());
	}

	/// <summary>
	/// Staggered timing: panel1 starts at 0 s, panel2 at 0.15 s, and panel3 and panel4 at 0.6 s.
	/// </summary>
	IEnumerator StartAnimateShowOnGameOver() {
		RefreshUI();
		GameUtil.MoveXUI(this, panel1, 0f, 0.35f);
		yield return new WaitForSeconds(0.15f);
		GameUtil.MoveXUI(this, panel2, 0f, 0.35f);
		yield return new WaitForSeconds(0.45f);
		GameUtil.FadeInUI(this, panel3, 0.5f);
		GameUtil.ScaleUI(this, panel4, new Vector3(1f, 1f, 1f), 0.8f, GameUtil.QuartEaseInOut);
	}

	public void AnimateHide() {
		float duration = 0.3f;
		GameUtil.MoveXUI(this, panel1, -MenuCtrl.CanvasSize.x, duration);
		GameUtil.MoveXUI(this, panel2, -MenuCtrl.CanvasSize.x, duration);
		GameUtil.MoveXUI(this, panel3, -MenuCtrl.CanvasSize.x, duration);
		GameUtil.FadeOutUI(this, panel4, duration);
		// Deactivates the menu only after the 0.3 s slide has played.
		GameUtil.SetActiveWithDelay(this, this.gameObject, false, duration);
	}

	public void AnimateShow() {
		// Reactivated first because AnimateHide ends by deactivating it.
		gameObject.SetActive(true);
		RefreshUI();
		float duration = 0.3f;
		GameUtil.MoveXUI(this, panel1, 0f, duration);
		GameUtil.MoveXUI(this, panel2, 0f, duration);
		GameUtil.MoveXUI(this, panel3, 0f, duration);
		GameUtil.SetUIOpacity(panel3, 1f);
		GameUtil.FadeInUI(this, panel4, duration);
	}

	public void RefreshUI() {
		// Priority order: pending bonus coins, then an available rewarded ad, then a ready gift,
		// otherwise none. Only one of the three controls is ever active.
		if (TempSetting.BonusCoin > 0) {
			// Bonus Coin currently show.
			freeGiftBtn.SetActive(false);
			watchToEarnBtn.SetActive(false);
			bonusCoinPanel.SetActive(true);
			bonusCoinText.text = "" + TempSetting.BonusCoin;
			// Counts up from the balance before the bonus. Example: coin 150 with bonus 50
			// animates 100 to 150 over 2 s. BonusCoin is cleared so the next refresh falls through
			// to the other cases.
			menuBattleCtrl.AnimateCounterCoin(Settings.GetCoin() - TempSetting.BonusCoin, Settings.GetCoin(), true, 2f);
			TempSetting.BonusCoin = 0;
		} else if (Screw.Heyzap.IsIncentivizedAvailable()) {
			freeGiftBtn.SetActive(false);
			watchToEarnBtn.SetActive(true);
			bonusCoinPanel.SetActive(false);
		} else if (GiftCounter.CheckGift()) {
			// Check and show Gift
			freeGiftBtn.SetActive(true);
			watchToEarnBtn.SetActive(false);
			bonusCoinPanel.SetActive(false);
		} else {
			freeGiftBtn.SetActive(false);
			watchToEarnBtn.SetActive(false);
			bonusCoinPanel.SetActive(false);
		}

		bool haveEnoughCoin = GiftCounter.CheckWinnerHippo();
		winHippoBtn.SetActive(haveEnoughCoin);
		coinToGoBtn.SetActive(!haveEnoughCoin);
		if (!haveEnoughCoin) {
			// Shows the remaining cost. Example: UnlockCost 500 with 320 coins shows 180.
			coinToGoText.text = (HippoSource.UnlockCost - Settings.GetCoin()) + "";
		}

		// Runs last so the localized layout measures the coinToGoText just set above.
		GetComponent<MenuGameOverLocalizeCtrl>().Refresh();
	}

	public void OnTouchRankBtn() {
		GameCenter.ShowLeaderBoard();
	}

	public void OnTouchTwBtn() {
		string path;
		// The capture's file path is attached to a tweet built from the score stored by
		// OnGameOver.
		ScreenCapture.Save("screenshot.png", out path);
		Twitter.Tweet(Twitter.ServiceType.Twitter, ShareMessage.Instance.GetShareMessage(score), path, 0.5f, 0);
	}

	public void OnTouchLikeBtn() {
		Utils.OpenFacebook("0000000000000000", "mellalin");
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)
			&& MenuCtrl.instance.GetState() == MenuCtrl.State.GAME_OVER) {
			MenuCtrl.instance.OnTouchHomeBtn();
		}
	}


}

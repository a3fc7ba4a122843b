/*
 * Root controller of the in-game canvas, exposed through the static instance. It tracks a State
 * value that sub-menus and input handlers read to decide what may happen. Show/Hide pairs swap the
 * battle and game-over menus for overlays such as the slot machine, gift, coin shop and character
 * screen. It also reacts to EventManager events, pauses through Time.timeScale, and fades out
 * before loading scene 1 (play again) or 0 (home).
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuCtrl : MonoBehaviour {

	/// <summary>
	/// Set in Start from this canvas's rect; other menus use its width to park panels one
	/// canvas-width off to the left.
	/// </summary>
	public static Vector2 CanvasSize;

	public enum State {
		NONE,
		IN_GAME,
		PAUSE,
		GAME_OVER,
		GIFT,
		SLOT_MACHINE,
		COIN_SHOP,
		SELECT_CHARACTER
	}

	public MenuGameOverCtrl menuGameOverCtrl;
	public MenuBattleCtrl menuBattleCtrl;
	public MenuSlotMachineCtrl menuSlotMachineCtrl;
	public MenuGiftCtrl menuGiftCtrl;
	public MenuCoinShopCtrl menuCoinShopCtrl;
	public MenuCharacterCtrl menuCharacterCtrl;
	public GameObject coinRewardEffect;
	public GameObject prefAudio;
	public GameObject menuWaiting;
	public GameObject menuPause;
	public GameObject prefFader;
	TutorCtrl tutorCtrl;
	int playerFullContactLandTutorCounter;
	State state;
	/// <summary>
	/// Holds the state in effect when PauseGame ran, so ResumeGame can return to it instead of
	/// assuming IN_GAME.
	/// </summary>
	State savedState;

	/// <summary>
	/// Assigned in Awake; sub-menus read it in their Update to check the current state.
	/// </summary>
	public static MenuCtrl instance;
	/// <summary>
	/// Creates the audio and fader objects from prefabs only when no instance exists yet, so
	/// reloading the scene does not duplicate them.
	/// </summary>
	void Awake() {
		if (AudioCtrl.Instance == null) {
			GameObject.Instantiate(prefAudio);	
		}
		if (ScreenFadeCtrl.Instance == null) {
			GameObject.Instantiate(prefFader);
		}
		ScreenFadeCtrl.Instance.StartFade(ScreenFadeCtrl.FadeType.OUT, 0.25f);
		tutorCtrl = GetComponent<TutorCtrl>();
		instance = this;
	}

	void Start() {
		CanvasSize = GetComponent<Canvas>().GetComponent<RectTransform>().rect.size;
		state = State.IN_GAME;
		menuGameOverCtrl.gameObject.SetActive(true);
		menuBattleCtrl.gameObject.SetActive(true);
		menuWaiting.SetActive(false);
		menuPause.SetActive(false);
		menuSlotMachineCtrl.gameObject.SetActive(false);
		menuGiftCtrl.gameObject.SetActive(false);
		menuCoinShopCtrl.gameObject.SetActive(false);
		menuCharacterCtrl.gameObject.SetActive(false);
		if (tutorCtrl.IsPrepareShow) {
			menuBattleCtrl.OnTutorPrepareShow();
		}
	}

	void OnEnable() {
		// Both coin events share one handler; every subscription here is removed in OnDisable.
		EventManager.StartListening("COIN_REWARDED", DoCoinBonusEffect);
		EventManager.StartListening("COIN_BOUGHT", DoCoinBonusEffect);
		EventManager.StartListening("CHARACTER_SELECTED", OnCharacterSelected);
		EventManager.StartListening("PURCHASE_START", OnPurchaseStart);
		EventManager.StartListening("PURCHASE_FINISH", OnPurchaseFinish);
		EventManager.StartListening("ON_NATIVE_MESSAGE", OnNativeMessage);
	}

	void OnDisable() {
		EventManager.StopListening("COIN_REWARDED", DoCoinBonusEffect);
		EventManager.StopListening("COIN_BOUGHT", DoCoinBonusEffect);
		EventManager.StopListening("CHARACTER_SELECTED", OnCharacterSelected);
		EventManager.StopListening("PURCHASE_START", OnPurchaseStart);
		EventManager.StopListening("PURCHASE_FINISH", OnPurchaseFinish);
		EventManager.StopListening("ON_NATIVE_MESSAGE", OnNativeMessage);
	}

	void OnNativeMessage(EventManager.EventParams param) {
		EventManager.NativeMessageEventParams args = (EventManager.NativeMessageEventParams)param;
		// A shown promotion is treated like the app going to background, so it pauses under the
		// same conditions as OnApplicationPause.
		if (args.message.Equals("PromotionDidShow")) {
			OnApplicationPause(true);
		}
	}

	void OnPurchaseStart(EventManager.EventParams param) {
		menuWaiting.SetActive(true);
	}

	void OnPurchaseFinish(EventManager.EventParams param) {
		menuWaiting.SetActive(false);
	}

	void OnCharacterSelected(EventManager.EventParams param) {
		HideSelectHero();
	}

	void DoCoinBonusEffect(EventManager.EventParams param) {
		CoinRewardedEventParams args = (CoinRewardedEventParams)param;
		// Must be set before RefreshUI, which reads BonusCoin, shows the bonus panel, animates the
		// coin counter and then resets BonusCoin to zero.
		TempSetting.BonusCoin = args.rewardedCoin;
		menuGameOverCtrl.RefreshUI();
		StartCoroutine(StartBonusCoinEffect());
	}

	/// <summary>
	/// Waits 0.5 s in total, then shows the reward effect for 2 s.
	/// </summary>
	IEnumerator StartBonusCoinEffect() {
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(0.3f); // Delay Waiting Coin Panel
		coinRewardEffect.SetActive(true);
		yield return new WaitForSeconds(2f);
		coinRewardEffect.SetActive(false);
	}

	/// <summary>
	/// For public call from PlayGame when the player died.
	/// </summary>
	public void OnGameOver(int scoreValue, int battleCoinValue) {
		state = State.GAME_OVER;
		// The record flag is taken before the coin and gift-counter updates and is passed on to
		// the battle menu.
		bool isNewRecord = Settings.UpdateHightScore(scoreValue);
		Settings.AddCoin(battleCoinValue, true);
		Settings.SetGiftPlayCounter(Settings.GetGiftPlayCounter() + 1);
		StartCoroutine(StartAnimateGameOver(isNewRecord, scoreValue));
	}

	IEnumerator StartAnimateGameOver(bool isBestScore, int currentScore) {
		// Greys the screen over 0.5 s and shows the panels only after 0.7 s, once the grey-out has
		// finished.
		Screw.Grayscale.AnimateIn(0.5f);
		yield return new WaitForSeconds(0.7f);
		menuGameOverCtrl.OnGameOver(currentScore);
		menuBattleCtrl.OnGameOver(isBestScore);
	}

	public void OnTouchPlayAgain() {
		StartCoroutine(StartAnimatePlayAgain());
	}

	IEnumerator StartAnimatePlayAgain() {
		// The 0.25 s fade and the 0.25 s wait match, so the scene loads once the screen is
		// covered.
		ScreenFadeCtrl.Instance.StartFade(ScreenFadeCtrl.FadeType.IN, 0.25f);
		yield return new WaitForSeconds(0.25f);
		Application.LoadLevel(1);
	}

	public void OnTouchHomeBtn() {
		// StartCoroutine runs until its first yield at once, so the fade begins before the Destroy
		// calls. Unity removes destroyed objects only at the end of the frame.
		StartCoroutine(StartAnimateToHome());
		// Mannually destroy them because persist in DontDestroyOnLoad!
		Destroy(AudioCtrl.Instance.gameObject);
		Destroy(ScreenFadeCtrl.Instance.transform.parent.gameObject);
	}

	IEnumerator StartAnimateToHome() {
		ScreenFadeCtrl.Instance.StartFade(ScreenFadeCtrl.FadeType.IN, 0.25f);
		yield return new WaitForSeconds(0.25f);
		Application.LoadLevel(0);
	}

	public void ShowSlotMachine() {
		state = State.SLOT_MACHINE;
		menuBattleCtrl.AnimateHide();
		menuGameOverCtrl.AnimateHide();
		menuSlotMachineCtrl.Show();
		AudioCtrl.Instance.PauseBackgroundMusic();
	}

	/// <summary>
	/// Always returns to GAME_OVER, the only state the slot machine is opened from here.
	/// </summary>
	public void HideSlotMachine() {
		state = State.GAME_OVER;
		menuSlotMachineCtrl.Hide();
		menuBattleCtrl.AnimateShow();
		menuGameOverCtrl.AnimateShow();
		AudioCtrl.Instance.ResumeBackgroundMusic();
	}

	public void ShowGift() {
		state = State.GIFT;
		menuBattleCtrl.AnimateHide();
		menuGameOverCtrl.AnimateHide();
		menuGiftCtrl.Show();
		StartCoroutine(StartHideGift());
		AudioCtrl.Instance.PauseBackgroundMusic();
	}

	/// <summary>
	/// ShowGift sets GIFT, but this coroutine runs at once and overwrites it with NONE. During the
	/// 4.2 s no Escape handler reacts, because each one checks for a specific other state.
	/// </summary>
	IEnumerator StartHideGift() {
		state = State.NONE;
		yield return new WaitForSeconds(4.2f);
		state = State.GAME_OVER;
		menuGiftCtrl.Hide();
		menuBattleCtrl.AnimateShow();
		menuGameOverCtrl.AnimateShow();
		AudioCtrl.Instance.ResumeBackgroundMusic();
	}

	/// <summary>
	/// Unlike the slot machine and gift screens, this one leaves the background music playing.
	/// </summary>
	public void ShowCoinShop() {
		state = State.COIN_SHOP;
		menuCoinShopCtrl.Show();
		menuBattleCtrl.AnimateHide();
		menuGameOverCtrl.AnimateHide();
	}

	public void HideCoinShop() {
		state = State.GAME_OVER;
		menuCoinShopCtrl.Hide();
		menuBattleCtrl.AnimateShow();
		menuGameOverCtrl.AnimateShow();
	}

	/// <summary>
	/// Leaves the game-over menu as it is; hiding returns to IN_GAME, not to the earlier state.
	/// </summary>
	public void ShowSelectHero() {
		state = State.SELECT_CHARACTER;
		menuCharacterCtrl.Show();
		menuBattleCtrl.OnShowSelectHero();
	}

	public void HideSelectHero() {
		state = State.IN_GAME;
		menuCharacterCtrl.Hide();
		menuBattleCtrl.OnHideSelectHero();
	}

	public bool IsMenuCharacterShowing {
		get {
			return menuCharacterCtrl.gameObject.activeInHierarchy;
		}
	}

	//// Tutor

	public void OnPlayerFullContactLand() {
		if (tutorCtrl.IsPrepareShow) {
			playerFullContactLandTutorCounter ++;
			// Fires on every third landing, starting at the fifth: 5, 8, 11 give (n−2)%3 == 0.
			// Landing 2 also passes the modulo test but is rejected by n > 2.
			if ((playerFullContactLandTutorCounter - 2) % 3 == 0 && 
				playerFullContactLandTutorCounter > 2) {
				tutorCtrl.CheckToShow();
			}
		}
	}

	public bool IsPrepareShowTutor { 
		get { 
			return tutorCtrl.IsPrepareShow; 
		} 
	}

	public bool IsShowingTutor { 
		get { 
			return tutorCtrl.IsShowing; 
		} 
	}

	// Ads

	public void ShowAdsIncentivized() {
		Screw.Heyzap.ShowIncentivized();
	}

	// In-game

	public void PauseGame() {
		// Time.timeScale 0 also freezes any WaitForSeconds coroutine until ResumeGame sets it back
		// to 1.
		savedState = state;
		state = State.PAUSE;
		Time.timeScale = 0f;
		menuPause.SetActive(true);
		// A duration of 0 greys the screen at once.
		Screw.Grayscale.AnimateIn(0f);
		AudioCtrl.Instance.PauseBackgroundMusic();
	}

	public void ResumeGame() {
		state = savedState;
		Time.timeScale = 1f;
		menuPause.SetActive(false);
		Screw.Grayscale.AnimateOut(0.2f);
		AudioCtrl.Instance.ResumeBackgroundMusic();
	}

	public State GetState() {
		return state;
	}
	
	// Pause and Resume 

	void OnApplicationPause(bool pauseStatus) {
		// Pauses only during active play with no tutorial, select-hero button or character menu
		// showing, the same guard Update uses for Escape.
		if (pauseStatus && state == State.IN_GAME && !tutorCtrl.IsShowing && !menuBattleCtrl.selectHeroBtn.activeInHierarchy && !IsMenuCharacterShowing) {
			PauseGame();
		}
	}

	void Update() {
		// Escape toggles only between IN_GAME and PAUSE; other states are left to the sub-menus'
		// own Update handlers.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (state == State.IN_GAME && !tutorCtrl.IsShowing && !menuBattleCtrl.selectHeroBtn.activeInHierarchy && !IsMenuCharacterShowing) {
				PauseGame();
			} else if (state == State.PAUSE){
				ResumeGame();
			}
		}
	}

	public void OnTouchPlayAtMenuCharacter() {
		// Music is resumed before the reload that OnTouchPlayAgain starts.
		AudioCtrl.Instance.ResumeBackgroundMusic();
		OnTouchPlayAgain();
	}
}

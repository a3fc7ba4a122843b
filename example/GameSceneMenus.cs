// The game scene's menu canvas: MenuCtrl, TutorCtrl and every screen MenuCtrl switches between.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Every screen and controller hangs off this one canvas object, so MenuCtrl and TutorCtrl share
/// it, and MenuCtrl is fetched here so its fields can be filled below.
/// </summary>
public static class GameSceneMenus
{
	public static MenuCtrl NewMenuCanvas(Transform parent)
	{
		GameObject canvas = SceneKit.UI("menuCanvas", parent, 1080, 1920, typeof(Canvas), typeof(MenuCtrl), typeof(TutorCtrl));
		Transform t = canvas.transform;
		MenuCtrl menu = canvas.GetComponent<MenuCtrl>();
		menu.prefAudio = HomeSceneBuilder.AudioPrefab();
		menu.prefFader = HomeSceneBuilder.FaderPrefab();
		// NewBattle has to run before NewGameOver, which reads menu.menuBattleCtrl; in the other
		// order the game-over controller would get a null battle controller.
		menu.menuBattleCtrl = NewBattle(t, menu);
		menu.menuGameOverCtrl = NewGameOver(t, menu);
		menu.menuSlotMachineCtrl = NewSlotMachine(t, menu);
		// The gift screen is built inline, with no builder method: its coin label and coin icon
		// share the row at y -300, the icon 150 to the label's left.
		menu.menuGiftCtrl = Panel(t, "menuGift").AddComponent<MenuGiftCtrl>();
		menu.menuGiftCtrl.coinText = Lbl("coinText", menu.menuGiftCtrl.transform, "", 0, -300);
		menu.menuGiftCtrl.coinIcon = Img("coinIcon", menu.menuGiftCtrl.transform, -150, -300);
		menu.menuCoinShopCtrl = NewCoinShop(t, menu);
		menu.menuCharacterCtrl = NewCharacterMenu(t, menu);

		// The waiting screen keeps only a MenuWaitingCtrl: a full-canvas waitPanel image with a
		// default 100 by 100 waitCircle at its centre.
		menu.menuWaiting = Panel(t, "menuWaiting");
		MenuWaitingCtrl waiting = menu.menuWaiting.AddComponent<MenuWaitingCtrl>();
		waiting.waitPanel = Img("waitPanel", menu.menuWaiting.transform, 0, 0, 1080, 1920);
		waiting.waitCircle = Img("waitCircle", menu.menuWaiting.transform, 0, 0);
		// The pause screen has no controller of its own: a label and a resume button whose handler
		// is MenuCtrl.ResumeGame.
		menu.menuPause = Panel(t, "menuPause");
		Lbl("pausedText", menu.menuPause.transform, "PAUSED", 0, 200);
		Btn("resumeBtn", menu.menuPause.transform, menu.ResumeGame, 0, 0);
		// This effect is placed straight on the canvas instead of through Panel, so it is hidden
		// here by hand.
		menu.coinRewardEffect = Img("coinRewardEffect", t, 0, 300);
		menu.coinRewardEffect.SetActive(false);

		// The tutorial's tap hint blinks (UIFader) while the cube waits at the turn.
		TutorCtrl tutor = canvas.GetComponent<TutorCtrl>();
		// The hint is made as a Text by Lbl, but only its GameObject is kept, because the fader
		// and the on/off switch work on the object.
		tutor.tapHint = Lbl("tapHint", t, "TAP", 0, -300).gameObject;
		tutor.tapHint.SetActive(false);
		UIFader blink = tutor.tapHint.AddComponent<UIFader>();
		blink.from = 1;
		blink.to = 0.2f;
		blink.duration = 0.5f;
		return menu;
	}

	/// <summary>The run's overlay: score, best score, coins and the hero picker button.</summary>
	static MenuBattleCtrl NewBattle(Transform parent, MenuCtrl menu)
	{
		// Built with SceneKit.UI instead of Panel, so the battle overlay starts active while the
		// Panel screens start hidden.
		MenuBattleCtrl battle = SceneKit.UI("menuBattle", parent, 1080, 1920, typeof(MenuBattleCtrl)).GetComponent<MenuBattleCtrl>();
		Transform t = battle.transform;
		battle.scoreText = Lbl("scoreText", t, "0", 0, 700);
		battle.bestScoreText = Lbl("bestScoreText", t, "", 0, 600);
		battle.coinMenu = SceneKit.Place(SceneKit.UI("coinMenu", t, 200, 80), 0, 850);
		Img("coinIcon", battle.coinMenu.transform, -60, 0, 60, 60);
		// Inside the 200-wide coinMenu, the icon sits at x -60 and the 190-wide container holds
		// coinText at its centre.
		battle.coinTextContainer = SceneKit.UI("coinTextContainer", battle.coinMenu.transform, 190, 80);
		battle.coinText = Lbl("coinText", battle.coinTextContainer.transform, "", 0, 0);
		battle.selectHeroBtn = Btn("selectHeroBtn", t, menu.ShowSelectHero, 0, -700);
		return battle;
	}

	/// <summary>The game-over panel: parked off screen during a run, its four parts slide in at the end.</summary>
	static MenuGameOverCtrl NewGameOver(Transform parent, MenuCtrl menu)
	{
		GameObject go = SceneKit.UI("menuGameOver", parent, 1080, 1920, typeof(MenuGameOverCtrl), typeof(MenuGameOverLocalizeCtrl));
		MenuGameOverCtrl over = go.GetComponent<MenuGameOverCtrl>();
		// The game-over controller gets the same battle controller MenuCtrl holds, so both work on
		// one overlay.
		over.menuBattleCtrl = menu.menuBattleCtrl;
		over.panel1 = SceneKit.Place(SceneKit.UI("panel1", go.transform, 1080, 200), 0, 600);
		Btn("playAgainBtn", over.panel1.transform, menu.OnTouchPlayAgain, -200, 0);
		Btn("homeBtn", over.panel1.transform, menu.OnTouchHomeBtn, 200, 0);

		over.panel2 = SceneKit.Place(SceneKit.UI("panel2", go.transform, 1080, 200), 0, 400);
		// Panel2's handlers belong to the game-over controller itself, while panel1's and those of
		// panels 3 and 4 call MenuCtrl.
		Btn("rankBtn", over.panel2.transform, over.OnTouchRankBtn, -300, 0);
		Btn("twBtn", over.panel2.transform, over.OnTouchTwBtn, 0, 0);
		Btn("likeBtn", over.panel2.transform, over.OnTouchLikeBtn, 300, 0);
		// LaguageMenu copies its "_tmp" row once for each language, one row below the other.
		GameObject languages = SceneKit.Place(SceneKit.UI("languageMenu", over.panel2.transform, 300, 60, typeof(LaguageMenu)), 0, -150);
		SceneKit.Place(SceneKit.UI("_tmp", languages.transform, 300, 60, typeof(Text), typeof(Button)), 0, 0);

		over.panel3 = SceneKit.Place(SceneKit.UI("panel3", go.transform, 1080, 200), 0, -300);
		// The free-gift button, the watch-to-earn button and the bonus-coin panel all sit at (0,0)
		// in panel3, so they overlap as built.
		over.freeGiftBtn = Btn("freeGiftBtn", over.panel3.transform, menu.ShowGift, 0, 0);
		over.watchToEarnBtn = Btn("watchToEarnBtn", over.panel3.transform, menu.ShowAdsIncentivized, 0, 0);
		over.bonusCoinPanel = SceneKit.Place(SceneKit.UI("bonusCoinPanel", over.panel3.transform, 400, 100, typeof(Image)), 0, 0);
		over.bonusCoinText = Lbl("bonusCoinText", over.bonusCoinPanel.transform, "", 0, 0);

		over.panel4 = SceneKit.Place(SceneKit.UI("panel4", go.transform, 1080, 200), 0, -500);
		over.winHippoBtn = Btn("winHippoBtn", over.panel4.transform, menu.ShowSlotMachine, 0, 0);
		// This is the only button given a size other than the 200 by 100 default. Its text and
		// both localize images sit at its centre.
		over.coinToGoBtn = Btn("coinToGoBtn", over.panel4.transform, menu.ShowCoinShop, 0, 0, 700, 120);
		over.coinToGoText = Lbl("coinToGoText", over.coinToGoBtn.transform, "", 0, 0);
		MenuGameOverLocalizeCtrl localize = go.GetComponent<MenuGameOverLocalizeCtrl>();
		// The localize component and the game-over controller hold the same Text object.
		localize.toGoCoinText = over.coinToGoText;
		localize.toGoCoinImage = Img("toGoCoinImage", over.coinToGoBtn.transform, 0, 0, 60, 60).GetComponent<Image>();
		localize.toGoLbImage = Img("toGoLbImage", over.coinToGoBtn.transform, 0, 0, 200, 60).GetComponent<Image>();
		return over;
	}

	/// <summary>The prize machine's screen: a touch on the machine spins it.</summary>
	static MenuSlotMachineCtrl NewSlotMachine(Transform parent, MenuCtrl menu)
	{
		MenuSlotMachineCtrl slot = Panel(parent, "menuSlotMachine").AddComponent<MenuSlotMachineCtrl>();
		Transform t = slot.transform;
		// The machine button is not stored in a field. Only its handler, slot.OnTouchSlotMachine,
		// ties it to the controller.
		Btn("slotMachineBtn", t, slot.OnTouchSlotMachine, 0, 100, 700, 900);
		slot.playBtn = Btn("playBtn", t, menu.OnTouchPlayAtMenuCharacter, 0, -700);
		slot.backBtn = Btn("backBtn", t, menu.HideSlotMachine, -400, 850);
		// costMenu shares (0,-700) with playBtn, so the two overlap as built.
		slot.costMenu = SceneKit.Place(SceneKit.UI("costMenu", t, 300, 100, typeof(Image)), 0, -700);
		// The cost text is set once, here, from HippoSource.UnlockCost. No field keeps the label,
		// so the controller has no reference to it.
		Lbl("costText", slot.costMenu.transform, HippoSource.UnlockCost.ToString(), 0, 0);
		slot.heroNameText = Lbl("heroNameText", t, "", 0, -450);
		slot.heroCategoryText = Lbl("heroCategoryText", t, "", 0, -530);
		return slot;
	}

	/// <summary>
	/// Builds the coin shop: a full-canvas opacityBg image behind three 300 by 400 pack buttons
	/// (left, right and centre) whose handlers are on the shop, plus a back button that calls
	/// MenuCtrl.HideCoinShop.
	/// </summary>
	static MenuCoinShopCtrl NewCoinShop(Transform parent, MenuCtrl menu)
	{
		MenuCoinShopCtrl shop = Panel(parent, "menuCoinShop").AddComponent<MenuCoinShopCtrl>();
		Transform t = shop.transform;
		shop.opacityBg = Img("opacityBg", t, 0, 0, 1080, 1920);
		shop.pack1Btn = Btn("pack1Btn", t, shop.OnTouchPack1, -319, 0, 300, 400);
		shop.pack2Btn = Btn("pack2Btn", t, shop.OnTouchPack2, 320, 0, 300, 400);
		shop.pack3Btn = Btn("pack3Btn", t, shop.OnTouchPack3, 0, 0, 300, 400);
		shop.backBtn = Btn("backBtn", t, menu.HideCoinShop, -400, 850);
		shop.bonusRemoveAdsPanel = Img("bonusRemoveAdsPanel", t, 0, -400, 800, 100);
		return shop;
	}

	/// <summary>The hero picker's labels and buttons; the carousel itself is the characterSelector object.</summary>
	static MenuCharacterCtrl NewCharacterMenu(Transform parent, MenuCtrl menu)
	{
		MenuCharacterCtrl picker = Panel(parent, "menuCharacter").AddComponent<MenuCharacterCtrl>();
		Transform t = picker.transform;
		picker.characterName = Lbl("characterName", t, "", 0, 600);
		picker.characterCategory = Lbl("characterCategory", t, "", 0, 520);
		// The enable button, the disable image and the like button all sit at (0,-600). The
		// disable one is a plain image with no handler.
		picker.playEnableButton = Btn("playEnableButton", t, picker.OnTouchPlayEnableButton, 0, -600);
		picker.playDisableButton = Img("playDisableButton", t, 0, -600, 200, 100);
		picker.likeButton = Btn("likeButton", t, picker.OnLikeButtonClicked, 0, -600);
		return picker;
	}

	/// <summary>A full-canvas screen, switched off until its menu shows it.</summary>
	static GameObject Panel(Transform parent, string name)
	{
		GameObject go = SceneKit.UI(name, parent, 1080, 1920);
		go.SetActive(false);
		return go;
	}

	/// <summary>A game button: PointerEventsController pulses it, then calls the handler.</summary>
	static GameObject Btn(string name, Transform parent, UnityAction onClick, float x, float y, float width = 200, float height = 100)
	{
		GameObject go = SceneKit.UI(name, parent, width, height, typeof(Image), typeof(PointerEventsController));
		PointerEventsController pointer = go.GetComponent<PointerEventsController>();
		// A new event is assigned before AddListener, so the listener never goes onto a null
		// event, whatever the component starts with.
		pointer.onClick = new UnityEvent();
		pointer.onClick.AddListener(onClick);
		// Place's result is the button's GameObject, which callers store or ignore.
		return SceneKit.Place(go, x, y);
	}

	/// <summary>
	/// Default width 300. Unlike Btn and Img, it returns the Text component; its GameObject is what
	/// gets placed.
	/// </summary>
	static Text Lbl(string name, Transform parent, string text, float x, float y, float width = 300)
	{
		Text label = SceneKit.Label(name, parent, text, width);
		SceneKit.Place(label.gameObject, x, y);
		return label;
	}

	/// <summary>
	/// Default size 100 by 100. Callers needing the Image fetch it with GetComponent, as the
	/// localize images do.
	/// </summary>
	static GameObject Img(string name, Transform parent, float x, float y, float width = 100, float height = 100)
	{
		return SceneKit.Place(SceneKit.UI(name, parent, width, height, typeof(Image)), x, y);
	}
}

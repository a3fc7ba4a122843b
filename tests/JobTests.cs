// One test for each job the game offers, driven through the scenes as the start builds them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test drives the game through Job's helpers. Run takes commands such as "wait", "click",
/// "tap" and "key". Shown and Clickable read the UI, and Log is the text the run wrote, checked
/// line by line or by substring.
/// </summary>
public class JobTests : Job
{
	[Fact]
	public void Job01_StartBootsOnceAndSlidesTheTitleInWithABanner()
	{
		Start();
		// from is read before any wait, so it must be the off-screen start below -540. After three
		// seconds, RLb must rest at -250 to one decimal.
		float from = Rect("RLb").anchoredPosition.x;
		Run("wait 3");

		Assert.True(from < -540, "the title starts off screen at " + from);
		Assert.Equal(-250f, Rect("RLb").anchoredPosition.x, 1);
		Assert.True(PlayerPrefs.HasKey("_SOUND_EFFECT_ENABLED_") && PlayerPrefs.HasKey("_LANGUAGE_"));
		Assert.Contains("Ads: banner shown", Log);
		Run("click playBtn", "wait 1");
		Assert.Equal("GameScene", Application.loadedLevelName);
		// Assert.Single over the log lines requires exactly one sign-in, so loading GameScene must
		// not sign in a second time.
		Assert.Single(Log.Split('\n'), l => l == "GameCenter: signed in");
	}

	[Fact]
	public void Job02_PlayStartsARunWithScore0AndTheSavedCoins()
	{
		// The argument to Play is the coin balance the run starts with, which is why coinText
		// reads 120 while the score is 0.
		Play(120);

		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Equal("0", Shown("scoreText"));
		Assert.Equal("120", Shown("coinText"));
		Assert.True(Clickable("selectHeroBtn"));
		Assert.Equal(PlayerScript.State.IDLE, Player.state);
	}

	[Fact]
	public void Job03_TapsOnTurnSquaresFollowThePathScoringAndPickingUpCoins()
	{
		Play(5);
		// buildingsEnd is the farthest building before the run. After 15 points, a larger maximum
		// z shows that buildings were placed further ahead.
		float buildingsEnd = GameObject.Find("Buildings").transform.Cast<Transform>().Max(t => t.position.z);
		PlayerScript p = Follow(15);

		Assert.Equal(PlayerScript.State.GOING, p.state);
		Assert.Equal("15", Shown("scoreText"));
		Assert.True(p.coin > 0, "no coin picked up");
		// Coins picked up add to the starting 5. For example, 3 picked up must show as 8.
		Assert.Equal((5 + p.coin).ToString(), Shown("coinText"));
		Assert.True(GameObject.Find("Buildings").transform.Cast<Transform>().Max(t => t.position.z) > buildingsEnd);
	}

	[Fact]
	public void Job04_ARunEndsWithTheGameOverPanelTheBestScoreAndTheCoinsSaved()
	{
		Play(100);
		PlayerScript p = Follow(2, 1);
		Run("wait 6");

		Assert.Contains(p.state, new[] { PlayerScript.State.DEAD, PlayerScript.State.FALL });
		Assert.Equal("BEST " + p.score, Shown("bestScoreText"));
		Assert.Equal(p.score, Settings.GetHightScore());
		Assert.Contains("GameCenter: score " + p.score + " posted", Log);
		Assert.True(Clickable("playAgainBtn") && Clickable("watchToEarnBtn") && !Clickable("freeGiftBtn"));
		// This is the coins still needed for 999. With 100 saved and, say, 4 picked up,
		// coinToGoText must read 895.
		Assert.Equal((999 - 100 - p.coin).ToString(), Shown("coinToGoText"));
		// Three more runs make four ended runs in all, and the log must hold exactly one
		// interstitial for them, in line with the every-fourth-call rule in HeyzapTests.
		for (int run = 0; run < 3; run++)
			Run("click playAgainBtn", "wait 1", "tap", "wait 6");
		Assert.Single(Log.Split('\n'), l => l == "Ads: interstitial shown");
		// After Restart, the balance must still be 100 plus this run's coins, so the coins picked
		// up were saved.
		Restart();
		Assert.Equal(100 + p.coin, Settings.GetCoin());
	}

	[Fact]
	public void Job05_PlayAgainStartsANewRunHomeAndEscapeGoHome()
	{
		EndRun();
		Run("click playAgainBtn", "wait 1");

		Assert.Equal(MenuCtrl.State.IN_GAME, MenuCtrl.instance.GetState());
		Assert.Equal(PlayerScript.State.IDLE, Player.state);
		Assert.True(Clickable("selectHeroBtn") && !Clickable("playAgainBtn"));
		// Escape at the game-over panel must lead home. The second path uses homeBtn instead, and
		// both must end in HomeScene with playBtn usable.
		Run("tap", "wait 6", "key escape", "wait 1");
		Assert.Equal("HomeScene", Application.loadedLevelName);
		Run("wait 2", "click playBtn", "wait 1", "tap", "wait 6", "click homeBtn", "wait 3");
		Assert.Equal("HomeScene", Application.loadedLevelName);
		Assert.True(Clickable("playBtn"));
	}

	[Fact]
	public void Job06_EscapeTheBackgroundAndAPromotionPauseARun()
	{
		Play();
		Run("tap", "wait 0.5", "key escape");
		// The position is taken right after escape and compared a second later. With timeScale at
		// 0, the cube must not move.
		Vector3 at = Player.transform.position;
		Run("wait 1");

		Assert.Equal(0, Time.timeScale);
		Assert.Equal(at, Player.transform.position);
		Assert.Equal("PAUSED", Shown("pausedText"));
		Assert.Equal(1, Screw.Grayscale.Amount);
		Assert.False(AudioCtrl.Instance.backgroundMusic.isPlaying);
		Run("key escape");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Shown("pausedText"));
		Assert.True(AudioCtrl.Instance.backgroundMusic.isPlaying, "the music goes on");
		// The pause and resume commands are the background case in the test name. Afterwards the
		// menu must stay in PAUSE instead of resuming the run by itself.
		Run("pause", "resume");
		Assert.Equal(MenuCtrl.State.PAUSE, MenuCtrl.instance.GetState());
		// After resumeBtn, a PromotionDidShow message must pause again, with timeScale back at 0.
		Run("click resumeBtn", "wait 0.3", "message PromotionDidShow");
		Assert.Equal(MenuCtrl.State.PAUSE, MenuCtrl.instance.GetState());
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Job07_HowToPlayWaitsAtTheTurnWithTheTapHint()
	{
		Start("wait 2", "click help", "wait 1");
		Vector3 start = Player.transform.position;
		Run("tap", "wait 4");
		Vector3 at = Player.transform.position;
		Run("wait 1");

		Assert.Equal("TAP", Shown("tapHint"));
		Assert.Equal(at, Player.transform.position);
		// The cube rolls straight from the start, so x is unchanged while it waits. The square in
		// column 3 of its row must be on the path, which is the turn the hint asks for.
		Assert.Equal(start.x, at.x);
		Assert.NotEqual(SquareFlag.SquareType.NONE, Player.playGame.GetSquareType((int)at.z, 3));
		Run("tap", "wait 1");
		Assert.Null(Shown("tapHint"));
		// One tap must turn the cube right, clear the hint and score the first point.
		Assert.True(Player.transform.position.x > at.x, "the cube turns right");
		Assert.Equal("1", Shown("scoreText"));
		Run("wait 6");
		Assert.True(Clickable("playAgainBtn"));
	}

	[Fact]
	public void Job08_TheSoundButtonSwitchesSoundAndKeepsTheChoice()
	{
		// soundOnBtn switches off both sound effects and music. Restart checks that the choice
		// survives, and soundOffBtn turns both back on and restarts the music.
		Start("wait 2", "click soundOnBtn");

		Assert.False(GameSound.SoundeEffectEnabled || GameSound.BackgroundMusicEnabled);
		Assert.True(Clickable("soundOffBtn") && !Clickable("soundOnBtn"));
		Assert.False(AudioCtrl.Instance.backgroundMusic.isPlaying);
		Restart("wait 2");
		Assert.True(Clickable("soundOffBtn"));
		Run("click soundOffBtn");
		Assert.True(GameSound.SoundeEffectEnabled && GameSound.BackgroundMusicEnabled);
		Assert.True(Clickable("soundOnBtn") && !Clickable("soundOffBtn"));
		Assert.True(AudioCtrl.Instance.backgroundMusic.isPlaying, "the music plays again");
	}

	[Fact]
	public void Job09_RemoveAdsStaysUnpaidUntilTheStorePays()
	{
		Start("wait 2");
		List<string> events = new List<string>();
		EventManager.StartListening("PURCHASE_START", e => events.Add("start"));
		EventManager.StartListening("PURCHASE_FINISH", e => events.Add("finish"));
		Run("click removeAds");

		// The first click goes through PURCHASE_START and PURCHASE_FINISH, but with PurchasesPaid
		// unset, ads stay on and the button stays. Only a paid click removes ads, hides the button
		// and banner, and moves rate to the zero anchor.
		Assert.Equal(new[] { "start", "finish" }, events);
		Assert.True(Billing.ShouldShowAds());
		Assert.True(Clickable("removeAds"));
		StoreInventory.PurchasesPaid = true;
		Run("click removeAds");
		Assert.False(Billing.ShouldShowAds());
		Assert.False(Clickable("removeAds"));
		Assert.Equal(Vector2.zero, Rect("rate").anchoredPosition);
		Assert.Contains("Ads: banner hidden", Log);
	}

	[Fact]
	public void Job10_RateOpensTheStoreBackSchedulesTheGiftAndQuits()
	{
		Start("wait 2", "click rate");
		// The gift counter is set to 5, the count that GiftCounterTests shows offers the gift,
		// between the rate click and escape, so the quit path must schedule the gift notification.
		Settings.SetGiftPlayCounter(5);
		Run("key escape");

		Assert.Contains("Application.OpenURL: market://details?id=", Log);
		Assert.Contains("Notification Gift scheduled", Log);
		Assert.True(driver.Quit);
	}

	[Fact]
	public void Job11_TheRewardedVideoCredits350CoinsAndCountsThemUp()
	{
		// EndRun(100) ends a run holding 100 coins.
		EndRun(100);
		int coins = Settings.GetCoin();
		Run("click watchToEarnBtn", "wait 0.5");

		// The 350 coins are credited at once, while coinText counts up toward the new balance.
		Assert.Equal(coins + 350, Settings.GetCoin());
		Assert.Equal("350", Shown("bonusCoinText"));
		// Half a second in, the label must read between the old balance and one short of the new
		// one.
		Assert.InRange(int.Parse(Shown("coinText")), coins, coins + 349);
		Run("wait 2");
		Assert.Equal((coins + 350).ToString(), Shown("coinText"));
		// Once used, the video needs another game over, so its button is gone.
		Assert.False(Clickable("watchToEarnBtn"));
	}

	[Fact]
	public void Job12_TheFreeGiftCreditsItsCoinsAndThePanelComesBack()
	{
		Play();
		Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
		// With the counter at 4, the run ended below is the fifth, which makes freeGiftBtn
		// available.
		Settings.SetGiftPlayCounter(4);
		Run("tap", "wait 6");
		int coins = Settings.GetCoin();
		Run("click freeGiftBtn", "wait 2");

		int gift = int.Parse(MenuCtrl.instance.menuGiftCtrl.coinText.text);
		// The gift must be 20 to 60 coins. The balance grows by exactly the amount shown, and the
		// play counter starts again at 0.
		Assert.InRange(gift, 20, 60);
		Assert.Equal(coins + gift, Settings.GetCoin());
		Assert.Equal(0, Settings.GetGiftPlayCounter());
		// playAgainBtn is hidden while the gift panel is up. Three seconds later the game-over
		// panel returns, showing the gift as the bonus.
		Assert.False(Clickable("playAgainBtn"));
		Run("wait 3");
		Assert.Equal(MenuCtrl.State.GAME_OVER, MenuCtrl.instance.GetState());
		Assert.Equal(gift.ToString(), Shown("bonusCoinText"));
		Assert.True(Clickable("playAgainBtn") && !Clickable("freeGiftBtn"));
	}

	[Fact]
	public void Job13_ThePrizeMachineSpends999AndUnlocksTheDrawnHero()
	{
		// EndRun(999) leaves exactly enough coins for one spin.
		EndRun(999);
		int coins = Settings.GetCoin();
		Text coinText = MenuCtrl.instance.menuBattleCtrl.coinText;
		Run("click winHippoBtn", "wait 1", "click slotMachineBtn", "wait 0.5");

		// Half a second into the spin, coinText is still counting down. It must therefore read
		// strictly between the final balance, coins - 999, and the old one.
		Assert.InRange(int.Parse(coinText.text), coins - 998, coins - 1);
		Run("wait 25");
		// The drawn hero is found by the name on screen. Single fails if no hero, or more than
		// one, has that name.
		Character hero = HippoSource.Instance.characters.Single(c => c.name == Shown("heroNameText"));
		Assert.Equal(hero.category.ToString(), Shown("heroCategoryText"));
		Assert.Equal(hero.ID, Settings.GetActiveCharacter());
		Assert.True(Settings.IsCharacterUnlocked(hero.ID));
		Assert.Equal(coins - 999, Settings.GetCoin());
		Assert.Equal((coins - 999).ToString(), coinText.text);
		Assert.True(MenuCtrl.instance.menuSlotMachineCtrl.slotMachineCtrl.spinedCharacterContainer.GetComponentInChildren<Animation>().IsPlaying("Dancing"));
		Run("click backBtn", "wait 1");
		Assert.Equal(MenuCtrl.State.GAME_OVER, MenuCtrl.instance.GetState());
		Assert.True(Clickable("playAgainBtn"));
	}

	[Fact]
	public void Job13_AnOwnedHeroStillCosts999AndDancesTheOldHeroDance()
	{
		EndRun(999);
		// Every hero is given first, so whatever is drawn is already owned. Unlike
		// Settings.UnlockCharacter, which charges nothing for an owned hero, the machine must
		// still take 999 and play OldHeroDanceCtrl.
		foreach (Character c in HippoSource.Instance.characters)
			Settings.GiveCharacter(c);
		int coins = Settings.GetCoin();
		Run("click winHippoBtn", "wait 1", "click slotMachineBtn", "wait 25");

		Assert.Equal(coins - 999, Settings.GetCoin());
		Assert.NotNull(MenuCtrl.instance.menuSlotMachineCtrl.slotMachineCtrl.spinedCharacterContainer.GetComponentInChildren<OldHeroDanceCtrl>());
	}

	[Fact]
	public void Job14_TheCoinShopAsksTheStoreAndCreditsNothingUnpaid()
	{
		EndRun();
		Run("click coinToGoBtn", "wait 1");
		List<bool> waiting = new List<bool>();
		// The listener records whether the waiting overlay is active at the moment a purchase
		// starts. One click must give exactly one true.
		EventManager.StartListening("PURCHASE_START", e => waiting.Add(MenuCtrl.instance.menuWaiting.activeSelf));
		int coins = Settings.GetCoin();

		Assert.Equal(MenuCtrl.State.COIN_SHOP, MenuCtrl.instance.GetState());
		Assert.Equal(new[] { -319f, 320f, 0f }, new[] { "pack1Btn", "pack2Btn", "pack3Btn" }.Select(n => Rect(n).anchoredPosition.x));
		Run("click pack2Btn", "wait 0.3");
		Assert.Equal(new[] { true }, waiting);
		Assert.False(MenuCtrl.instance.menuWaiting.activeSelf);
		// An unpaid purchase credits nothing, and the overlay is closed again afterwards.
		Assert.Equal(coins, Settings.GetCoin());
		Run("click backBtn", "wait 0.5");
		Assert.Equal(MenuCtrl.State.GAME_OVER, MenuCtrl.instance.GetState());
		Assert.False(Clickable("pack1Btn"));
		Assert.True(Clickable("playAgainBtn"));
	}

	[Fact]
	public void Job15_TheHeroPickerScrollsToAHeroAndMakesItActive()
	{
		Play();
		Run("click selectHeroBtn", "wait 0.5");
		// The carousel is the children of containers in order, each holding a Character.
		Character[] carousel = GameObject.Find("containers").transform.Cast<Transform>().Select(t => t.GetComponent<Character>()).ToArray();

		// The categories must already be ascending, the same order HippoSourceTests checks for the
		// roster.
		Assert.Equal(carousel.OrderBy(c => c.category).Select(c => c.category), carousel.Select(c => c.category));
		// _GrayFactor must be 0 for unlocked heroes and 1 for locked ones.
		Assert.All(carousel, c => Assert.Equal(c.unlocked ? 0 : 1, c.GetComponent<Renderer>().material.GetFloat("_GrayFactor")));
		Assert.Equal("Cube", Shown("characterName"));
		// A drag of -40 must move from Cube to Ketcher. That hero cannot be played until
		// likeButton has been clicked.
		Run("drag -40", "wait 2");
		Assert.Equal("Ketcher", Shown("characterName"));
		Assert.Equal("COMMON", Shown("characterCategory"));
		Assert.True(Clickable("likeButton") && !Clickable("playEnableButton"));
		Run("click likeButton", "wait 0.3");
		Assert.Contains("Application.OpenURL: https://www.facebook.com/", Log);
		Assert.True(Settings.IsCharacterUnlocked("K"));
		// Once the hero is active, the player must carry a Ketcher child and no Cube child.
		Run("click playEnableButton", "wait 0.3");
		Assert.Equal("K", Settings.GetActiveCharacter());
		Assert.Equal(MenuCtrl.State.IN_GAME, MenuCtrl.instance.GetState());
		Assert.Contains(Player.transform.Cast<Transform>(), t => t.name.StartsWith("Ketcher"));
		Assert.DoesNotContain(Player.transform.Cast<Transform>(), t => t.name.StartsWith("Cube"));
	}

	[Fact]
	public void Job16_ALanguageButtonKeepsTheLanguageAndRelaysTheCoinsToGoLabel()
	{
		EndRun();

		// Every supported language has a button named after its enum value.
		Assert.All(LocalizeSource.Instance.supportedLanguages(), l => Assert.True(Clickable(l.ToString())));
		Run("click French", "wait 0.2");
		Assert.Equal(SystemLanguage.French, Localizer.Language);
		// With French, toGoLbImage and coinToGoText move to these x positions, and the choice must
		// survive Restart.
		Assert.Equal(350f, Rect("toGoLbImage").anchoredPosition.x);
		Assert.Equal(-153f, Rect("coinToGoText").anchoredPosition.x);
		Restart();
		Assert.Equal(SystemLanguage.French, Localizer.Language);
	}

	[Fact]
	public void Job17_RankShareAndLike()
	{
		Play();
		Follow(2);
		Run("wait 6", "click rankBtn", "wait 0.3", "click twBtn", "wait 0.3", "click likeBtn", "wait 0.3");

		Assert.Contains("GameCenter: leaderboard shown", Log);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "screenshot.png")));
		// Follow(2) scores 2, and the shared message must carry that score.
		Assert.Contains("I just scored 2!", Log);
		Assert.Contains("Application.OpenURL: https://www.facebook.com/", Log);
	}

	[Fact]
	public void Job18_TheOlderHomeScreenSlidesInAndPlays()
	{
		Start("scene OldHomeScene");
		// from is read before any frame runs, so the title is still off screen and btnPlay is not
		// yet clickable.
		float from = Rect("homeTitle1").anchoredPosition.x;

		Assert.False(Clickable("btnPlay"));
		Run("wait 1");
		Assert.True(from < -540);
		// After a second, the title must rest between -70 and 0, and btnPlay becomes clickable.
		Assert.InRange(Rect("homeTitle1").anchoredPosition.x, -70f, 0f);
		Assert.True(Clickable("btnPlay"));
		Fresh.Near(Vector3.forward, GameObject.Find("btnPlay").transform.forward);
		Fresh.Near(Vector3.forward, GameObject.Find("btnBottom").transform.forward);
		Run("click btnSoundOn");
		Assert.True(Clickable("btnSoundOff") && !Clickable("btnSoundOn"));
		Run("click btnPlay", "wait 0.5");
		Assert.Equal("GameScene", Application.loadedLevelName);
	}

	[Fact]
	public void Job19_TheOlderGameOverScreenRetriesOrGoesHome()
	{
		Start("scene OldGameOverScene");
		// from is the retry button's start position, before it slides to 0 along with btnShop.
		float from = Rect("btnRetry").anchoredPosition.x;
		Run("wait 1");

		Assert.True(from < -400, "the retry button starts off screen at " + from);
		Assert.Equal(0f, Rect("btnRetry").anchoredPosition.x);
		Assert.Equal(0f, Rect("btnShop").anchoredPosition.x);
		Fresh.Near(Vector3.forward, GameObject.Find("btnBottom").transform.forward);
		Run("click btnRetry", "wait 0.5");
		Assert.Equal("GameScene", Application.loadedLevelName);
		// OldGameOverScene is loaded again directly, so the home button is tested from the same
		// screen.
		Run("scene OldGameOverScene", "click btnHome", "wait 0.5");
		Assert.Equal("HomeScene", Application.loadedLevelName);
	}

	[Fact]
	public void Job20_BlocksLandAndBuildingsGetTheirMeshes()
	{
		Play();
		PlayGame game = Player.playGame;
		// Blocks carry the Enemy tag.
		GameObject[] blocks = GameObject.FindGameObjectsWithTag("Enemy");

		Assert.NotEmpty(blocks);
		// Every block and its border must have a mesh with triangles. There must be at least two
		// vertex counts among the blocks, and at least one block with corners and an active corner
		// child.
		Assert.All(blocks, b => Assert.NotEmpty(b.GetComponent<MeshFilter>().sharedMesh.triangles));
		Assert.All(blocks, b => Assert.NotEmpty(b.GetComponent<Block>().border.GetComponent<MeshFilter>().sharedMesh.triangles));
		Assert.True(blocks.Select(b => b.GetComponent<MeshFilter>().sharedMesh.vertices.Length).Distinct().Count() > 1, "one block variant only");
		Assert.Contains(blocks, b => b.GetComponent<Block>().corners != 0 && b.GetComponent<Block>().corner0.parent.Cast<Transform>().Any(t => t.name.StartsWith("corner") && t.gameObject.activeSelf));
		// Both lands and every child of buildings are Obstacles, and each is checked the same way
		// as a block.
		foreach (Obstacle o in new[] { game.land1, game.land2 }.Select(l => l.GetComponent<Obstacle>()).Concat(game.buildings.transform.Cast<Transform>().Select(t => t.GetComponent<Obstacle>())))
		{
			Assert.NotEmpty(o.GetComponent<MeshFilter>().sharedMesh.triangles);
			Assert.NotEmpty(o.border.GetComponent<MeshFilter>().sharedMesh.triangles);
		}
	}

	[Fact]
	public void Job21_BackgroundAndEffects()
	{
		Start("wait 1");
		// pulse is read once and compared 0.2 seconds later, so a different scale shows that
		// playBtn is animating.
		float pulse = Rect("playBtn").localScale.x;

		Assert.Equal("60.00", Shown("fpsLb"));
		Run("wait 0.2");
		Assert.NotEqual(pulse, Rect("playBtn").localScale.x);
		Run("click playBtn", "wait 0.2");
		Assert.True(ScreenFadeCtrl.Instance.GetComponent<Image>().color.a > 0.5f, "the screen fades");
		Run("wait 1", "click selectHeroBtn");
		Assert.True(Rect("selectHeroBtn").localScale.x > 1, "the button pulses");
		Run("wait 0.5", "key escape");
		// After escape, exactly one FPS object must exist, still showing "60.00".
		Assert.Single(UnityEngine.Object.FindObjectsOfType<FPS>());
		Assert.Equal("60.00", Shown("fpsLb"));
		Buildings buildings = Player.playGame.buildings;
		// The buildings' material must use the same top colour as the block side material.
		Assert.Equal(Player.playGame.blockSideMaterial.GetColor("_TopColor"), buildings.material.color);
		// The nearest building and the oldest block are taken before ten points. Afterwards both
		// minimum z values must have moved ahead, so nothing is left behind the cube.
		float nearest = buildings.transform.Cast<Transform>().Min(t => t.position.z);
		float oldestBlock = GameObject.FindGameObjectsWithTag("Enemy").Min(e => e.transform.position.z);
		Follow(10);
		Assert.True(buildings.transform.Cast<Transform>().Min(t => t.position.z) > nearest, "the buildings recycle");
		Assert.True(GameObject.FindGameObjectsWithTag("Enemy").Min(e => e.transform.position.z) > oldestBlock, "the blocks left behind go back to the pool");
	}
}

// The two older screens (HomeScene.cs, GameOverScene.cs), each a scene of its own. Both scripts find
// their parts by name and take their own object's rect as the screen.
using UnityEngine;

public static class OldScenesBuilder
{
	public static void BuildHome()
	{
		GameObject root = NewScreen("OldHome");
		HomeScene ctrl = root.AddComponent<HomeScene>();
		SceneKit.Label("homeTitle1", root.transform, "TITLE-1");
		SceneKit.Label("homeTitle2", root.transform, "TITLE-2");
		SceneKit.UI("logo", root.transform, 200, 200, typeof(UnityEngine.UI.Image));
		SceneKit.Button("btnPlay", root.transform, ctrl.OnBtnPlayClick, 300, 300);
		Transform bottom = SceneKit.UI("btnBottom", root.transform, 1080, 200).transform;
		SceneKit.Button("btnSoundOn", bottom, ctrl.OnBtnSoundOnClick);
		SceneKit.Button("btnSoundOff", bottom, ctrl.OnBtnSoundOffClick);
		SceneKit.Button("btnLike", bottom, ctrl.OnBtnLikeClick);
		SceneKit.Button("btnRate", bottom, ctrl.OnBtnRateClick);
		SceneKit.Button("btnAds", bottom, ctrl.OnBtnAdsClick);
		root.SetActive(true);
	}

	public static void BuildGameOver()
	{
		GameObject root = NewScreen("OldGameOver");
		GameOverScene ctrl = root.AddComponent<GameOverScene>();
		SceneKit.Button("btnShop", root.transform, ctrl.OnBtnShopClick);
		SceneKit.Button("btnRetry", root.transform, ctrl.OnBtnRetryClick);
		Transform bottom = SceneKit.UI("btnBottom", root.transform, 1080, 200).transform;
		SceneKit.Button("btnHome", bottom, ctrl.OnBtnHomeClick);
		SceneKit.Button("btnRank", bottom, ctrl.OnBtnRankClick);
		SceneKit.Button("btnRate", bottom, ctrl.OnBtnRateClick);
		SceneKit.Button("btnTwitter", bottom, ctrl.OnBtnTwitterClick);
		root.SetActive(true);
	}

	/// <summary>An inactive canvas the size of the screen, to be wired and then switched on.</summary>
	static GameObject NewScreen(string name)
	{
		GameObject root = SceneKit.UI(name, null, 1080, 1920);
		root.SetActive(false);
		root.AddComponent<Canvas>();
		return root;
	}
}

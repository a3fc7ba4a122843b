/*
 * Animates the coin shop panel in and out and forwards pack taps to Billing. Show activates the
 * panel, parks the three pack buttons at the canvas width on x and slides them to their resting
 * spots while the back button, remove-ads panel and dim background fade in. Hide runs the reverse
 * and deactivates the panel only after the 0.3-second animations. Escape closes the shop through
 * MenuCtrl, and only while its state is COIN_SHOP.
 */
using UnityEngine;

public class MenuCoinShopCtrl : MonoBehaviour
{
	public GameObject pack1Btn;
	public GameObject pack2Btn;
	public GameObject pack3Btn;
	public GameObject backBtn;
	public GameObject opacityBg;
	public GameObject bonusRemoveAdsPanel;

	void Start ()
	{
	}

	public void Show ()
	{
		gameObject.SetActive(true);

		const float duration = 0.3f;

		// Setting x to the canvas width starts each pack one canvas-width to the right of centre,
		// so they slide in from there to -319, 320 and 0.
		GameUtil.SetRectPosX(pack1Btn, MenuCtrl.CanvasSize.x);
		GameUtil.SetRectPosX(pack2Btn, MenuCtrl.CanvasSize.x);
		GameUtil.SetRectPosX(pack3Btn, MenuCtrl.CanvasSize.x);

		bonusRemoveAdsPanel.SetActive(Billing.ShouldShowAds());
		bonusRemoveAdsPanel.SetActive(true);

		GameUtil.SetUIOpacity(backBtn, 0);
		GameUtil.SetUIOpacity(opacityBg, 0);
		if (bonusRemoveAdsPanel.activeInHierarchy)
			GameUtil.SetUIOpacity(bonusRemoveAdsPanel, 0);

		GameUtil.MoveXUI(this, pack1Btn, -319, duration);
		GameUtil.MoveXUI(this, pack2Btn, 320, duration);
        GameUtil.MoveXUI(this, pack3Btn, 0, duration, 0.2f);

		GameUtil.FadeInUI(this, backBtn, duration, 0.2f);
		if (bonusRemoveAdsPanel.activeInHierarchy)
			GameUtil.FadeInUI(this, bonusRemoveAdsPanel, duration, 0.2f);
		// The dim background fades only to 123/255 opacity, about 0.48.
		GameUtil.FadeUI(this, opacityBg, duration, 123.0f / 255, 0);
	}

	public void Hide ()
	{
		const float duration = 0.3f;

		GameUtil.FadeOutUI(this, opacityBg, duration);
		GameUtil.FadeOutUI(this, backBtn, duration);

		GameUtil.MoveXUI(this, pack1Btn, MenuCtrl.CanvasSize.x, duration);
		GameUtil.MoveXUI(this, pack2Btn, MenuCtrl.CanvasSize.x, duration);
		GameUtil.MoveXUI(this, pack3Btn, MenuCtrl.CanvasSize.x, duration);

		// Mirrors Show: the remove-ads panel is only faded when it is active.
		if (bonusRemoveAdsPanel.activeInHierarchy)
			GameUtil.FadeOutUI(this, bonusRemoveAdsPanel, duration);

		// Deactivation waits for the same duration so the fades and slides can finish first.
		GameUtil.SetActiveWithDelay(this, gameObject, false, duration);
	}

	public void OnTouchPack1 ()
	{
		Billing.BuyPackage1();
	}

	public void OnTouchPack2 ()
	{
		Billing.BuyPackage2();
	}

	public void OnTouchPack3 ()
	{
		Billing.BuyPackage3();
	}

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			if (MenuCtrl.instance.GetState() == MenuCtrl.State.COIN_SHOP)
				MenuCtrl.instance.HideCoinShop();
	}
}

/*
 * Runs the home screen: it ensures the audio and fader singletons exist, moves title pieces
 * off-screen and preloads scene 1 in the background. Once that load is ready, StartAnimate brings
 * the pieces in. Play and how-to-play fade the screen, destroy this object and then release the
 * held scene. The bottom menu drops the remove-ads item when ads are off, both at start and after
 * any purchase.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Screw;

public class HomeCtrl : MonoBehaviour
{
    public GameObject RLb;
    public GameObject OLb;
    public GameObject LLingLb;
    public GameObject playBtn;
    public GameObject copyrightLb;
    public GameObject bottomMenu;
    public Canvas canvas;
    public GameObject prefFader;
    public GameObject prefAudio;
    public GameObject soundOnBtn;
    public GameObject soundOffBtn;
    public Buildings buildings;
    public RectTransform soundOnTransform;
    public RectTransform soundOffTransform;
    public RectTransform rateTransform;
    public RectTransform helpTransform;
    public RectTransform removeAdsTransform;

    private AsyncOperation asyncBattleLoader;

    private Rect canvasRect;

    private float RLbToX;
    private float LLingLbToX;
    private float copyrightToX;

    private void Awake()
    {
        // Creating the audio and fader objects only when no instance exists keeps a single copy of
        // each.
        if (AudioCtrl.Instance == null)
        {
            Instantiate(prefAudio);
        }
        if (ScreenFadeCtrl.Instance == null)
        {
            Instantiate(prefFader);
        }
        else
        {
            ScreenFadeCtrl.Instance.StartFade(ScreenFadeCtrl.FadeType.OUT, 0.25f);
        }
    }

    // Use this for initialization
    private void Start()
    {
        canvasRect = canvas.GetComponent<RectTransform>().rect;

        // The labels' designed x positions are kept as slide-in targets before they are moved
        // off-screen.
        RLbToX = RLb.GetComponent<RectTransform>().anchoredPosition.x;
        LLingLbToX = LLingLb.GetComponent<RectTransform>().anchoredPosition.x;
        copyrightToX = 10;

        GameUtil.SetRectPosX(RLb, -canvasRect.width / 2 - RLb.GetComponent<RectTransform>().rect.width / 2);
        GameUtil.SetRectPosX(LLingLb, canvasRect.width / 2 + LLingLb.GetComponent<RectTransform>().rect.width / 2);
        GameUtil.SetRectPosX(copyrightLb, canvasRect.width / 2 + copyrightLb.GetComponent<RectTransform>().rect.width);

        // The bottom menu starts at zero x scale, and OLb and the play button start fully
        // transparent; StartAnimate brings them in.
        bottomMenu.transform.localScale = new Vector3(0, 1.0f, 1.0f);
        GameUtil.SetUIOpacity(OLb, 0.0f);
        GameUtil.SetUIOpacity(playBtn, 0.0f);

        UpdateSoundBtn();

        StartCoroutine(StartLoadBattle());

        buildings.SetColor(new Color(0.87058824f, 0.87058824f, 0.87058824f, 1f));
        Screw.Grayscale.EnableGrayscale();

        if (Billing.ShouldShowAds())
        {
            Screw.Heyzap.ShowBanner();
        }
        RepositionMenuItem(Billing.ShouldShowAds());
    }

    private void Update()
    {
        // Unity reports the Android back button as Escape; leaving schedules the gift notification
        // first.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GiftCounter.ScheduleNotification();
            Utils.FinishActivity();
        }
    }

    void OnEnable()
    {
        EventManager.StartListening("PURCHASE_FINISH", OnPurchaseFinish);
    }

    void OnDisable()
    {
        EventManager.StopListening("PURCHASE_FINISH", OnPurchaseFinish);
    }

    void OnPurchaseFinish(object obj)
    {
        RepositionMenuItem(Billing.ShouldShowAds());
    }

    private IEnumerator StartAnimate()
    {
        // Timeline from the start: the labels slide in from 0.5 s, OLb fades in from 0.85 s and
        // turns by -30 degrees about z from 1.05 s, and the rest enter from 1.15 s.
        yield return new WaitForSeconds(0.5f);
        GameUtil.MoveXUI(this, RLb, RLbToX, 0.35f);
        GameUtil.MoveXUI(this, LLingLb, LLingLbToX, 0.35f);

        yield return new WaitForSeconds(0.35f);
        GameUtil.FadeInUI(this, OLb, 0.2f);

        yield return new WaitForSeconds(0.2f);
        GameUtil.RotateGO(this, OLb, Vector3.forward, -30, 0.3f);
        yield return new WaitForSeconds(0.1f);
        GameUtil.FadeInUI(this, playBtn, 1.0f, 0);
        GameUtil.MoveXUI(this, copyrightLb, copyrightToX, 0.3f);

        GameUtil.ScaleUI(this, bottomMenu, new Vector3(1.0f, 1.0f, 1.0f), 1.0f, GameUtil.QuartEaseInOut);
    }

    public void OnTouchPlayBtn()
    {
        StartCoroutine(StartBattleWithFade());
    }


    private IEnumerator StartLoadBattle()
    {
        // Loads build index 1 alongside this scene; with activation held, progress stops at 0.9
        // until allowSceneActivation is set true.
        asyncBattleLoader = Application.LoadLevelAdditiveAsync(1);
        asyncBattleLoader.allowSceneActivation = false;

        // again we must wait for the first scene to finish loading
        while (asyncBattleLoader.progress < 0.9f)
        {
            yield return null;
        }

        StartCoroutine(StartAnimate());
    }

    IEnumerator StartBattleWithFade()
    {
        float fadeDuration = 0.25f;
        ScreenFadeCtrl.Instance.StartFade(ScreenFadeCtrl.FadeType.IN, fadeDuration);

        // Waits 0.05 s past the fade so the screen is covered before this object goes and the
        // loaded scene activates.
        yield return new WaitForSeconds(fadeDuration + 0.05f);
        Destroy(gameObject);
        asyncBattleLoader.allowSceneActivation = true;
    }

    public void OnTouchSoundBtn()
    {
        GameSound.SoundeEffectEnabled = !GameSound.SoundeEffectEnabled;
        GameSound.BackgroundMusicEnabled = !GameSound.BackgroundMusicEnabled;

        UpdateSoundBtn();

        // The on/off buttons follow the sound-effect flag, while the music follows the music flag.
        if (GameSound.BackgroundMusicEnabled)
            AudioCtrl.Instance.PlayBackgroundMusic();
        else
            AudioCtrl.Instance.StopBackgroundMusic();
    }

    void UpdateSoundBtn()
    {
        soundOnBtn.SetActive(GameSound.SoundeEffectEnabled);
        soundOffBtn.SetActive(!GameSound.SoundeEffectEnabled);
    }
    public void OnTouchAdsBtn()
    {
        Billing.BuyRemoveAds();
    }

    public void OnTouchRateBtn()
    {
        StoreUtils.openStore("com.mellalin.rolling");
    }

    public void OnTouchHowPlay()
    {
        TempSetting.IsStartBattleFromTutor = true;
        StartCoroutine(StartBattleWithFade());
    }

    void RepositionMenuItem(bool withAds)
    {
        // Only the no-ads layout is applied: remove-ads hides, rate centers, and help and sound
        // sit 412 units to either side; with ads the existing layout stays.
        if (!withAds)
        {
            removeAdsTransform.gameObject.SetActive(false);
            rateTransform.anchoredPosition = Vector2.zero;
            helpTransform.anchoredPosition = new Vector2(412.0f, 0.0f);
            soundOnTransform.anchoredPosition =  soundOffTransform.anchoredPosition = new Vector2(-412.0f, 0.0f);
        }
    }
}

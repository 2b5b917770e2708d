/*
 * Runs the main lobby scene of a Unity game. Awake sets how the screen fits, and on the first
 * entry in a process it loads prefs, strings, game data and the user profile. OnEnable runs the
 * EnterLobby coroutine and Start, and together they pick the visible group, the menu tab and the
 * music. Each frame, Update sends the Escape key to the topmost open panel in a fixed order of
 * priority and redraws a free-gold cooldown button that is stored in PlayerPrefs. FixedUpdate
 * polls a separate reward-video timer, kept in UTC in the user profile, to switch the mini game
 * button for the free coin button. Other handlers open shops, the more-games list, a
 * cross-promotion banner, social screens, reward ads and the quit path.
 */
using AdMobMediation.Scripts.Singleton;
using Assets.Scripts.Util;
using SA.Common.Pattern;
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using UnityEngine;

public class MainLobbyManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; WatchAd uses it to refresh the gold and cash labels.
    /// </summary>
    public static MainLobbyManager _instance;

    public UIRoot uiRoot;
    public UIAnchor topLeftAnchor;
    public UIAnchor topRightAnchor;
    public UIAnchor admobButtomAnchor;

    public GameObject introUIGroup;
    public GameObject lobbyUIGroup;
    public GameObject loadingUI;

    public SettingContainer settingContainer;
    public HomePlayerInfoController homePlayerInfoController;
    public PackageShopContainer packageShopContainer;
    public UILabel cashLabel;
    public UILabel goldLabel;

    public GameObject chargeShopPopup;

    public GameObject fadeIN;
    public GameObject fadeOUT;

    public GameObject[] mainMenuGroups;

    public UIPanel crossPromotionBannerPanel;
    public UITexture crossPromotionBannerTexture;

    /// <summary>
    /// SIZE means no tab is selected yet, so the first OnClickedMainButton call always switches. It
    /// is also the guard before the value is used as an index into mainMenuGroups.
    /// </summary>
    private MainMenu selectedMainMenu = MainMenu.SIZE;

    public UILabel rewardVideoRemainTimeLabel;
    public GameObject freeCoinButton;
    public GameObject miniGameButton;

    public GameObject multiUnlock;
    public GameObject shopUnlock;

    /// <summary>
    /// While this is false, FixedUpdate recomputes the reward-video countdown on every physics
    /// step. Once it is true, polling stops until WatchAd, AddRewardAds or EnterLobby sets it back
    /// to false.
    /// </summary>
    private bool isPossibleShowRewardVideo = false;

    /// <summary>
    /// Set by OnAdCallback and read later by AddRewardAds or RewardAdsEndCloudSave, which run after
    /// the callback has returned.
    /// </summary>
    private bool isRewardAdsSuccess = false;
    private int rewardVideoPrice = 0;
    /// <summary>
    /// The method name is passed to LoginManager so that it can call back on this object after
    /// login. The delegate below is run by the confirm button of the cloud-save result dialog.
    /// </summary>
    private string moveSocialMenu = string.Empty;
    private Action moveSocialMenuAction;
    private string rewardAdsMsg = string.Empty;

    public GameObject dailyPanel;
    public UILabel FreeShow;
    /// <summary>
    /// Unit of CollingDownTime; Start turns it into seconds in CDSecends.
    /// </summary>
    public enum TimeType
    {
        Type_Second,
        Type_Minute,
        Type_Hour,
        Type_Day
    }
    public TimeType _timeType;

    public GameObject showadimage;
    public GameObject showadimageback;

    /// <summary>
    /// PlayerPrefs key that holds the next allowed watch time as an invariant-culture string.
    /// </summary>
    public string CollingDownTag = "FreeCD";
    public int CollingDownTime = 24;
    /// <summary>
    /// Holds 10 only until Start overwrites it from CollingDownTime and _timeType. For example, 24
    /// with Type_Hour gives 86,400.
    /// </summary>
    private int CDSecends = 10;
    /// <summary>
    /// Local clock time (DateTime.Now), unlike the reward-video time, which is kept in UTC.
    /// </summary>
    DateTime nextWatchDateTime;

    private void Awake()
    {
        MainLobbyManager._instance = this;

        // On these devices the root fits to width and both top anchors move down by 100 pixels.
        if (PlatformToolsManager.Instance.isiPhoneXDevice)
        {
            this.uiRoot.fitWidth = true;
            this.uiRoot.fitHeight = false;
            this.topLeftAnchor.pixelOffset = new Vector2(0, -100);
            this.topRightAnchor.pixelOffset = new Vector2(0, -100);
        }
        else
        {
            // 1.7777778 is 16/9. A 1080x2340 screen gives 2.17, so it fits to width; a 1920x1080
            // screen gives 0.56, so it fits to height.
            float ratio = (float)Screen.height / (float)Screen.width;
            if (1.7777778f < ratio)
            {
                this.uiRoot.fitWidth = true;
                this.uiRoot.fitHeight = false;
            }
            else
            {
                this.uiRoot.fitWidth = false;
                this.uiRoot.fitHeight = true;
            }
        }

        this.crossPromotionBannerPanel.gameObject.SetActive(false);
        // The AOS subtitle is shown and the IOS one hidden on every platform.
        this.introUIGroup.transform.Find("Logo/SubTitle_AOS").gameObject.SetActive(true);
        this.introUIGroup.transform.Find("Logo/SubTitle_IOS").gameObject.SetActive(false);

        this.introUIGroup.SetActive(true);
        this.lobbyUIGroup.SetActive(false);
        this.loadingUI.SetActive(false);

        // Loading runs only while no profile exists in Common. When the scene is entered again
        // after a game, the profile already in memory is kept and nothing is reloaded.
        if (Common.mainUserInfo == null)
        {
            Application.targetFrameRate = 45;

            Prefs.Initialize();

            StringDatabase.Initialize();

            GameDataBase.GetInstance().Initialize();
            GameDataBase.GetInstance().LoadData();

            Common.mainUserInfo = new UserInfo();
            Common.mainUserInfo.LoadData();
        }

        this.admobButtomAnchor.gameObject.SetActive(false);
    }

    private void Start()
    {
        // If there is no stage data, the app has just started and EnterLobby has picked the menu. If there is
        // stage data, we have returned from a game, so the lobby opens and, where a jump target is
        // set, goes to the matching menu.
        if (Common.currentStageData == null)
        {
            // No game was played, so the mode stays at Size, and the interstitial and mini-game
            // mode checks in EnterLobby do not match.
            Common.gamePlayMode = GamePlayMode.Size;
        }
        else
        {
            if (GameManager.Instance.jumpSelectedLobbyMenuType != MainMenu.SIZE)
            {
                if (Common.gamePlayMode == GamePlayMode.Story)
                {
                    this.OnClickedMainButton(new GameObject("STAGE"));
                }
                else if (Common.gamePlayMode == GamePlayMode.Single_Mini)
                {
                    this.OnClickedMainButton(new GameObject("HOME"));
                }
                else if (Common.gamePlayMode >= GamePlayMode.Multi_Easy && Common.gamePlayMode <= GamePlayMode.Multi_Vs)
                {
                    this.OnClickedMainButton(new GameObject("MULTI"));
                }
            }

            Common.currentScene = ScenePosition.MainLobby;
        }

        // EnterLobby, started from OnEnable (which Unity calls before Start), sets currentScene to
        // MainLobby without yielding first, so this normally shows the lobby group.
        introUIGroup.SetActive(Common.currentScene == ScenePosition.Intro);
        lobbyUIGroup.SetActive(Common.currentScene == ScenePosition.MainLobby);

        SoundManager.Instance.PlaySFX("Whistle");

        if (Common.currentScene == ScenePosition.Intro)
        {
            SoundManager.Instance.PlayBGM(BGMSound.INTRO);
        }
        else
        {
            SoundManager.Instance.PlayBGM(BGMSound.LOBBY);
        }






        // The cooldown stores the next allowed watch time, not the last watch time. With no saved
        // value it defaults to now, so the first check is true almost at once. It is written and
        // read with the invariant culture, so a change of device language cannot break it.
        nextWatchDateTime = DateTime.Parse(PlayerPrefs.GetString(CollingDownTag, DateTime.Now.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);

        // Converts to seconds. For example, CollingDownTime 24 with Type_Day gives 24*60*60*24 =
        // 2,073,600. Type_Second uses the default case.
        switch (_timeType)
        {
            case TimeType.Type_Day:
                CDSecends = CollingDownTime * 60 * 60 * 24;
                break;
            case TimeType.Type_Hour:
                CDSecends = CollingDownTime * 60 * 60;
                break;
            case TimeType.Type_Minute:
                CDSecends = CollingDownTime * 60;
                break;
            default:
                CDSecends = CollingDownTime;
                break;
        }
        // Second static reference; ShowRewardedVideoAd assigns it again before each video.
        instance = this;


    }

    private void OnEnable()
    {
        this.StartCoroutine(this.EnterLobby());
    }

    private void Update()
    {
        // On Android, Unity reports the back key as Escape.
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            // Back presses are ignored while the loading overlay is up, so a scene load or login
            // in progress can't be interrupted.
            if (this.loadingUI.activeInHierarchy == true)
            {
                return;
            }

            // FindObjectOfType returns only active objects, so a null here means that kind of
            // panel is not open.
            DialogController dialogController = FindObjectOfType<DialogController>();
            MoreGameContainer moreGameContainer = FindObjectOfType<MoreGameContainer>();
            SelectedStageController selectedStageController = FindObjectOfType<SelectedStageController>();

            // The checks run from the topmost layer down, and only the first match acts, so each
            // press closes a single layer.
            if (dialogController != null)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                dialogController.AndroidBackKey();
            }
            else if (moreGameContainer != null)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                moreGameContainer.OnClose();
            }
            else if (this.crossPromotionBannerPanel.gameObject.activeInHierarchy == true)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                this.OnClickCrossPromotionBannerClose();
            }
            else if (this.settingContainer.gdprController.settingGDPRAppCloseObject.activeInHierarchy == true)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                this.settingContainer.gdprController.OnClickCloseAppQuit();
            }
            else if (this.settingContainer.gdprController.settingGDPRCheckObject.activeInHierarchy == true)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                this.settingContainer.gdprController.OnCloseSettingGDPRCheckObject();
            }
            else if (this.settingContainer.languageTypeSelect.gameObject.activeInHierarchy == true)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                this.settingContainer.OnCloseLanguageTypeSelect();
            }
            else if (this.settingContainer.gameObject.activeInHierarchy == true)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                this.settingContainer.OnClickCloseSetting();
            }
            else if (this.chargeShopPopup.activeInHierarchy == true)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                this.chargeShopPopup.SetActive(false);
            }
            else if (selectedStageController != null && selectedStageController.gameObject.activeInHierarchy == true)
            {
                SoundManager.Instance.PlaySFX("sys_back_button");
                selectedStageController.OnCloseButton();
            }
            else if (this.mainMenuGroups[(int)MainMenu.MULTI].GetComponent<MultiMenuController>().matchWaitPanel.activeInHierarchy == true)
            {
                if (this.mainMenuGroups[(int)MainMenu.MULTI].GetComponent<MultiMenuController>().cancelObject.activeInHierarchy == true)
                {
                    this.mainMenuGroups[(int)MainMenu.MULTI].GetComponent<MultiMenuController>().OnCancelMatch();
                    SoundManager.Instance.PlaySFX("sys_back_button");
                }
            }
            else if (this.mainMenuGroups[(int)MainMenu.HOME].GetComponent<HomeMenuController>().helpDialog.activeInHierarchy == true)
            {
                this.mainMenuGroups[(int)MainMenu.HOME].GetComponent<HomeMenuController>().ClickedCloseHelpDialog();
                SoundManager.Instance.PlaySFX("sys_back_button");
            }
            else
            {
                // With nothing left to close, back asks whether to quit; confirming runs
                // OnConfirmApplicationQuit.
                SoundManager.Instance.PlaySFX("sys_back_button");
                DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_ApplicationQuitTitle"), LocalizationText.GetLocalizeTextByKey("UI_ApplicationQuitMsg"), DialogController.DialogType.CONFIRM_CANCEL, this.OnConfirmApplicationQuit, null, true);
            }
        }





        // Daily Reward 쿨다운 시간 Text로 나타내기
        if (IsCoolingDownOver() == true)
        {
            FreeShow.text = StringDatabase.GetString("FREE GOLD");
            FreeShow.color = Color.black; 
        }
        else
        {
            // Shows the time left as HH:MM:SS.
            FreeShow.text = GetCoolingDownTime();
            FreeShow.color = Color.white;
        }

        // 쿨다운이 끝났으면
        if (IsCoolingDownOver())
        {
           showadimageback.GetComponent<UISprite>().color = Color.white;
            showadimage.GetComponent<UIButton>().enabled = true;
        }
        // 쿨다운 돌리는 중이면
        else
        {
            showadimageback.GetComponent<UISprite>().color = Color.gray;
            showadimage.GetComponent<UIButton>().enabled = false;

        }
    }



    private void FixedUpdate()
    {
        // After the timer reaches zero, polling stops until a new video time is stored.
        if (isPossibleShowRewardVideo == false)
        {
            this.UpdateRewardAdsTime();
        }
    }

    private void UpdateRewardAdsTime()
    {
        DateTime nextRewardVideoTime;
        DateTime showRewardVideoTime = Common.mainUserInfo.GetShowRewardVideoTime();
        // Both times are UTC, and timePerRewardVideo is in minutes.
        nextRewardVideoTime = showRewardVideoTime.AddMinutes(GameDataBase.GetInstance().timePerRewardVideo);
        TimeSpan timeSpan = nextRewardVideoTime - DateTime.UtcNow;

        // Only the Minutes and Seconds parts are read. For example, with a 10-minute period and a
        // video shown 3m20s ago, 6m40s is left and the label reads "06:40". Once the time has
        // passed, both parts are zero or negative.
        if (timeSpan.Minutes <= 0 && timeSpan.Seconds <= 0)
        {
            this.isPossibleShowRewardVideo = true;
            this.rewardVideoRemainTimeLabel.gameObject.SetActive(false);
            this.miniGameButton.gameObject.SetActive(false);
            this.freeCoinButton.gameObject.SetActive(true);
        }
        else
        {
            this.isPossibleShowRewardVideo = false;
            this.rewardVideoRemainTimeLabel.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
            this.rewardVideoRemainTimeLabel.gameObject.SetActive(true);
            this.miniGameButton.gameObject.SetActive(true);
            this.freeCoinButton.gameObject.SetActive(false);
        }
    }

    private IEnumerator EnterLobby()
    {
        SoundManager.Instance.PlayBGM(BGMSound.LOBBY);

        this.UpdateGoldCashMenu();

        this.CheckButtomMenuUnLock();

        // MinValue means no video has ever been shown, so the free coin button is offered at once.
        // Otherwise FixedUpdate works out the countdown.
        if (Common.mainUserInfo.GetShowRewardVideoTime() == DateTime.MinValue)
        {
            this.isPossibleShowRewardVideo = true;
            this.rewardVideoRemainTimeLabel.gameObject.SetActive(false);
            this.freeCoinButton.gameObject.SetActive(true);
            this.miniGameButton.gameObject.SetActive(false);
        }
        else
        {
            this.isPossibleShowRewardVideo = false;
        }

        // Clears the first-play flag, which CheckFirstShowMoreGame also reads. After the lobby is
        // entered, that check takes its first branch only through the review count.
        if (Prefs.GetBoolean(PrefsKeys.isFirstPlay, true))
        {
            Prefs.SetBoolean(PrefsKeys.isFirstPlay, false);
             
        }

        // A new player (stage index 0) opens the STAGE tab and everyone else opens HOME. A pending
        // jump target in GameManager overrides both inside OnClickedMainButton.
        if (Common.mainUserInfo.currentStageIndex == 0)
        {
            this.OnClickedMainButton(new GameObject("STAGE"));
        }
        else
        {
            this.OnClickedMainButton(new GameObject("HOME"));
        }

        Common.currentScene = ScenePosition.MainLobby;

        if (Common.currentScene == ScenePosition.Intro)
        {
            this.fadeOUT.SetActive(false);
            this.fadeOUT.ResetTweener(0f);
            this.fadeOUT.SetActive(true);
            yield return new WaitForSeconds(1);
        }

        this.introUIGroup.SetActive(false);
        this.fadeOUT.SetActive(false);

        this.fadeIN.SetActive(false);
        // The fade object is switched off, its tweener is reset to 0, and it is switched on again,
        // so the fade-in starts from the beginning.
        this.fadeIN.ResetTweener(0f);
        this.fadeIN.SetActive(true);

        this.lobbyUIGroup.SetActive(true);

        // SIZE passes false to the package shop; only the SHOP tab passes true.
        this.ShowPackage(MainMenu.SIZE);



        bool isShowInterstitialAd = false;

        if (GameManager.Instance.showedInterstitialAdCount >= GameDataBase.GetInstance().interstitialAdGameCount
        && Prefs.GetInt(PrefsKeys.ReviewPopupShowCount) > 0)
        {
            isShowInterstitialAd = true;
        }

        if (Common.gamePlayMode == GamePlayMode.Single_Mini || (Common.gamePlayMode >= GamePlayMode.Multi_Easy && Common.gamePlayMode <= GamePlayMode.Multi_Vs))
        {
            isShowInterstitialAd = true;
        }

        if (Prefs.GetInt(PrefsKeys.ReviewPopupShowCount) <= 0)
        {
            isShowInterstitialAd = false;
        }

    }
    public void OnClickedMainButton(GameObject selecteButton)
    {
        // The button's GameObject name must be exactly a MainMenu member name, such as "HOME",
        // "STAGE" or "MULTI".
        MainMenu selected = EnumUtil<MainMenu>.Parse(selecteButton.name);

        // A one-shot jump target from GameManager replaces the clicked tab. It is cleared here,
        // even if the MULTI lock below then refuses it, so later clicks behave normally.
        if (GameManager.Instance.jumpSelectedLobbyMenuType != MainMenu.SIZE)
        {
            selected = GameManager.Instance.jumpSelectedLobbyMenuType;
            GameManager.Instance.jumpSelectedLobbyMenuType = MainMenu.SIZE;
        }

        // Clicking the current tab again does nothing, so its state is not reset.
        if (selected == selectedMainMenu) return;

        // MULTI stays locked until the player reaches multiEasyUnLockStageIndex. For example, with
        // an unlock index of 5 and the player at stage 3, the click is ignored and the current tab
        // stays.
        if (selected == MainMenu.MULTI && Common.mainUserInfo.currentStageIndex < GameDataBase.GetInstance().multiEasyUnLockStageIndex)
        {
            return;
        }


        // mainMenuGroups is indexed by (int)MainMenu, so the array order must match the enum
        // order.
        for (int i = 0; i < mainMenuGroups.Length; i++) mainMenuGroups[i].SetActive(false);

        if (selectedMainMenu != MainMenu.SIZE)
            mainMenuGroups[(int)selectedMainMenu].SetActive(false);
        selectedMainMenu = selected;
        mainMenuGroups[(int)selectedMainMenu].SetActive(true);

        // Entering the shop starts the package shop again in shop mode.
        if (selectedMainMenu == MainMenu.SHOP)
            this.ShowPackage(selectedMainMenu);
    }

    private void ShowPackage(MainMenu selectedMainMenu = MainMenu.SIZE)
    {
        this.packageShopContainer.PackageShopInitialize(selectedMainMenu == MainMenu.SHOP);
    }

    public void UpdateGoldCashMenu()
    {
        // "#,##0" groups thousands, so 1234567 shows as 1,234,567 with the current culture's
        // separator. Call this after any balance change.
        cashLabel.text = Common.mainUserInfo.cash.ToString("#,##0");
        goldLabel.text = Common.mainUserInfo.gold.ToString("#,##0");
    }

    public void OnClickedChargeShop()
    {
        // Update closes this popup on the back key.
        this.chargeShopPopup.gameObject.SetActive(true);
    }

    void ConfirmTest()
    {
        UnityEngine.Debug.Log("Confirm");
    }

    void CancelTest()
    {
        UnityEngine.Debug.Log("Cancel");
    }

    public void OnClickedPopup()
    {
        // Shows a sample confirm/cancel dialog whose buttons log "Confirm" or "Cancel".
        DialogController.CreateDialog("Title", "Context", DialogController.DialogType.CONFIRM_CANCEL, this.ConfirmTest, this.CancelTest);
    }

    IEnumerator MiniGameLoad()
    {
        // The mode is set before loading, so when the player returns to the lobby, Start and
        // EnterLobby see Single_Mini.
        Common.gamePlayMode = GamePlayMode.Single_Mini;

        GameObject.Find("MainLobbyManager").GetComponent<MainLobbyManager>().loadingUI.SetActive(true);

        AsyncOperation async = Application.LoadLevelAsync("InGame");
        // With activation held back, Unity stops async progress at 0.9. The loop waits for that
        // point and then lets the scene switch.
        async.allowSceneActivation = false;

        while (async.progress < 0.9f)
        {
            yield return null;
        }

        async.allowSceneActivation = true;
    }

    public void OnStartMinigame()
    {
        StageData stageData = new StageData();

        // Range(int, int) excludes its maximum, so the index is one of 10000 to 10004.
        stageData.index = 10000 + UnityEngine.Random.Range(0, 5);
        stageData.limitBall = 1;
        stageData.limitTime = 0;
        stageData.group = 0;
        stageData.score0 = 9997;
        stageData.score1 = 9998;
        stageData.score2 = 9999;

        // A non-null stage data makes Start take the returning-from-game branch when the lobby
        // loads again.
        Common.currentStageData = stageData;

        this.StartCoroutine(MiniGameLoad());
    }

    public void CheckFirstShowMoreGame()
    {
        // On first play, or when the review popup has never been shown, the banner is closed
        // instead. Closing also marks it shown, clears its data, loads the AdMob banner and clears
        // first-play.
        if (Prefs.GetBoolean(PrefsKeys.isFirstPlay, true) || Prefs.GetInt(PrefsKeys.ReviewPopupShowCount) <= 0)
        {
            GameManager.Instance.isFirstShowMoreGame = true;
            this.OnClickCrossPromotionBannerClose();
            Prefs.SetBoolean(PrefsKeys.isFirstPlay, false);
        }
        else if (MoreGameManager.Instance.moreGamePackages.Count <= 0 || GameManager.Instance.isFirstShowMoreGame == true)
        {
            GameManager.Instance.isFirstShowMoreGame = true;
            this.CrossPromotionBanner();
        }
        else
        {
            // The banner data is cleared so that CrossPromotionBanner later falls through to the
            // AdMob banner.
            GameManager.Instance.crossPromotionBannerShowed = true;
            GameManager.Instance.crossPromotionBannerImage_url = string.Empty;
            GameManager.Instance.crossPromotionBannerImage = null;
            GameManager.Instance.crossPromotionBannerLink_url = string.Empty;

            GameManager.Instance.isFirstShowMoreGame = true;

            GameObject parentObject = this.lobbyUIGroup.transform.Find("CenterAnchor").gameObject;
            GameObject moreGameContainer = Instantiate(Common.ResourceLoad("Prefabs/UI/MoreGameContainer"), Vector3.zero, Quaternion.identity, parentObject.transform) as GameObject;
            // Scale and position are reset after parenting, so the container sits at the centre of
            // CenterAnchor at unit scale.
            moreGameContainer.transform.localScale = new Vector3(1f, 1f, 1f);
            moreGameContainer.transform.localPosition = Vector3.zero;
            // The container calls OnCloseMoreGame on this object by name when it closes.
            moreGameContainer.GetComponent<MoreGameContainer>().SetMoreGame(gameObject, "OnCloseMoreGame");

        }
    }

    public void OnCloseMoreGame()
    {
        GameManager.Instance.isFirstShowMoreGame = true;
        // Reloads the AdMob banner, which MoreGame destroyed before opening the list.
        AdMobMediationManager.Instance.LoadBannerAdx();
    }

    public void OnClickMoreGame()
    {
        // MoreGame hides this overlay again once the package list has finished initializing.
        this.loadingUI.SetActive(true);
        this.StartCoroutine(MoreGame());
    }

    public IEnumerator MoreGame()
    {
        // Waits for the nested coroutine to finish, so the package count below is current.
        yield return this.StartCoroutine(MoreGameManager.Instance.Initialize());

        this.loadingUI.SetActive(false);

        if (MoreGameManager.Instance.moreGamePackages.Count <= 0)
        {
            // With no packages, the platform's own more-games page opens instead of the in-game
            // list.
            PlatformToolsManager.Instance.OpenMoregame();
        }
        else
        {
            // The banner is removed while the list covers the screen and is loaded again in
            // OnCloseMoreGame.
            AdMobMediationManager.Instance.DestroyBanner();

            GameObject parentObject = this.lobbyUIGroup.transform.Find("CenterAnchor").gameObject;
            GameObject moreGameContainer = Instantiate(Common.ResourceLoad("Prefabs/UI/MoreGameContainer"), Vector3.zero, Quaternion.identity, parentObject.transform) as GameObject;
            moreGameContainer.transform.localScale = new Vector3(1f, 1f, 1f);
            moreGameContainer.transform.localPosition = Vector3.zero;
            moreGameContainer.GetComponent<MoreGameContainer>().SetMoreGame(gameObject, "OnCloseMoreGame");
        }
    }

    private void CrossPromotionBanner()
    {
        // Shows the banner only when an image is loaded, it has not been shown yet, and its URL is
        // not empty. Otherwise the AdMob banner loads in its place.
        if (null != GameManager.Instance.crossPromotionBannerImage
        && GameManager.Instance.crossPromotionBannerShowed == false
        && string.Empty != GameManager.Instance.crossPromotionBannerImage_url)
        {
            this.crossPromotionBannerTexture.mainTexture = GameManager.Instance.crossPromotionBannerImage;
            this.crossPromotionBannerPanel.gameObject.SetActive(true);
        }
        else
        {
            this.crossPromotionBannerPanel.gameObject.SetActive(false);
            AdMobMediationManager.Instance.LoadBannerAdx();
        }
    }

    public void OnClickCrossPromotionBanner()
    {
        // Opens the link and then closes the banner, which marks it as shown so it does not come
        // back.
        Application.OpenURL(GameManager.Instance.crossPromotionBannerLink_url);
        this.OnClickCrossPromotionBannerClose();
    }

    public void OnClickCrossPromotionBannerClose()
    {
        this.crossPromotionBannerPanel.gameObject.SetActive(false);

        // Marking the banner shown and clearing its image and URLs makes later
        // CrossPromotionBanner calls fail their check.
        GameManager.Instance.crossPromotionBannerShowed = true;

        GameManager.Instance.crossPromotionBannerImage_url = string.Empty;
        GameManager.Instance.crossPromotionBannerImage = null;
        GameManager.Instance.crossPromotionBannerLink_url = string.Empty;

        AdMobMediationManager.Instance.LoadBannerAdx();
    }

    public void OnClickSetting()
    {
        // The loading overlay is passed in so the settings panel can show it during its own work;
        // each open also requests an interstitial ad.
        this.settingContainer.Initialize(this.loadingUI);
        CytarenSdk.Instance.ShowInterstitial();
    }

    public void StartSocialCloudSave()
    {
        // Does nothing unless the game service is connected.
        if (UM_GameServiceManager.Instance.ConnectionSate != UM_ConnectionState.CONNECTED) return;

        this.loadingUI.SetActive(true);
        // The save manager reports back by calling EndSocialCloudSave by name with a result
        // description.
        GameCloudSaveManager.Instance.SaveToCloud(gameObject, "EndSocialCloudSave", true);
    }

    public void EndSocialCloudSave(string endCloudSaveResultDesc)
    {
        this.loadingUI.SetActive(false);
        // Confirming runs the last action queued by OnShowLeaderboard or OnShowAchievement; it is
        // null if neither has queued one.
        DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), endCloudSaveResultDesc, DialogController.DialogType.CONFIRM, moveSocialMenuAction);
    }

    public void OnShowLeaderboard()
    {
        // Offline, only a network message is shown.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            DialogController.CreateDialog(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("SYSTEM_MSG_UnableConnectNetwork"), DialogController.DialogType.CONFIRM);
            return;
        }

        if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
        {
            this.StartShowLeaderboard();
        }
        else
        {
            // When not connected, the target is stored both as a method name, which LoginManager
            // calls on this object after login, and as a delegate for the cloud-save dialog.
            this.moveSocialMenu = "StartShowLeaderboard";
            this.moveSocialMenuAction = this.StartShowLeaderboard;
            LoginManager.Instance.LoginCheck(this.loadingUI, gameObject, this.moveSocialMenu, false);
        }
    }

    public void StartShowLeaderboard()
    {
        UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
    }

    public void OnShowAchievement()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            DialogController.CreateDialog(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("SYSTEM_MSG_UnableConnectNetwork"), DialogController.DialogType.CONFIRM);
            return;
        }

        if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
        {
            this.StartShowAchievement();
        }
        else
        {
            // Same login-then-continue pattern as OnShowLeaderboard, aimed at the achievements
            // screen.
            this.moveSocialMenu = "StartShowAchievement";
            this.moveSocialMenuAction = this.StartShowAchievement;
            LoginManager.Instance.LoginCheck(this.loadingUI, gameObject, this.moveSocialMenu, false);
        }
    }

    public void StartShowAchievement()
    {
        UM_GameServiceManager.Instance.ShowAchievementsUI();
    }

    #region Reward Video Ad

    public static MainLobbyManager instance;

    public void ShowRewardedVideoAd()
    { 
        // The cooldown is checked again here as well as through the button state that Update sets.
        // WatchAd is passed to PlayVideo as its callback.
        if (IsCoolingDownOver() == true)
        {
            instance = this;
            CytarenSdk.PlayVideo(WatchAd);
        }
    }

    public void WatchAd()
    {
        // Starts the free-gold cooldown by storing now plus CDSecends.
        SetLastWatchTime();
        // As AddRewardAds does, the video time starts the reward video countdown that shows the mini game.
        Common.mainUserInfo.SetShowRewardVideoTime(DateTime.UtcNow);
        // Restarts the reward-video polling in FixedUpdate.
        isPossibleShowRewardVideo = false;
        // Passes 60000 gold and 500 cash with the source tag "Free".
        Common.mainUserInfo.SetUserGold(60000, "Free");
        Common.mainUserInfo.SetUserCash(500, "Free");

        // Refreshes the labels through the Awake reference.
        if (null != _instance)
        {
            _instance.UpdateGoldCashMenu();
        }
    }

    public void OnAdCallback(AdMobMediationManager.AdsResult adResult, string msg)
    {
        // Rewarded pays rewardVideoPrice in cash, and Closed pays nothing and only hides loading.
        // Any other result pays rewardVideoFailPrice in gold and keeps msg for the dialog.
        this.rewardAdsMsg = string.Empty;

        if (adResult == AdMobMediationManager.AdsResult.Rewarded)
        {
            this.isRewardAdsSuccess = true;

            this.rewardVideoPrice = GameDataBase.GetInstance().rewardVideoPrice;

            this.StartCoroutine(this.AddRewardAds());
        }
        else if (adResult == AdMobMediationManager.AdsResult.Closed)
        {
            this.isRewardAdsSuccess = false;

            this.rewardVideoPrice = 0;
            this.loadingUI.SetActive(false);
        }
        else
        {
            this.rewardAdsMsg = msg;
            this.isRewardAdsSuccess = false;

            this.rewardVideoPrice = GameDataBase.GetInstance().rewardVideoFailPrice;

            this.StartCoroutine(this.AddRewardAds());
        }

        this.RewardAdsEndBGMCheck();
    }

    public IEnumerator AddRewardAds()
    {
        // The grant and its dialog run half a second after the ad callback.
        yield return new WaitForSeconds(0.5f);

        this.isPossibleShowRewardVideo = false;

        // Stored in UTC to match UpdateRewardAdsTime, which starts counting down again from here.
        Common.mainUserInfo.SetShowRewardVideoTime(DateTime.UtcNow);

        // A failed ad with a fail price of 0 grants nothing and shows no dialog.
        if (this.isRewardAdsSuccess == true)
        {
            Common.mainUserInfo.SetUserCash(rewardVideoPrice, "ShowRewardVideoCash");
        }
        else if (this.isRewardAdsSuccess == false && rewardVideoPrice > 0)
        {
            Common.mainUserInfo.SetUserGold(rewardVideoPrice, "ShowRewardVideoFailCoin");
        }

        this.UpdateGoldCashMenu();

        this.loadingUI.SetActive(false);

        if (this.isRewardAdsSuccess == true)
        {
            DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_AdRewardSuccessTitle"), string.Format(LocalizationText.GetLocalizeTextByKey("UI_AdRewardSuccessCashDesc"), Assets.Scripts.Util.FMUtil.FormatComma(rewardVideoPrice)), DialogController.DialogType.CONFIRM);
        }
        else if (isRewardAdsSuccess == false && rewardVideoPrice > 0)
        {
            string title = LocalizationText.GetLocalizeTextByKey("UI_VideoAdFailTitle");
            string content = LocalizationText.GetLocalizeTextByKey("UI_VideoAdFailDesc");
            // The failure dialog adds the ad's message after a blank line.
            DialogController.CreateDialog(title, string.Format(content, Assets.Scripts.Util.FMUtil.FormatComma(rewardVideoPrice)) + "\n\n" + this.rewardAdsMsg, DialogController.DialogType.CONFIRM);
        }
    }

    public void RewardAdsEndCloudSave(string endCloudSaveResultDesc)
    {
        this.loadingUI.SetActive(false);

        // Builds the same dialogs as AddRewardAds with the cloud-save result added. Unlike
        // AddRewardAds, it shows the failure dialog even when the price is 0.
        if (this.isRewardAdsSuccess == true)
        {
            DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_AdRewardSuccessTitle"), string.Format(LocalizationText.GetLocalizeTextByKey("UI_AdRewardSuccessCashDesc"), Assets.Scripts.Util.FMUtil.FormatComma(rewardVideoPrice)) + " \n" + endCloudSaveResultDesc, DialogController.DialogType.CONFIRM);
        }
        else
        {
            DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_VideoAdFailTitle"), string.Format(LocalizationText.GetLocalizeTextByKey("UI_VideoAdFailDesc"), Assets.Scripts.Util.FMUtil.FormatComma(rewardVideoPrice)) + " \n" + endCloudSaveResultDesc + "\n\n" + this.rewardAdsMsg, DialogController.DialogType.CONFIRM);
        }
    }

    public void RewardAdsEndBGMCheck()
    {
    }

    public void SetLoading()
    {
        // activeInHierarchy is false while a parent is inactive, and in that case this switches
        // loadingUI on.
        if (loadingUI.gameObject.activeInHierarchy)
        {
            loadingUI.SetActive(false);
        }
        else
        {
            loadingUI.SetActive(true);
        }
    }


    #endregion

    private void OnConfirmApplicationQuit()
    {
        // Prefs are saved first because Kill below ends the process before Unity's normal
        // shutdown.
        PlayerPrefs.Save();
        ProcessThreadCollection currentThreads = Process.GetCurrentProcess().Threads;

        foreach (ProcessThread thread in currentThreads)
        {
            thread.Dispose();
        }

        Process.GetCurrentProcess().Kill();
        Application.Quit();
    }

    public void CloseInterstitial()
    {
        // Hides the loading overlay.
        this.loadingUI.SetActive(false);
    }

    public void CheckButtomMenuUnLock()
    {

    }


    // For DailyPanel
    public void TrunOnOrOffDialyPanel()
    {
        // Uses activeSelf, the panel's own flag, so the toggle works even while a parent is
        // hidden.
        dailyPanel.SetActive(dailyPanel.activeSelf? false : true);
    }
    public void CloseDialyPanel()
    {
        dailyPanel.SetActive(false);
    }


    public void SetLastWatchTime()
    {
        // Stores the next allowed time, not the last watch time. With CDSecends 86,400 this is the
        // same clock time one day later.
        nextWatchDateTime = DateTime.Now.AddSeconds(CDSecends);
        PlayerPrefs.SetString(CollingDownTag, nextWatchDateTime.ToString(CultureInfo.InvariantCulture));
    }

    public bool IsCoolingDownOver()
    {
        // The cooldown ends only once the local clock is strictly past the stored time; at the
        // exact moment it is still running.
        if (DateTime.Compare(DateTime.Now, nextWatchDateTime ) > 0)
        {
            return true;
        }

        return false;
    }

    public string GetCoolingDownTime()
    {
        TimeSpan timeSpan = nextWatchDateTime - DateTime.Now;
        // Days are dropped and only hours, minutes and seconds show, so 1 day 2h 3m 4s left reads
        // "02:03:04". Update calls this only while the cooldown is running, so the span is not
        // negative there.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
    }


}

/*
 * Runs the intro scene from launch to the lobby. Awake fits the UI root and screen resolution to
 * the aspect ratio, caps the frame rate and loads text. Start initializes prefs, login, localized
 * strings and country codes, then starts StartLoading. StartLoading shows the intro group, waits
 * for the Korean privacy agreement where needed, and calls OnCheckGDPR, which runs the GDPR
 * controller or goes straight to OnAgreeGDPR. OnAgreeGDPR starts GameLoadingStart, which
 * initializes sound, game data, user data, in-app products and the ad and network managers before
 * it activates MainLobby.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroManager : MonoBehaviour
{
    AsyncOperation async;
    public UIRoot uiRoot;
    public UILabel versionLabel;
    public UIAnchor topRightAnchor;

    public GameObject loadingUI;
    public GameObject companyLogo;
    public GameObject applyTextDialog;
    public GDPRController gdprController;

    public GameObject introGruop;

    private void Awake()
    {
        // Both start hidden; StartLoading shows introGruop after one second.
        loadingUI.SetActive(false);
        introGruop.SetActive(false);

        Input.multiTouchEnabled = true;

        // Only the iPhone X branch and screens taller than 16:9 (about 1.778) fit to width, and
        // all others fit to height; 1080x2340 gives 2.17 and fits width, while 1080x1920 is
        // exactly 1.778, not greater, and fits height.
        if (PlatformToolsManager.Instance.isiPhoneXDevice == true)
        {
            uiRoot.fitWidth = true;
            uiRoot.fitHeight = false;
            // On iPhone X the top-right anchor is also pushed down 100 pixels.
            topRightAnchor.pixelOffset = new Vector2(0.0f, -100f);
        }
        else if ((float)Screen.height / (float)Screen.width > 16f / 9f)
        {
            uiRoot.fitWidth = true;
            uiRoot.fitHeight = false;
        }
        else
        {
            uiRoot.fitWidth = false;
            uiRoot.fitHeight = true;
        }

        // Tall screens get a 9:16 resolution at the current height, with integer division done
        // before the multiply; other screens are scaled to 70%, so 1080x1920 becomes 756x1344.
        if ((float)Screen.height / (float)Screen.width > 16f / 9f)
        {
            Screen.SetResolution(Screen.height / 16 * 9, Screen.height, true);
        }
        else
        {
            Screen.SetResolution((int)(Screen.width * 0.7f), (int)(Screen.height * 0.7f), true);
        }

        // vSync is turned off so that targetFrameRate is honoured, because Unity ignores it while
        // vSyncCount is nonzero.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 45;

        LocalizationText.InitText();        
    }

    // Use this for initialization
    public void Start()
    {
        // Prefs come first because StartLoading and OnCheckGDPR read them; the loading coroutine
        // starts only after every database is initialized.
        Prefs.Initialize();

        LoginManager.Instance.Initialize();

        LocalStringDatabase.Initialize(Common.GetSystemLanguage());

        CountryCodeDatabase.Initialize();

        StartCoroutine(StartLoading());
    }

    #region KR_ApplyPrivate

    /// <summary>
    /// The two agreement checkboxes; each icon shows its toggle state.
    /// </summary>
    public GameObject topSelected;
    public GameObject bottomSelected;

    bool isTopEnable = false;
    bool isBottomEnable = false;

    /// <summary>
    /// Each call flips the top toggle. The pref is set true only once both toggles are on, and it
    /// is never cleared here, so unticking afterwards leaves the agreement stored.
    /// </summary>
    public void OnApplyPrivateTop()
    {
        isTopEnable = !isTopEnable;
        topSelected.SetActive(isTopEnable);

        if(isBottomEnable && isTopEnable)
        {
            Prefs.SetBoolean(PrefsKeys.ApplyPrivate, true);
        }
    }

    public void OnApplyPrivateBottom()
    {
        isBottomEnable = !isBottomEnable;
        bottomSelected.SetActive(isBottomEnable);

        if (isBottomEnable && isTopEnable)
        {
            Prefs.SetBoolean(PrefsKeys.ApplyPrivate, true);
        }
    }
    #endregion

    #region GDPR

    public void OnCheckGDPR()
    {
        // A missing key defaults to true, so a device with no stored country result goes through
        // the GDPR controller, which is given OnAgreeGDPR as its callback.
        if (Prefs.GetBoolean(PrefsKeys.is_GDPR_EU_Country, true))
        {
            StartCoroutine(gdprController.Initialize(OnAgreeGDPR, true));
        }
        else
        {
            // For a non-EU country the flag is cleared and loading continues at once.
            Common.isGDPRCountry = false;
            OnAgreeGDPR();
        }
    }

    public void OnAgreeGDPR()
    {        
        StartCoroutine(GameLoadingStart());
    }

    #endregion

    public IEnumerator StartLoading()
    {
        yield return new WaitForSeconds(1f);
        introGruop.SetActive(true);
        yield return new WaitForSeconds(1f);

        // Only Korean-language devices without a stored agreement wait; the loop polls once per
        // frame until OnApplyPrivateTop and OnApplyPrivateBottom have both been switched on.
        if ("kr" == Common.GetDeviceLangByAds() && !Prefs.GetBoolean(PrefsKeys.ApplyPrivate, false))
        {
            while (Prefs.GetBoolean(PrefsKeys.ApplyPrivate, false) == false)
            {
                yield return null;
            }
        }

        OnCheckGDPR();
        yield return null;
    }

    public void EndLoginCheck()
    {
    }

    IEnumerator CheckCrossPromotion() // 한국 선전임으로 크로스 프로모션 없음
    {
        yield return null;
    }

    #region LevelLoading

    /// <summary>
    /// Steps run in sequence. The waits on MoreGameManager and CheckCrossPromotion mean that the
    /// IAB, country-code, AI and network setup starts only after those coroutines finish.
    /// </summary>
    IEnumerator GameLoadingStart()
    {
        SoundManager.Instance.InitializeBGM();
        if (SoundManager.Instance.IsPlayBGM() == false)
        {
            SoundManager.Instance.PlayBGM(BGMSound.INTRO);
        }

        GameDataBase.GetInstance().Initialize();
        GameDataBase.GetInstance().LoadData();

        // A fresh UserInfo replaces any previous one before its saved data is loaded.
        Common.mainUserInfo = new UserInfo();
        Common.mainUserInfo.LoadData();

        // This must follow LoadData, because the product lists are built from the shop and package
        // tables it fills.
        InAppItemIDInitialize();

        AdMobMediationManager.Instance.Initialize();
        yield return StartCoroutine(MoreGameManager.Instance.Initialize());
        yield return StartCoroutine(CheckCrossPromotion());
        VelrovoIABManager.Instance.Initialize();
        Common.GetCountryCode();
        yield return new WaitForSeconds(0.5f);
        MultiAIManager.Instance.Initialize();
        NetworkManager.Instance.ResetBattleInfo();

        async = Application.LoadLevelAsync("MainLobby");
        // With activation held back, Unity stops the reported progress at 0.9 until activation is
        // allowed, so the loop below ends at 0.9 and the scene switches one second later.
        async.allowSceneActivation = false;

        while (async.progress < 0.9f)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1f);

        async.allowSceneActivation = true;
    }

    /// <summary>
    /// Clears both plugin product lists and rebuilds them, so repeated calls don't duplicate
    /// entries. Rows whose itemId is "none" are skipped. Shop rows are always consumable, and
    /// package rows are non-consumable when isNonConsume is set. Each product takes localPrice as
    /// its display name and Tier0 as its price tier, and only the iOS id is filled.
    /// </summary>
    void InAppItemIDInitialize()
    {
        IOSNativeSettings.Instance.InAppProducts.Clear();
        UltimateMobileSettings.Instance.InAppProducts.Clear();

        for (int i = 0; i < GameDataBase.GetInstance().shopDatase.Count; i++)
        {
            if (GameDataBase.GetInstance().shopDatase[i].itemId == "none")
            {
                continue;
            }

            IOSProductTemplate product = new IOSProductTemplate();
            product.IsOpen = true;
            product.Id = GameDataBase.GetInstance().shopDatase[i].itemId;
            product.PriceTier = ISN_InAppPriceTier.Tier0;
            product.DisplayName = GameDataBase.GetInstance().shopDatase[i].localPrice;
            product.ProductType = ISN_InAppType.Consumable;
            IOSNativeSettings.Instance.InAppProducts.Add(product);

            //Para Unified In-App
            UM_InAppProduct uProduct = new UM_InAppProduct();
            uProduct.IsOpen = true;
            uProduct.id = GameDataBase.GetInstance().shopDatase[i].itemId;
            uProduct.Type = UM_InAppType.Consumable;
            uProduct.PriceTier = ISN_InAppPriceTier.Tier0;
            uProduct.Texture = null;
            uProduct.DisplayName = GameDataBase.GetInstance().shopDatase[i].localPrice;
            uProduct.Description = string.Empty;
            uProduct.IOSId = GameDataBase.GetInstance().shopDatase[i].itemId;
            uProduct.AndroidId = string.Empty;
            uProduct.WP8Id = string.Empty;
            uProduct.AmazonId = string.Empty;
            UltimateMobileSettings.Instance.AddProduct(uProduct);
        }

        for (int i = 0; i < GameDataBase.GetInstance().packageDatase.Count; i++)
        {
            if ((GameDataBase.GetInstance().packageDatase[i].itemId) == "none")
            {
                continue;
            }

            IOSProductTemplate product = new IOSProductTemplate();
            product.IsOpen = true;
            product.Id = GameDataBase.GetInstance().packageDatase[i].itemId;
            product.PriceTier = ISN_InAppPriceTier.Tier0;
            product.DisplayName = GameDataBase.GetInstance().packageDatase[i].localPrice;
            if (GameDataBase.GetInstance().packageDatase[i].isNonConsume)
            {
                product.ProductType = ISN_InAppType.NonConsumable;
            }
            else
            {
                product.ProductType = ISN_InAppType.Consumable;
            }

            IOSNativeSettings.Instance.InAppProducts.Add(product);

            //Para Unified In-App
            UM_InAppProduct uProduct = new UM_InAppProduct();
            uProduct.IsOpen = true;
            uProduct.id = GameDataBase.GetInstance().packageDatase[i].itemId;
            if (GameDataBase.GetInstance().packageDatase[i].isNonConsume)
            {
                uProduct.Type = UM_InAppType.NonConsumable;
            }
            else
            {
                uProduct.Type = UM_InAppType.Consumable;
            }
            uProduct.PriceTier = ISN_InAppPriceTier.Tier0;
            uProduct.Texture = null;
            uProduct.DisplayName = GameDataBase.GetInstance().packageDatase[i].localPrice;
            uProduct.Description = string.Empty;
            uProduct.IOSId = GameDataBase.GetInstance().packageDatase[i].itemId;
            uProduct.AndroidId = string.Empty;
            uProduct.WP8Id = string.Empty;
            uProduct.AmazonId = string.Empty;
            UltimateMobileSettings.Instance.AddProduct(uProduct);
        }
    }
    #endregion

    #region #Quit

    private void Update()
    {
        // The back key is handled only while applyTextDialog is active. An open dialog receives
        // the back key; otherwise a quit confirmation is shown with OnConfirmApplicationQuit as
        // its confirm action.
        if (Input.GetKeyDown(KeyCode.Escape) == true && applyTextDialog.activeInHierarchy)
        {
            DialogController dialog = FindObjectOfType<DialogController>();
            if (dialog != null)
            {
                dialog.AndroidBackKey();
            }
            else
            {
                SoundManager.Instance.PlaySFX("sys_back_button", 0f, false, 0f);
                DialogController.CreateDialog(LocalStringDatabase.GetString("SYSTEM_MSG_ApplicationQuitTitle"), LocalStringDatabase.GetString("SYSTEM_MSG_ApplicationQuitMsg"), DialogController.DialogType.CONFIRM_CANCEL, OnConfirmApplicationQuit, null, false, string.Empty, true);
            }
        }
    }

    void OnConfirmApplicationQuit()
    {
        // stop all threads before quit
        foreach (System.Diagnostics.ProcessThread t in System.Diagnostics.Process.GetCurrentProcess().Threads)
        {
            t.Dispose();
        }

        // kill process
        System.Diagnostics.Process.GetCurrentProcess().Kill();

        // if fails back up, try this one
        Application.Quit();
    }

    #endregion
}

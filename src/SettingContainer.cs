/*
 * Drives the settings panel: cloud save and load, Google sign-in and sign-out, language choice,
 * support links, the support-reward request and a hidden group of debug cheats. Most actions go
 * through confirmation dialogs from DialogController, and slow work is handed to managers along
 * with this GameObject and a method name to call back. SetLoading toggles the shared loading
 * object, so each long operation must call it an even number of times in total. OnEnable refreshes
 * every label when the panel opens, and Initialize is the entry point other code uses to open it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using Assets.Scripts.Util;
using uAdPopup;

/// <summary>
/// Unity component for the settings panel; the public fields are wired in the inspector.
/// </summary>
public class SettingContainer : MonoBehaviour
{
    public bool isViewFacebookButton = true;
    public UILabel languageTypeDescLabel;
    public UILabel lastSaveTimeLabel;
    public UILabel clientVersionLabel;
    public UILabel debugStageClearStepLabel;
    public UIButton languageTypeButton;
    public UIButton googleLoginButton;
    public UIButton supportButton;
    public UIButton aosSupportDummyButton;
    public UIButton userUUIDButton;
    public UIButton noAdRestoreButton;
    public GameObject loadingObject;

    public GameObject languageTypeSelect;
    public GameObject languageTypeSelectButtonPrefab;
    public GameObject debugButtonGroup;
    public GameObject gdprCheckButton;
    public UIScrollView languageTypeScrollView;
    public UIGrid languageTypeGrid;
    private List<GameObject> languageTypeContainers;
    public UIGrid bottomButtuns;
    public GDPRController gdprController;
    /// <summary>
    /// Identifier posted as "idx" in the support-reward request; filled from saved user data or the
    /// device UUID in OnEnable.
    /// </summary>
    private string userSuppotUUID = string.Empty;
    /// <summary>
    /// Amount returned by the last support-reward request; reset to 0 before each request and also
    /// shown by EndCloudSave.
    /// </summary>
    private int supportRewardRequest;

    void Awake()
    {
        // Created here rather than at declaration so OnLanguageTypeSelect can use its Count to
        // decide whether the buttons are already built.
        languageTypeContainers = new List<GameObject>();

        // Debug cheats start hidden, so the debug label update in OnEnable runs only if something
        // re-enables this group.
        debugButtonGroup.SetActive(false);

        // The GDPR button shows for users in a GDPR country or who have already agreed, so consent
        // can be reviewed later.
        if (Common.isGDPRCountry || Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false))
        { gdprCheckButton.SetActive(true); }
        else
        { gdprCheckButton.SetActive(false); }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        // Starts the panel fully transparent and resets the forward tweener, so it plays from the
        // start on every open.
        GetComponent<UIPanel>().alpha = 0f;
        UIHelper.ResetForwardTweener(gameObject, true);

        clientVersionLabel.text = "VER." + PlatformToolsManager.Instance.clientVersion + " " +
                                  PlatformToolsManager.Instance.clientVersionCode;

        // Describes the current language using the key "UI_LanguageType_" plus the language enum
        // value, e.g. "UI_LanguageType_Korean".
        languageTypeDescLabel.text = StringDatabase.GetString("UI_LanguageType_" + Common.GetSystemLanguage());

        // Closes a language list left open from the last visit, so the panel always reopens on its
        // main view.
        if (languageTypeSelect.activeInHierarchy)
        { languageTypeSelect.SetActive(false); }

        // CS제품설정
        userSuppotUUID = Common.mainUserInfo.userSuppotUUID;

        if (userSuppotUUID == string.Empty || userSuppotUUID == string.Empty)
        {
            // With no stored support ID, the device UUID is used and saved, so later requests send
            // the same ID.
            Common.mainUserInfo.userSuppotUUID = PlatformToolsManager.Instance.GetDeviceUUID();
            Common.mainUserInfo.SaveData();
            userSuppotUUID = Common.mainUserInfo.userSuppotUUID;
        }

        googleLoginButton.gameObject.SetActive(true);
        aosSupportDummyButton.gameObject.SetActive(false);
        noAdRestoreButton.gameObject.SetActive(false);
        
        // Both refreshes run on every open, since login state and the last save time may have
        // changed while the panel was closed.
        GoogleLoginButtonUpdate();
        SaveDateReset();

        if (debugButtonGroup.activeInHierarchy)
        { debugStageClearStepLabel.text = "STAGE " + (Common.mainUserInfo.currentStageIndex + 1) + "\nClear"; }
    }

    /// <summary>
    /// Opens the panel; a non-null loadingObject replaces the stored one, otherwise the previous
    /// loading object stays.
    /// </summary>
    public void Initialize(GameObject loadingObject = null)
    {
        if (loadingObject != null)
        { this.loadingObject = loadingObject; }

        if (!gameObject.activeInHierarchy)
        { gameObject.SetActive(true); }
    }

    public void OnClickCloseSetting()
    {
        // Drops the loading object reference, so the next opener must pass its own through
        // Initialize.
        loadingObject = null;
        gameObject.SetActive(false);
    }

    public void OnGameCloudSave()
    {
        // With no network, only a notice is shown and nothing is started.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            DialogController.CreateDialog(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("SYSTEM_MSG_UnableConnectNetwork"), DialogController.DialogType.CONFIRM, null, null);
            return;
        }

        // StartGameCloudSave runs only if the player confirms.
        DialogController.CreateDialog(StringDatabase.GetString("UI_CloudGameSaveTitle"), StringDatabase.GetString("UI_CloudGameSaveDesc"), DialogController.DialogType.CONFIRM_CANCEL, StartGameCloudSave, null);
    }

    public void StartGameCloudSave()
    {
        // This first toggle shows the loading object; the GameObject and the name "SetLoading"
        // passed to the manager are the route back that hides it.
        SetLoading();
        GameCloudSaveManager.Instance.SaveToCloud(gameObject, "SetLoading", false);
    }

    public void OnGameCloudLoad()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            DialogController.CreateDialog(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("SYSTEM_MSG_UnableConnectNetwork"), DialogController.DialogType.CONFIRM, null, null);
            return;
        }

        DialogController.CreateDialog(StringDatabase.GetString("UI_CloudGameLoadTitle"), StringDatabase.GetString("UI_CloudGameLoadDesc"), DialogController.DialogType.CONFIRM_CANCEL, StartGameCloudLoad, null);
    }

    public void StartGameCloudLoad()
    {
        SetLoading();
        GameCloudSaveManager.Instance.LoadFromCloud(gameObject, "SetLoading");
    }

    /// <summary>
    /// Toggles rather than sets, so show and hide rely on paired calls: one before a request, one
    /// when it ends. Also refreshes the last-save label, so a finished save or load shows its new
    /// time.
    /// </summary>
    public void SetLoading()
    {
        if (loadingObject != null)
        {
            if (loadingObject.gameObject.activeInHierarchy)
            { loadingObject.SetActive(false); }
            else
            { loadingObject.SetActive(true); }
        }

        SaveDateReset();
    }

    public void OnLanguageTypeSelect()
    {
        languageTypeSelect.SetActive(true);

        // Buttons are built once from the LanguageType names, skipping the Size entry; later opens
        // only rebind the existing buttons.
        if (languageTypeContainers.Count <= 0)
        {
            string[] languageTypeNames = Enum.GetNames(typeof (LanguageType));

            for (int i = 0; i < languageTypeNames.Length; i++)
            {
                LanguageType type = EnumUtil<LanguageType>.Parse(languageTypeNames[i]);

                if (type != LanguageType.Size)
                {
                    // Each button is told to call OnChangelanguage on this object by name, with
                    // its own language name as the argument.
                    GameObject languageButton = NGUITools.AddChild(languageTypeGrid.gameObject, languageTypeSelectButtonPrefab);

                    languageButton.GetComponent<LanguageTypeSelectButton>().SetData(languageTypeNames[i], this.gameObject,
                        "OnChangelanguage");

                    languageTypeContainers.Add(languageButton);
                }
            }
        }
        else
        {
            for (int i = 0; i < languageTypeContainers.Count; i++)
            {
                if (EnumUtil<LanguageType>.Parse(languageTypeContainers[i].GetComponent<LanguageTypeSelectButton>().languageType) != LanguageType.Size)
                { languageTypeContainers[i].GetComponent<LanguageTypeSelectButton>().SetData(languageTypeContainers[i].GetComponent<LanguageTypeSelectButton>().languageType, this.gameObject, "OnChangelanguage"); }
            }
        }

        // Grid and scroll view are laid out again after building, so the list starts at the top
        // with the buttons in order.
        languageTypeGrid.Reposition();
        languageTypeScrollView.ResetPosition();
    }

    public void OnCloseLanguageTypeSelect()
    {
        languageTypeSelect.SetActive(false);
    }

	public void OnChangelanguage(string languageType)
	{
        // The choice is stored before the restart, so the restarted game reads the new language.
        Prefs.SetString(PrefsKeys.Language, languageType);
		GameManager.Instance.GameRestart();
	}

    void SaveDateReset()
    {
        // DateTime.MinValue means no save time is recorded, so the label is hidden.
        if (Common.mainUserInfo.GetSaveDateTime() == DateTime.MinValue)
        { lastSaveTimeLabel.gameObject.SetActive(false); }
        else
        {
            lastSaveTimeLabel.gameObject.SetActive(true);
            // Save time is converted to local time and formatted as e.g. "2024-01-31 18:05:09".
            lastSaveTimeLabel.text = string.Format(StringDatabase.GetString("UI_LastSaveDate"), Common.mainUserInfo.GetSaveDateTime().ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }

    public void OnMoveVelrovo()//(스토어)
    {
        Application.OpenURL("market://search?q=pub:ExamplePublisher");
    }

    public void OnMoveVelrovoFanButton()//(페이스북)
    {
        Application.OpenURL("https://www.facebook.com/examplepublisher/");
    }

    public void OnMoveVelrovoYoutube()//(유투브)
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }

    public void OnMoreGame()
    {
        MainLobbyManager._instance.OnClickMoreGame();
    }

    public void OnSupportPopUp()
    {
        // CONFIRM_CANCEL dialog whose confirm button triggers the reward request.
        DialogController.CreateDialog(
            StringDatabase.GetString("UI_VelrovoReward"), 
            StringDatabase.GetString("UI_VelrovoRewardDesc"), 
            DialogController.DialogType.CONFIRM_CANCEL,
            OnSendVelrovoRewardCheck, null, false, 
            StringDatabase.GetString("UI_VelrovoRewardCheck"), 
            false);
    }

    public void OnSendVelrovoRewardCheck()
    {
        // Cleared first so a failed request does not leave an old amount behind.
        supportRewardRequest = 0;
        // Shows the loading object; WaitForRequest hides it again.
        SetLoading();

        // CS제품설정
        string url = GameDataBase.GetInstance().velrovoGameID_URL;
        // Posts the support ID as "idx" and the game ID as "gameid" to the configured URL.
        WWWForm form = new WWWForm();
        form.AddField("idx", userSuppotUUID);
        form.AddField("gameid", GameDataBase.GetInstance().velrovoGameID);

        // Post the URL to the site and create a download object to get the result.
        WWW www = new WWW(url, form);

        StartCoroutine(WaitForRequest(www));
    }

	/// <summary>
	/// Every branch calls SetLoading once, matching the call in OnSendVelrovoRewardCheck, and
	/// disposes the request.
	/// </summary>
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
        
        if (www.error == null)
        {
            // The response body is read as a whole number of cash to grant.
            supportRewardRequest = int.Parse(www.text);

            // Zero or less means nothing to grant, and a failure dialog is shown.
            if (supportRewardRequest <= 0)
            {
                SetLoading();

                DialogController.CreateDialog(StringDatabase.GetString("UI_VelrovoRewardFailTitle"), StringDatabase.GetString("UI_VelrovoRewardFailDesc"), DialogController.DialogType.CONFIRM, null, null);
            }
            else
            {
                // The returned amount goes to the user's cash, and the lobby's gold and cash
                // display is refreshed when the lobby exists.
                Common.mainUserInfo.SetUserCash(supportRewardRequest, "VelrovoReward");

                if(null != MainLobbyManager._instance)
                {
                    MainLobbyManager._instance.UpdateGoldCashMenu();
                }

                // Loading is hidden before the dialog, so the dialog is not shown beneath the
                // spinner.
                SetLoading();

                DialogController.CreateDialog(StringDatabase.GetString("UI_VelrovoRewardSuccessTitle"), string.Format(StringDatabase.GetString("UI_VelrovoRewardSuccessDesc"), supportRewardRequest), DialogController.DialogType.CONFIRM, null, null);
            }

            www.Dispose();
        }
        else
        {
            SetLoading();

            DialogController.CreateDialog(StringDatabase.GetString("UI_VelrovoRewardFailTitle"), StringDatabase.GetString("UI_VelrovoRewardFailDesc"), DialogController.DialogType.CONFIRM, null, null);

            www.Dispose();
        }
	}

    /// <summary>
    /// Toggles loading off and shows the support-reward success text with the last reward amount,
    /// followed by the result text passed in.
    /// </summary>
    public void EndCloudSave(string endCloudSaveResultDesc)
    {
        SetLoading();

        DialogController.CreateDialog(StringDatabase.GetString("UI_VelrovoRewardSuccessTitle"), string.Format(StringDatabase.GetString("UI_VelrovoRewardSuccessDesc"), supportRewardRequest) + " \n" + endCloudSaveResultDesc, DialogController.DialogType.CONFIRM, null, null);
    }

    /// <summary>
    /// Label says logout while connected and login otherwise; the text sits on the button's child
    /// named "Label".
    /// </summary>
    public void GoogleLoginButtonUpdate()
    {
        string desc = string.Empty;

        if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
        {
            desc = StringDatabase.GetString("UI_GoogleLogout");
        }
        else
        {
            desc = StringDatabase.GetString("UI_GoogleLogin");
        }

        googleLoginButton.transform.Find("Label").GetComponent<UILabel>().text = desc;
    }

    public void OnGoogleLoginOut()
    {
        // Not connected: checks the network, then starts login with StartGoogleLoginCloudSave as
        // the callback. Connected: asks for confirmation before logging out.
        if (UM_GameServiceManager.Instance.ConnectionSate != UM_ConnectionState.CONNECTED)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), LocalizationText.GetLocalizeTextByKey("SYSTEM_MSG_UnableConnectNetwork"), DialogController.DialogType.CONFIRM, null, null);
                return;
            }

            LoginManager.Instance.LoginCheck(loadingObject, gameObject, "StartGoogleLoginCloudSave", false);
        }
        else
        {
            if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
            {
                DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), LocalizationText.GetLocalizeTextByKey("UI_GoogleLogoutDesc"), DialogController.DialogType.CONFIRM_CANCEL, GoogleLogout, null);
            }
        }
    }

    /// <summary>
    /// Login callback: the label is refreshed only if the connection actually came up.
    /// </summary>
    public void StartGoogleLoginCloudSave()
    {
        if (UM_GameServiceManager.Instance.ConnectionSate != UM_ConnectionState.CONNECTED)
        { return; }

        GoogleLoginButtonUpdate();
    }

    /// <summary>
    /// Passes the loading object and GoogleLogoutComplete as the callback, so the label flips back
    /// once logout ends.
    /// </summary>
    public void GoogleLogout()
    {
        LoginManager.Instance.LogOut(loadingObject, gameObject, "GoogleLogoutComplete");
    }

    public void GoogleLogoutComplete()
    {
        GoogleLoginButtonUpdate();
    }

    public void OnZenDeskURLOpen()
    {
        // Korean system language opens the Korean help center; every other language gets the
        // English one.
        if (Common.GetSystemLanguage() == LanguageType.Korean)
        {
            Application.OpenURL("http://support.gamestudio.example/hc/ko");
        }
        else
        {
            Application.OpenURL("http://support.gamestudio.example/hc/en-us");
        }
    }

    public void OnClickGDPRButton()
    {
        gdprController.OnStartGDPRCheck(false);
    }
    

    public void OnNoAdRestoreButton()
    {
        VelrovoIABManager.Instance.CheckRecoveryPurchase();
    }

    /// <summary>
    /// Debug cheat: passes 9999999 with a tag, then refreshes the lobby's currency display if the
    /// lobby exists.
    /// </summary>
    public void OnAddCash()
    {
        Common.mainUserInfo.SetUserCash(9999999, "DebugAddDia");

        if (null != MainLobbyManager._instance)
        {
            MainLobbyManager._instance.UpdateGoldCashMenu();
        }
    }

    public void OnAddGold()
    {
        Common.mainUserInfo.SetUserGold(9999999, "DebugAddGold");

        if (null != MainLobbyManager._instance)
        {
            MainLobbyManager._instance.UpdateGoldCashMenu();
        }
    }

    /// <summary>
    /// Debug cheat: sets the stage index to the stage count, e.g. 30 stages gives index 30 and
    /// "STAGE 31", and gives every star slot 3 stars.
    /// </summary>
    public void OnAllClearStage()
    {
        Common.mainUserInfo.currentStageIndex = GameDataBase.GetInstance().stageDatase.Count;

        for (int i = 0; i < Common.mainUserInfo.stageStars.Length; i++)
        { Common.mainUserInfo.stageStars[i] = 3; }

        // Saved before the lobby refresh, so the menus rebuild from the new progress.
        Common.mainUserInfo.SaveData();

        MainLobbyManager._instance.CheckButtomMenuUnLock();
        // mainMenuGroups[(int)MainMenu.STAGE] must carry the CareerMenuController.
        MainLobbyManager._instance.mainMenuGroups[(int)MainMenu.STAGE].GetComponent<CareerMenuController>().ResetStageGroups();

        debugStageClearStepLabel.text = "STAGE " + (Common.mainUserInfo.currentStageIndex + 1) + "\nClear";
    }

    public void OnClearStage()
    {
        // Stops once the index has reached the stage count: with 10 stages, index 9 clears to 10,
        // and index 10 stops here.
        if (GameDataBase.GetInstance().stageDatase.Count < Common.mainUserInfo.currentStageIndex + 1)
        {
            Debug.Log(1111111111111 + "GameDataBase.GetInstance().stageDatase.Count" + GameDataBase.GetInstance().stageDatase.Count);
            return;
        }
        else
        {
        Debug.Log(222222222222222 + "GameDataBase.GetInstance().stageDatase.Count" + GameDataBase.GetInstance().stageDatase.Count);
        }

        // Gives the current stage 3 stars and then moves on by one.
        Common.mainUserInfo.stageStars[Common.mainUserInfo.currentStageIndex] = 3;
        Common.mainUserInfo.currentStageIndex++;

        Common.mainUserInfo.SaveData();

        MainLobbyManager._instance.CheckButtomMenuUnLock();
        MainLobbyManager._instance.mainMenuGroups[(int)MainMenu.STAGE].GetComponent<CareerMenuController>().ResetStageGroups();

        debugStageClearStepLabel.text = "STAGE " + (Common.mainUserInfo.currentStageIndex + 1) + "\nClear";
    }

    /// <summary>
    /// Debug cheat: returns to the first stage with zero stars everywhere, then saves and refreshes
    /// the lobby menus.
    /// </summary>
    public void OnInitStage()
    {
        Common.mainUserInfo.currentStageIndex = 0;

        for (int i = 0; i < Common.mainUserInfo.stageStars.Length; i++)
        { Common.mainUserInfo.stageStars[i] = 0; }

        Common.mainUserInfo.SaveData();

        MainLobbyManager._instance.CheckButtomMenuUnLock();
        MainLobbyManager._instance.mainMenuGroups[(int)MainMenu.STAGE].GetComponent<CareerMenuController>().ResetStageGroups();

        debugStageClearStepLabel.text = "STAGE " + (Common.mainUserInfo.currentStageIndex + 1) + "\nClear";
    }

    public void ResetAchievement()
    {
        // Resetting needs a live game-service connection; otherwise nothing happens.
        if (UM_GameServiceManager.Instance.ConnectionSate != UM_ConnectionState.CONNECTED) 
        { return; }
        
        UM_GameServiceManager.Instance.ResetAchievements();
    }
}

// The MainLobby scene as its asset holds it: the lobby manager, the menu bar and its four groups, the settings,
// the daily panel, the free-gold and mini-game buttons, the popups and "UI Root (3D)" for dialogs.
using UnityEngine;
using static SceneKit;

public static partial class LobbyScene
{
    /// <summary>
    /// Builds the whole lobby in one pass. The MainLobbyManager is created first so that every
    /// later Button call can name it as the receiver. Most parts are stored straight into its
    /// fields so it can reach them while the game runs.
    /// </summary>
    public static void Build()
    {
        MainLobbyManager lobby = Add<MainLobbyManager>("MainLobbyManager");
        lobby._timeType = MainLobbyManager.TimeType.Type_Hour;
        GameObject root = Obj("UI Root (3D)");
        // UIRoot goes on the object that the intro, lobby, banner and popups below are all created
        // under, and the manager keeps it as uiRoot.
        lobby.uiRoot = root.AddComponent<UIRoot>();

        lobby.introUIGroup = Obj("IntroGroup", root);
        Label("IntroGroup/Logo", root, "SOCCER");
        Obj("IntroGroup/Logo/SubTitle_AOS", root, false);
        Obj("IntroGroup/Logo/SubTitle_IOS", root, false);
        lobby.fadeIN = Obj("FadeIn", root, false);
        lobby.fadeOUT = Obj("FadeOut", root, false);

        // The chained assignment keeps the Lobby object both in lobbyUIGroup and in the local ui,
        // which the anchors, left buttons and menu bar are built under.
        GameObject ui = lobby.lobbyUIGroup = Obj("Lobby", root);
        lobby.topLeftAnchor = Add<UIAnchor>("TopLeftAnchor", ui);
        lobby.goldLabel = Label("TopLeftAnchor/Gold", ui);
        lobby.cashLabel = Label("TopLeftAnchor/Cash", ui);
        // Handlers are passed as method-name strings, so renaming a method on MainLobbyManager
        // means changing the matching string here too.
        Button("TopLeftAnchor/Charge", ui, lobby, "OnClickedChargeShop");
        lobby.topRightAnchor = Add<UIAnchor>("TopRightAnchor", ui);
        Button("TopRightAnchor/Setting", ui, lobby, "OnClickSetting");
        Button("TopRightAnchor/Popup", ui, lobby, "OnClickedPopup");
        lobby.admobButtomAnchor = Add<UIAnchor>("BottomAnchor/Admob", ui);

        // Left side: daily reward, social, free gold (its cooldown label) and the mini game with the video timer.
        Button("LeftAnchor/Daily", ui, lobby, "TrunOnOrOffDialyPanel");
        Button("LeftAnchor/Leaderboard", ui, lobby, "OnShowLeaderboard");
        Button("LeftAnchor/Achievement", ui, lobby, "OnShowAchievement");
        // One FreeGold object fills two fields, freeCoinButton and showadimage. Its Back child
        // gets a UISprite, and its Label becomes FreeShow.
        lobby.freeCoinButton = lobby.showadimage = Button("LeftAnchor/FreeGold", ui, lobby, "ShowRewardedVideoAd");
        lobby.showadimageback = Obj("LeftAnchor/FreeGold/Back", ui);
        lobby.showadimageback.AddComponent<UISprite>();
        lobby.FreeShow = Label("LeftAnchor/FreeGold/Label", ui);
        lobby.miniGameButton = Button("LeftAnchor/MiniGame", ui, lobby, "OnStartMinigame");
        Label("LeftAnchor/MiniGame/Label", ui, "MINI GAME");
        // The reward video timer label sits directly under LeftAnchor, beside the MiniGame button
        // rather than inside it.
        lobby.rewardVideoRemainTimeLabel = Label("LeftAnchor/RewardVideoTime", ui);

        GameObject menu = Obj("BottomAnchor/Menu", ui);
        // The names serve as both object names and label texts, so HOME gets a child HOME/Label
        // that shows HOME. All four buttons send to the same OnClickedMainButton.
        foreach (string name in new[] { "HOME", "STAGE", "MULTI", "SHOP" })
        {
            Button(name, menu, lobby, "OnClickedMainButton");
            Label(name + "/Label", menu, name);
        }
        // Only MULTI and SHOP get Lock children, kept as multiUnlock and shopUnlock. HOME and
        // STAGE have none.
        lobby.multiUnlock = Obj("MULTI/Lock", menu);
        lobby.shopUnlock = Obj("SHOP/Lock", menu);

        GameObject center = Obj("CenterAnchor", ui);
        GameObject home = Obj("Home", center), stage = Obj("Stage", center), multi = Obj("Multi", center), shop = Obj("Shop", center);
        // The order home, stage, multi, shop follows MainMenu (HOME 0, STAGE 1, MULTI 2, SHOP 3)
        // and the button loop above. So mainMenuGroups[(int)MainMenu.SHOP] is the shop group, and
        // reordering one list without the others mismatches them.
        lobby.mainMenuGroups = new[] { home, stage, multi, shop };
        // Only BuildHome takes the lobby, because it fills lobby.homePlayerInfoController.
        BuildHome(lobby, home);
        BuildStage(stage);
        BuildMulti(multi);
        BuildShop(shop);

        lobby.crossPromotionBannerPanel = Add<UIPanel>("CrossPromotionBanner", root);
        lobby.crossPromotionBannerTexture = Add<UITexture>("CrossPromotionBanner/Banner", root);
        // The Banner path is used twice: it gets the UITexture kept by the manager and a click
        // handler on the same object.
        Button("CrossPromotionBanner/Banner", root, lobby, "OnClickCrossPromotionBanner");
        Button("CrossPromotionBanner/Close", root, lobby, "OnClickCrossPromotionBannerClose");

        // BuildDaily returns the object it was given, so dailyPanel is the DailyPanel object
        // itself. BuildSetting, by contrast, returns the SettingContainer component.
        lobby.dailyPanel = BuildDaily(lobby, Obj("DailyPanel", root, false));
        lobby.settingContainer = BuildSetting(Obj("Setting", root, false));
        // The GDPR controller is set only after BuildSetting returns, so nothing inside
        // BuildSetting can use gdprController.
        lobby.settingContainer.gdprController = IntroScene.Gdpr(root);
        lobby.chargeShopPopup = Obj("ChargeShopPopup", root, false);
        // The result of BuildChargeShop is not kept. The field already holds the popup object
        // before it is filled.
        BuildChargeShop(lobby.chargeShopPopup);
        lobby.packageShopContainer = BuildPackageShop(Obj("PackageShopPopup", root, false));
        lobby.loadingUI = Obj("Loading", root);
        Label("Loading/Label", root, "Loading...");
    }

    static void BuildHome(MainLobbyManager lobby, GameObject home)
    {
        // The HomeMenuController drives the help dialog, while the player-info controller is a
        // separate child that the lobby also keeps.
        HomeMenuController menu = home.AddComponent<HomeMenuController>();
        menu.abilityGraph = AbilityGraph(Obj("AbilityGraph", home));
        HomePlayerInfoController info = lobby.homePlayerInfoController = Add<HomePlayerInfoController>("PlayerInfo", home);
        info.nameLabel = Label("PlayerInfo/Name", home);
        info.winLabel = Label("PlayerInfo/Win", home);
        info.loseLabel = Label("PlayerInfo/Lose", home);
        info.currentStageLabel = Label("PlayerInfo/Stage", home);
        info.flagTexture = Add<UITexture>("PlayerInfo/Flag", home);
        info.playerPartController = PlayerModel(Obj("PlayerModel", home));
        // The Play button reports to the player-info controller, not to the menu or the lobby.
        Button("PlayerInfo/Play", home, info, "OnPlayButton");
        Label("PlayerInfo/Play/Label", home, "PLAY");

        Button("HelpButton", home, menu, "ClickedOpenHelpDialog");
        menu.helpDialog = Obj("HelpDialog", home);
        // Pages are held in order: Page1 first, then Page2, each with one line of instructions.
        // Only Next is kept in a field; Close is not.
        menu.helpTutoGroups = new[] { Obj("HelpDialog/Page1", home), Obj("HelpDialog/Page2", home) };
        Label("HelpDialog/Page1/Label", home, "Swipe from the ball toward a target to kick.");
        Label("HelpDialog/Page2/Label", home, "Bend the swipe to curve the ball.");
        menu.nextButton = Button("HelpDialog/Next", home, menu, "ClickedNextHelpButton");
        Button("HelpDialog/Close", home, menu, "ClickedCloseHelpDialog");
    }

    /// <summary>The ability bars (power, spin, accuracy) with their preview bars and percent labels.</summary>
    static AbilityInfoController AbilityGraph(GameObject go)
    {
        // Each of the three bars gets the same trio of Line, BackLine and Label under its own
        // Power, Spin or Accuracy object.
        AbilityInfoController graph = go.AddComponent<AbilityInfoController>();
        graph.powerLine = Add<UISprite>("Power/Line", go);
        graph.backPowerLine = Add<UISprite>("Power/BackLine", go);
        graph.powerLabel = Label("Power/Label", go);
        graph.spinLine = Add<UISprite>("Spin/Line", go);
        graph.backSpinLine = Add<UISprite>("Spin/BackLine", go);
        graph.spinLabel = Label("Spin/Label", go);
        graph.accuracyLine = Add<UISprite>("Accuracy/Line", go);
        graph.backAccuracyLine = Add<UISprite>("Accuracy/BackLine", go);
        graph.accuracyLabel = Label("Accuracy/Label", go);
        return graph;
    }

    /// <summary>The dressed player with its own ball.</summary>
    static PlayerPartsController PlayerModel(GameObject go)
    {
        // The Ball child is added after PartsModel returns, and its MeshRenderer goes onto that
        // child.
        PlayerPartsController parts = PartsModel(go, "Body");
        parts.ballObject = Obj("Ball", go);
        parts.ballObject.AddComponent<MeshRenderer>();
        return parts;
    }

    static void BuildStage(GameObject group)
    {
        CareerMenuController career = group.AddComponent<CareerMenuController>();
        career.scrollView = Add<UIScrollView>("ScrollView", group);
        career.firstFlowGuide = Obj("FirstFlowGuide", group);
        // There are two FirstFlowGuide objects: this one on the stage group with "Tap stage 1",
        // and one inside the popup with "Tap PLAY". Each sits in its own controller's field.
        Label("FirstFlowGuide/Label", group, "Tap stage 1");

        GameObject go = Obj("SelectedStage", group, false);
        // The SelectedStageController is both a field of career and the receiver of the popup's
        // Play and Close buttons.
        SelectedStageController popup = career.selectedStagePopup = go.AddComponent<SelectedStageController>();
        popup.groupName = Label("GroupName", go);
        popup.stageIndexLabel = Label("StageIndex", go);
        popup.clearStars = new[] { Obj("Stars/0", go), Obj("Stars/1", go), Obj("Stars/2", go) };
        popup.stageInfoGrid = Add<UIGrid>("InfoGrid", go);
        popup.clearScore = Obj("InfoGrid/ClearScore", go);
        popup.limitBall = Obj("InfoGrid/LimitBall", go);
        popup.limitTime = Obj("InfoGrid/LimitTime", go);
        // Each of the three info rows gets a child named Label. The loop reads the fields just
        // assigned, so it must stay after those three lines.
        foreach (GameObject info in new[] { popup.clearScore, popup.limitBall, popup.limitTime })
            Label("Label", info);
        // Reward labels are numbered from 1 while the fields count from 0. Reward/Star1 goes to
        // star0_label and Star3 to star2_label, matching clearStars 0 to 2.
        popup.star0_label = Label("Reward/Star1", go);
        popup.star1_label = Label("Reward/Star2", go);
        popup.star2_label = Label("Reward/Star3", go);
        popup.firstFlowGuide = Obj("FirstFlowGuide", go);
        Label("FirstFlowGuide/Label", go, "Tap PLAY");
        Button("Play", go, popup, "OnPlayButton");
        Label("Play/Label", go, "PLAY");
        Button("Close", go, popup, "OnCloseButton");
    }

    static GameObject BuildDaily(MainLobbyManager lobby, GameObject go)
    {
        DailyMissionController daily = go.AddComponent<DailyMissionController>();
        daily.remainTimmer = Label("RemainTime", go);
        // The array length comes from totalDailyCount, and the loop fills every slot.
        daily.dailyButtonContainers = new GameObject[DailyMissionController.totalDailyCount];
        for (int i = 0; i < daily.dailyButtonContainers.Length; i++)
        {
            // Day objects are numbered from 1. For i = 0 the slot gets Days/Day1 with the text DAY
            // 1, so with a count of 7 the last would be Day7 in slot 6.
            GameObject day = daily.dailyButtonContainers[i] = Obj("Days/Day" + (i + 1), go);
            Label("DayLabel", day, "DAY " + (i + 1));
            Label("GoldLabel", day);
            Add<UISprite>("GoldLabel/CoinSprite", day);
            // Every day's GET button sends to the same OnRecvItem on the daily controller; nothing
            // here passes the day index along.
            Button("GetButton", day, daily, "OnRecvItem");
            Label("GetButton/Label", day, "GET");
            Label("Cleard", day, "CLEAR");
        }
        // Close reports to the lobby's CloseDialyPanel, not to the daily controller.
        Button("Close", go, lobby, "CloseDialyPanel");
        return go;
    }

    static SettingContainer BuildSetting(GameObject go)
    {
        go.AddComponent<UIPanel>();
        SettingContainer setting = go.AddComponent<SettingContainer>();
        setting.clientVersionLabel = Label("Version", go);
        setting.lastSaveTimeLabel = Label("LastSaveTime", go);
        // The result of Button is turned into its UIButton for fields typed UIButton. The GDPR
        // button at the end takes the result as it is.
        setting.languageTypeButton = Button("Language", go, setting, "OnLanguageTypeSelect").GetComponent<UIButton>();
        setting.languageTypeDescLabel = Label("Language/Label", go);
        // Each key names its own toggle: key.ToString() and string concatenation give names such
        // as SettingBGM and SettingBGM/Background. settingOnOffType records which PrefsKeys entry
        // the toggle is for, so renaming an enum member also renames these objects.
        foreach (PrefsKeys key in new[] { PrefsKeys.SettingBGM, PrefsKeys.SettingSFX, PrefsKeys.Vibrate })
        {
            SettingOnOffButton toggle = Add<SettingOnOffButton>(key.ToString(), go);
            toggle.settingOnOffType = key;
            // This uses the same path as the toggle just added, so the toggle is the receiver of
            // its own click.
            Button(key.ToString(), go, toggle, "OnSettingOnOffButton");
            Add<UISprite>(key + "/Background", go);
            Label(key + "/Label", go);
        }
        setting.googleLoginButton = Button("GoogleLogin", go, setting, "OnGoogleLoginOut").GetComponent<UIButton>();
        Label("GoogleLogin/Label", go);
        Button("CloudSave", go, setting, "OnGameCloudSave");
        Label("CloudSave/Label", go, "CLOUD SAVE");
        Button("CloudLoad", go, setting, "OnGameCloudLoad");
        Label("CloudLoad/Label", go, "CLOUD LOAD");
        setting.supportButton = Button("Support", go, setting, "OnSupportPopUp").GetComponent<UIButton>();
        Label("Support/Label", go, "SUPPORT REWARD");
        // SupportDummy and UserUUID get a UIButton but no handler in these lines.
        setting.aosSupportDummyButton = Add<UIButton>("SupportDummy", go);
        setting.userUUIDButton = Add<UIButton>("UserUUID", go);
        setting.noAdRestoreButton = Button("Restore", go, setting, "OnNoAdRestoreButton").GetComponent<UIButton>();
        setting.gdprCheckButton = Button("GDPR", go, setting, "OnClickGDPRButton");
        Label("GDPR/Label", go, "PRIVACY");

        // The Links grid, kept as bottomButtuns, holds the five link buttons that follow.
        setting.bottomButtuns = Add<UIGrid>("Links", go);
        Button("Links/Store", go, setting, "OnMoveVelrovo");
        Button("Links/Facebook", go, setting, "OnMoveVelrovoFanButton");
        Button("Links/Youtube", go, setting, "OnMoveVelrovoYoutube");
        Button("Links/Help", go, setting, "OnZenDeskURLOpen");
        Button("Links/MoreGames", go, setting, "OnMoreGame");

        // The debug group holds a stage-step label and six buttons, all of which report to the
        // setting container.
        setting.debugButtonGroup = Obj("Debug", go);
        setting.debugStageClearStepLabel = Label("Debug/StageClearStep", go);
        Button("Debug/AddGold", go, setting, "OnAddGold");
        Button("Debug/AddCash", go, setting, "OnAddCash");
        Button("Debug/ClearStage", go, setting, "OnClearStage");
        Button("Debug/AllClearStage", go, setting, "OnAllClearStage");
        Button("Debug/InitStage", go, setting, "OnInitStage");
        Button("Debug/ResetAchievement", go, setting, "ResetAchievement");

        setting.languageTypeSelect = Obj("LanguageSelect", go, false);
        setting.languageTypeScrollView = Add<UIScrollView>("LanguageSelect/ScrollView", go);
        setting.languageTypeGrid = Add<UIGrid>("LanguageSelect/ScrollView/Grid", go);
        // The row prefab is loaded from Resources, and Resources.Load gives null if nothing is
        // stored at Prefabs/UI/LanguageTypeSelectButton.
        setting.languageTypeSelectButtonPrefab = Resources.Load<GameObject>("Prefabs/UI/LanguageTypeSelectButton");
        Button("LanguageSelect/Close", go, setting, "OnCloseLanguageTypeSelect");
        Button("Close", go, setting, "OnClickCloseSetting");
        return setting;
    }
}

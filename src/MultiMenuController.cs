/*
 * Runs the multiplayer lobby. It labels the difficulty buttons and locks them by stage. Before a
 * match it checks the stage unlock, gold and network, then opens a wait panel, registers network
 * callbacks and joins a room for the chosen Common.gamePlayMode. FixedUpdate polls each physics
 * step: once the room holds two participants it sends the local outfit and shows the rival, and if
 * nobody appears within Common.multiAIWaitingTime it builds a random AI rival instead. Both paths
 * end in StartMulti, which loads the InGame scene. State is shared through flags on
 * NetworkManager.Instance and Common plus the local isMatched and isReadyStart, and OnLeaveRoom
 * resets them together.
 */
using System;
using System.Collections;
using Assets.Scripts.Common;
using Assets.Scripts.Util;
using SA.Common.Pattern;
using UnityEngine;

public class MultiMenuController : MonoBehaviour
{

    /// <summary>
    /// Index 0 shows the local player and index 1 the rival; this array and the two below are
    /// written at both indexes, so each needs at least two entries.
    /// </summary>
    public UILabel[] playerNameLabels;
    public UITexture[] playerFlags;
    public UITexture[] playerIcons;
    /// <summary>
    /// Visible while a rival is being searched for; hidden once a rival is shown or an AI match
    /// begins.
    /// </summary>
    public GameObject waittingGroup;
    public GameObject cancelObject;
    /// <summary>
    /// Button i stands for difficulty i in two ways: Start reads Common.multiPrize[i] and
    /// multiPrizeRentalFee[i] by array position, while OnStartMatch parses the button's GameObject
    /// name as the index, so names and order must agree.
    /// </summary>
    public GameObject[] multiButtons;
    /// <summary>
    /// Whether this panel is active in the hierarchy is how Update, FixedUpdate and
    /// OnApplicationPause tell that a search or match is under way.
    /// </summary>
    public GameObject matchWaitPanel;
    /// <summary>
    /// Becomes true once a rival (human or AI) is on screen; the offline checks use it with
    /// isMatched to tell searching from matched.
    /// </summary>
    public bool isReadyStart = false;

    
    /// <summary>
    /// Seconds spent searching with no rival, accumulated in FixedUpdate and reset to 0 on every
    /// transition.
    /// </summary>
    private float WaitingAITimer = 0.0f;

    private bool isMatched = false;

    /// <summary>
    /// Stays -1 until OnStartMatch passes its gold check; OnStartMultiPlay builds the mode name
    /// from it.
    /// </summary>
    private int selectedIndex = -1;

    void Awake()
    {
        // Clearing the packet flags and hiding the panel before the first frame means the lobby
        // opens with no leftover send or receive state.
        NetworkManager.Instance.isSendData = false;
        NetworkManager.Instance.isRecvData = false;
        matchWaitPanel.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        NetworkManager.Instance.isSendData = false;
        NetworkManager.Instance.isRecvData = false;

        //Multi Entry Fee & Prize Setting
        for (int i = 0; i < multiButtons.Length; i++)
        {
            // The % custom format specifier multiplies by 100, so a fee of 0.1 shows as "10% OF
            // PRIZE".
            multiButtons[i].transform.Find("RentalFeeLabel").GetComponent<UILabel>().text = Common.multiPrizeRentalFee[i].ToString("#,##0% OF PRIZE");
            // The entry fee shown is half the prize, e.g. a prize of 1000 shows "500".
            multiButtons[i].transform.Find("EntryFeeLabel").GetComponent<UILabel>().text = (Common.multiPrize[i] / 2.0f).ToString("#,##0");
            multiButtons[i].transform.Find("PrizeLabel").GetComponent<UILabel>().text = Common.multiPrize[i].ToString("#,##0");
        }


        // Runs after the labels are set so the lock overlays reflect the current stage progress.
        CheckButtomMenuUnLock();
    }

    // Update is called once per frame
    void Update()
    {
        // Losing the network while still searching hides the panel, cancels the match and shows a
        // dialog.
        if (matchWaitPanel.activeInHierarchy && isReadyStart == false && isMatched == false && Application.internetReachability == NetworkReachability.NotReachable)
        {
            matchWaitPanel.SetActive(false);
            OnCancelMatch();
            MainLobbyManager._instance.loadingUI.SetActive(false);

            DialogController.CreateDialog(
                StringDatabase.GetString("UI_DialogTitleMessage"),
                 StringDatabase.GetString("SYSTEM_MSG_BattleRoomOut"),
                DialogController.DialogType.CONFIRM, null, null, false);
        }
        else if (matchWaitPanel.activeInHierarchy && isReadyStart == true && isMatched == true && NetworkManager.Instance.isLeftRoom == false && Application.internetReachability == NetworkReachability.NotReachable)
        {
            NetworkManager.Instance.isLeftRoom = true;
        }
    }

    /// <summary>
    /// The button name decides the difficulty: 0 uses the easy unlock stage, 1 the normal one, and
    /// any higher number the hard one; a locked choice returns silently.
    /// </summary>
    public void OnStartMatch(GameObject selectedButton)
    {

        if (int.Parse(selectedButton.name) == 0 && Common.mainUserInfo.currentStageIndex < GameDataBase.GetInstance().multiEasyUnLockStageIndex)
        {
            return;
        }
        else if (int.Parse(selectedButton.name) == 1 && Common.mainUserInfo.currentStageIndex < GameDataBase.GetInstance().multiNormalUnLockStageIndex)
        {
            return;
        }
        else if (int.Parse(selectedButton.name) > 1 && Common.mainUserInfo.currentStageIndex < GameDataBase.GetInstance().multiHardUnLockStageIndex)
        {
            return;
        }

        // Battle info and packet flags are reset before pricing, so a failed attempt leaves no
        // half-started state.
        NetworkManager.Instance.ResetBattleInfo();
        NetworkManager.Instance.isSendData = false;
        NetworkManager.Instance.isRecvData = false;
        selectedIndex = -1;
        NetworkManager.Instance.bettingPrice = Common.GetMultiPlayBettingPrice(int.Parse(selectedButton.name));
        // With too little gold a confirm/cancel dialog offers the shop through OnChargeButton, and
        // bettingPrice is zeroed so no bet is left set.
        if (Common.mainUserInfo.gold < NetworkManager.Instance.bettingPrice)
        {
            DialogController.CreateDialog(
                LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"),
                string.Format(LocalizationText.GetLocalizeTextByKey("UI_MultiStartNeedPrice"), Assets.Scripts.Util.FMUtil.FormatComma(NetworkManager.Instance.bettingPrice)),
                DialogController.DialogType.CONFIRM_CANCEL, OnChargeButton);

            NetworkManager.Instance.bettingPrice = 0;
            return;
        }

        // selectedIndex is stored only after the gold check succeeds, and before the offline
        // check, which can still abort.
        selectedIndex = int.Parse(selectedButton.name);

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            DialogController.CreateDialog(
            LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"),
            LocalizationText.GetLocalizeTextByKey("SYSTEM_MSG_UnableConnectNetwork"),
            DialogController.DialogType.CONFIRM, null, null, false);

            return;
        }

        // When the game service is not connected, LoginCheck runs and calls back EndLoginCheck on
        // this object by name; EndLoginCheck does not call OnStartMultiPlay itself.
        if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate != UM_ConnectionState.CONNECTED)
        {
            //Loding Start            
            MainLobbyManager._instance.loadingUI.SetActive(true);
            LoginManager.Instance.LoginCheck(MainLobbyManager._instance.loadingUI, gameObject, "EndLoginCheck", true);
        }
        else
        {
            OnStartMultiPlay();
        }
    }

    /// <summary>
    /// Resets every match flag, shows the wait panel with placeholder icons, registers the room and
    /// packet callbacks, then asks NetworkManager to connect to a room for the chosen mode.
    /// </summary>
    public void OnStartMultiPlay()
    {
        NetworkManager.Instance.isLeftRoom = false;
        NetworkManager.Instance.isSendData = false;
        NetworkManager.Instance.isRecvData = false;
        NetworkManager.Instance.isGetRivalData = false;
        isReadyStart = false;
        WaitingAITimer = 0.0f;
        isMatched = false;
        Common.isMultiAIStart = false;
        NetworkManager.Instance.myPlayerNo_GK = 0;
        NetworkManager.Instance.rivalPlayerNo_GK = 0;
        cancelObject.SetActive(true);

        waittingGroup.SetActive(true);
        UIHelper.ResetForwardTweener(matchWaitPanel, true);
        matchWaitPanel.SetActive(true);

        // The mode is parsed from its name, so selectedIndex 2 yields GamePlayMode.Multi_2; this
        // needs selectedIndex to already hold a valid index.
        Common.gamePlayMode = EnumUtil<GamePlayMode>.Parse("Multi_" + selectedIndex);

        // Removing before adding keeps a single subscription to the static event however many
        // times a match is started.
        UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
        UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
        // These delegates are assigned with =, so each call replaces any earlier handler instead
        // of stacking it.
        NetworkManager.Instance.OnDisconnected = OnDisconnected;
        NetworkManager.Instance.OnConnectedRival = OnConnectedRival;
        NetworkManager.Instance.OnDisconnectedRival = OnDisconnectedRival;
        NetworkManager.Instance.SetEventRecvFunction(PacketHeader.SendPlayerInfo, OnRecvPlayerInfo);

        // Default blue and red icons stand in until real player photos load.
        NetworkManager.Instance.mainUserIcon =  Common.ResourceLoad("Graphics/Texture/GooglePlayerIcon/man_icon_blue", FileType.prefab, true) as Texture;
        NetworkManager.Instance.rivalUserIcon =  Common.ResourceLoad("Graphics/Texture/GooglePlayerIcon/man_icon_red", FileType.prefab, true) as Texture;

        playerNameLabels[0].text = Common.mainUserInfo.userUUID;
        playerIcons[0].mainTexture =  Common.ResourceLoad("Graphics/Texture/GooglePlayerIcon/man_icon_blue", FileType.prefab, true) as Texture;
        playerFlags[0].mainTexture = Common.ResourceLoad("Graphics/Texture/WorldFlags/" + CountryCodeDatabase.GetNationalFlagName(Common.mainUserInfo.countryCode), FileType.prefab, true) as Texture;

        // The rival slot is cleared until a rival is known, either from FixedUpdate or from an AI
        // setup.
        playerNameLabels[1].text = string.Empty;
        playerFlags[1].mainTexture = null;
        playerIcons[1].mainTexture =  Common.ResourceLoad("Graphics/Texture/GooglePlayerIcon/man_icon_red", FileType.prefab, true) as Texture;

        matchWaitPanel.SetActive(true);

        // Enabled Callbacks
        NetworkManager.Instance.OnEnteredRoom = OnEnteredRoom;
        NetworkManager.Instance.OnLeavedRoom = OnLeavedRoom;

        // OnActionPlayer1Icon_Loaded removes itself from BigPhotoLoaded, so this subscription
        // fires once per load.
        Singleton<GooglePlayManager>.Instance.player.BigPhotoLoaded += OnActionPlayer1Icon_Loaded;
        Singleton<GooglePlayManager>.Instance.player.LoadImage();

        // The stored user name is replaced by the player's name from GooglePlayManager whenever
        // the two differ.
        if (Common.mainUserInfo.userUUID != Singleton<GooglePlayManager>.Instance.player.name)
        {
            Common.mainUserInfo.userUUID = Singleton<GooglePlayManager>.Instance.player.name;
            playerNameLabels[0].text = Singleton<GooglePlayManager>.Instance.player.name;
        }


        // Connecting is the last step, so the callbacks above are already registered when room
        // events arrive.
        NetworkManager.Instance.ConnectRoom(Common.gamePlayMode);
    }

    /// <summary>
    /// Runs two independent checks each physics step: an AI timeout while no rival exists, and
    /// filling in the human rival once the room is ready.
    /// </summary>
    void FixedUpdate()
    {
        if (matchWaitPanel.activeInHierarchy && Common.isMultiAIStart == false && NetworkManager.Instance.rivalPlayer == null && isMatched == false)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with a 0.02 s step and
            // a waiting time of 10 the AI starts after about 500 steps.
            WaitingAITimer += Time.deltaTime;

            if (WaitingAITimer > Common.multiAIWaitingTime)
            {
                WaitingAITimer = 0;
                Common.isMultiAIStart = true;
                EnterNoUserAIMatch();
            }

        }


        // A human match needs a connected service, a ready room with exactly two participants, no
        // AI match started and the wait panel shown.
        if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED && NetworkManager.Instance.IsReadyStartGame()  && Singleton<GooglePlayRTM>.Instance.currentRoom.participants.Count == 2 && Common.isMultiAIStart == false && matchWaitPanel.activeInHierarchy == true)
        {
            isMatched = true;
            WaitingAITimer = 0;
            Common.isMultiAIStart = false;
            // OnSendPlayerInfo is guarded by isSendData, so although this branch runs every step
            // the packet goes out once per match.
            OnSendPlayerInfo();

            GP_Participant rivalPlayer =  NetworkManager.Instance.rivalPlayer;
            GP_Participant mainPlayer =  NetworkManager.Instance.myPlayer;
            // When either participant is unresolved, each room participant is assigned: one whose
            // playerId lacks "-1" becomes myPlayer, any other becomes rivalPlayer, and missing big
            // photos are requested. The step then returns, so the display is filled on a later
            // step.
            if(rivalPlayer == null || mainPlayer == null)
            {
                for (int i = 0; i < Singleton<GooglePlayRTM>.Instance.currentRoom.participants.Count; i++)
                {
                    GP_Participant tempPlayer = Singleton<GooglePlayRTM>.Instance.currentRoom.participants[i];
                    if (tempPlayer.playerId.Contains("-1") == false)
                    {
                        NetworkManager.Instance.myPlayer = Singleton<GooglePlayRTM>.Instance.currentRoom.participants[i];
                        mainPlayer = NetworkManager.Instance.myPlayer;
                    }
                    else
                    {
                        NetworkManager.Instance.rivalPlayer = Singleton<GooglePlayRTM>.Instance.currentRoom.participants[i];
                        rivalPlayer = NetworkManager.Instance.rivalPlayer;
                    }
                    if (mainPlayer != null && null == mainPlayer.BigPhoto)
                    {
                        mainPlayer.LoadBigPhoto();
                    }
                    if (rivalPlayer != null && null == rivalPlayer.BigPhoto)
                    {
                        rivalPlayer.LoadBigPhoto();
                    }
                }
                return;
            }

            // This block repeats every step until the rival's packet arrives and EnterUserAIMatch
            // sets isMultiAIStart, so a photo that loads later replaces the fallback icon.
            waittingGroup.SetActive(false);
            cancelObject.SetActive(false);

            if (Common.rivalUserInfo == null)
            {
                Common.rivalUserInfo = new UserInfo();
            }

            Common.rivalUserInfo.userUUID = rivalPlayer.DisplayName;
            playerNameLabels[1].text = Common.rivalUserInfo.userUUID;
            playerIcons[1].mainTexture = rivalPlayer.BigPhoto;
            NetworkManager.Instance.rivalUserIcon = playerIcons[1].mainTexture;
            if (null == rivalPlayer.BigPhoto)
            {
                // Fallback red icon, used while the rival's big photo is still null.
                playerIcons[1].mainTexture = Common.ResourceLoad("Graphics/Texture/man_icon_red", FileType.prefab, true) as Texture;
                NetworkManager.Instance.rivalUserIcon = playerIcons[1].mainTexture;
            }

            // The flag is only shown once the rival's country code has arrived in its player-info
            // packet.
            if (!string.IsNullOrEmpty(NetworkManager.Instance.rivalCountryCode) && NetworkManager.Instance.rivalCountryCode != string.Empty)
            {
                playerFlags[1].gameObject.SetActive(true);
                playerFlags[1].mainTexture = Common.ResourceLoad("Graphics/Texture/WorldFlags/" + CountryCodeDatabase.GetNationalFlagName(NetworkManager.Instance.rivalCountryCode), FileType.prefab, true) as Texture;
            }

            if (isReadyStart == false)
            {
                isReadyStart = true;
            }
        }
        else if (NetworkManager.Instance.IsJoinedRoom() && Common.isMultiAIStart == false)
        {
            waittingGroup.SetActive(true);
            cancelObject.SetActive(true);
            isReadyStart = false;
        }
    }

    /// <summary>
    /// Runs when the rival's player-info packet arrives: it leaves the room, and setting
    /// isMultiAIStart stops both FixedUpdate branches before the game scene loads.
    /// </summary>
    public void EnterUserAIMatch()
    {
        NetworkManager.Instance.LeaveRoom();
        Common.isMultiAIStart = true;
        isReadyStart = true;
        isMatched = true;
        WaitingAITimer = 0;
        cancelObject.SetActive(false);
        waittingGroup.SetActive(false);

        StartCoroutine(StartMulti());
    }

    /// <summary>
    /// Timeout path from FixedUpdate, which has already set isMultiAIStart; the rival is generated
    /// by SetNonMultiUserInit, which also starts the scene load.
    /// </summary>
    void EnterNoUserAIMatch()
    {
        NetworkManager.Instance.LeaveRoom();
        isReadyStart = true;
        isMatched = true;
        WaitingAITimer = 0;
        cancelObject.SetActive(false);
        waittingGroup.SetActive(false);

        SetNonMultiUserInit();
    }

    /// <summary>
    /// Builds a stage for the mode and loads InGame. The index is the mode offset plus 100000, so
    /// Multi_2 gives 100002, with a 99-ball and 90-time limit.
    /// </summary>
    IEnumerator StartMulti()
    {
        Common.currentStageData = new StageData();
        Common.currentStageData.index = (int)Common.gamePlayMode - (int)GamePlayMode.Multi_0 + 100000;
        Common.currentStageData.limitBall = 99;
        Common.currentStageData.limitTime = 90;
        Common.currentStageData.score0 = 100000;
        Common.currentStageData.score1 = 200000;
        Common.currentStageData.score2 = 300000;

        // One second after the rival is shown the loading UI appears, and two seconds after that
        // the scene load starts.
        yield return new WaitForSeconds(1);
        MainLobbyManager._instance.loadingUI.SetActive(true);

        yield return new WaitForSeconds(2);
        // timeScale is set back to 1 before the switch so the next scene runs at normal speed.
        Time.timeScale = 1;
        SoundManager.Instance.StopSFX("Env_Stadium");
        AsyncOperation async = Application.LoadLevelAsync("InGame");
        // With activation held off, Unity stops reporting progress at 0.9 once loading is done, so
        // the loop waits for 0.9 and then lets the scene activate.
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            yield return null;
        }

        async.allowSceneActivation = true;
    }

    /// <summary>
    /// Leaves the room, resets all match flags, then clears the battle info on NetworkManager.
    /// </summary>
    public void OnCancelMatch()
    {
        OnLeaveRoom();
        NetworkManager.Instance.ResetBattleInfo();
    }

    /// <summary>
    /// Builds a random AI rival. Random.Range with int arguments excludes its upper bound, so each
    /// part index falls in 0 to Length - 1 of its item, skin or hair-colour list.
    /// </summary>
    void SetNonMultiUserInit()
    {
        Common.rivalUserInfo = new UserInfo();
        Common.rivalUserInfo.countryCode = MultiAIManager.Instance.GetAIPlaterCountryCode();
        Common.rivalUserInfo.userUUID = MultiAIManager.Instance.GetAIPlaterName();

        ItemData[] itemDatas;

        itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype(PlayerPartsType.Ball);
        Common.rivalUserInfo.equipItemIndexs[(int)PlayerPartsType.Ball] = UnityEngine.Random.Range(0, itemDatas.Length);

        itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype(PlayerPartsType.Hair);
        Common.rivalUserInfo.equipItemIndexs[(int)PlayerPartsType.Hair] = UnityEngine.Random.Range(0, itemDatas.Length);

        itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype(PlayerPartsType.Glasses);
        Common.rivalUserInfo.equipItemIndexs[(int)PlayerPartsType.Glasses] = UnityEngine.Random.Range(0, itemDatas.Length);

        itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype(PlayerPartsType.Top);
        Common.rivalUserInfo.equipItemIndexs[(int)PlayerPartsType.Top] = UnityEngine.Random.Range(0, itemDatas.Length);

        itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype(PlayerPartsType.Bottom);
        Common.rivalUserInfo.equipItemIndexs[(int)PlayerPartsType.Bottom] = UnityEngine.Random.Range(0, itemDatas.Length);

        itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype(PlayerPartsType.Socks);
        Common.rivalUserInfo.equipItemIndexs[(int)PlayerPartsType.Socks] = UnityEngine.Random.Range(0, itemDatas.Length);

        itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype(PlayerPartsType.Shoes);
        Common.rivalUserInfo.equipItemIndexs[(int)PlayerPartsType.Shoes] = UnityEngine.Random.Range(0, itemDatas.Length);

        Common.rivalUserInfo.equipItemIndexs[(int)PlayerPartsType.Skin] = UnityEngine.Random.Range(0, Common.skinColors.Length);
        Common.rivalUserInfo.equipItemIndexs[(int)PlayerPartsType.HairColor] = UnityEngine.Random.Range(0, Common.hairColors.Length);

        // Rival name, flag and icon are shown from the AI data, and the icon is also stored on
        // NetworkManager.
        playerNameLabels[1].text = Common.rivalUserInfo.userUUID;
        playerFlags[1].mainTexture = Common.ResourceLoad("Graphics/Texture/WorldFlags/" + CountryCodeDatabase.GetNationalFlagName(Common.rivalUserInfo.countryCode), FileType.prefab, true) as Texture;
        playerIcons[1].mainTexture = MultiAIManager.Instance.GetAIPlaterIcon();
        NetworkManager.Instance.rivalUserIcon = playerIcons[1].mainTexture;

        StartCoroutine(StartMulti());
    }

    /// <summary>
    /// Shows the loading UI and saves to the cloud; SaveToCloud calls back EndCloudSave on this
    /// object by name.
    /// </summary>
    public void StartCloudSave()
    {
        //Loding Start            
        MainLobbyManager._instance.loadingUI.SetActive(true);
        GameCloudSaveManager.Instance.SaveToCloud(gameObject, "EndCloudSave", true);
    }

    /// <summary>
    /// The result description is not inspected; the loading UI is hidden and the match starts
    /// whatever the save outcome.
    /// </summary>
    public void EndCloudSave(string endCloudSaveResultDesc)
    {
        MainLobbyManager._instance.loadingUI.SetActive(false);
        EndCloudSaveStartMultiPlay();
    }

    public void EndCloudSaveStartMultiPlay()
    {
        OnStartMultiPlay();
    }

    /// <summary>
    /// Callback from LoginCheck: if the service is still disconnected it hides the loading UI and
    /// shows an error dialog, otherwise it only hides the loading UI.
    /// </summary>
    public void EndLoginCheck()
    {
        //Check LoginState
        if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate != UM_ConnectionState.CONNECTED)
        {
            //Login Fail
            var message = string.Empty;
            message = StringDatabase.GetString("SYSTEM_MSG_GooglePlayUnableConnect");

            MainLobbyManager._instance.loadingUI.SetActive(false);
            DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), message, DialogController.DialogType.CONFIRM, null, null, false);
        }
        else
        {
            if (MainLobbyManager._instance.loadingUI.activeInHierarchy == true)
            {
                MainLobbyManager._instance.loadingUI.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Unsubscribes first so this handler runs once, then shows the local photo and stores it as
    /// NetworkManager.mainUserIcon.
    /// </summary>
    public void OnActionPlayer1Icon_Loaded(Texture2D iconTexture)
    {
        Singleton<GooglePlayManager>.Instance.player.BigPhotoLoaded -= OnActionPlayer1Icon_Loaded;
        playerIcons[0].mainTexture = iconTexture;
        NetworkManager.Instance.mainUserIcon = playerIcons[0].mainTexture;

    }

    /// <summary>
    /// On a successful load, the Game Center player's big photo becomes the local icon and
    /// NetworkManager.mainUserIcon.
    /// </summary>
    private void HandleOnPlayerPhotoLoaded(GK_UserPhotoLoadResult result)
    {
        if (result.IsSucceeded)
        {
            playerIcons[0].mainTexture = GameCenterManager.Player.BigPhoto;
            NetworkManager.Instance.mainUserIcon = playerIcons[0].mainTexture;
        } 
    }


    /// <summary>
    /// Sends the local outfit indexes and country code to the rival; isSendData limits this to one
    /// packet per match until OnLeaveRoom clears it.
    /// </summary>
    public void OnSendPlayerInfo()
    {
        if (NetworkManager.Instance.isSendData == true)
            return;

        Packet_PlayerInfo playerInfoPacket = new Packet_PlayerInfo();
        // The header is the enum name as a string; OnStartMultiPlay registers OnRecvPlayerInfo for
        // this same header on the receiving side.
        playerInfoPacket.header = PacketHeader.SendPlayerInfo.ToString();

        playerInfoPacket.ball = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.ball];
        playerInfoPacket.hair = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.hair];
        playerInfoPacket.glasses = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.glasses];
        playerInfoPacket.top = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.top];
        playerInfoPacket.bottom = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.bottom];
        playerInfoPacket.socks = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.socks];
        playerInfoPacket.shoes = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.shoes];
        playerInfoPacket.body = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.body];
        playerInfoPacket.hairColor = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.hairColor];
        playerInfoPacket.countryCode = Common.mainUserInfo.countryCode;
        
        // The flag is set before sending, so a repeat call during the send still returns early.
        NetworkManager.Instance.isSendData = true;
        NetworkManager.Instance.SendPacket<Packet_PlayerInfo>(playerInfoPacket);
    }

    /// <summary>
    /// Handles the rival's JSON player-info packet once per match (guarded by isRecvData), copies
    /// the outfit and country into Common.rivalUserInfo, shows the rival, then starts the game
    /// through EnterUserAIMatch.
    /// </summary>
    public void OnRecvPlayerInfo(string recvPacketStr)
    {
        if (NetworkManager.Instance.isRecvData == true)
            return;

        Packet_PlayerInfo playerInfoPacket = LitJson.JsonMapper.ToObject<Packet_PlayerInfo>(recvPacketStr);
        if (Common.rivalUserInfo == null)
        {
            Common.rivalUserInfo = new UserInfo();
        }

        Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.ball] = playerInfoPacket.ball;
        Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.hair] = playerInfoPacket.hair;
        Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.glasses] = playerInfoPacket.glasses;
        Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.top] = playerInfoPacket.top;
        Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.bottom] = playerInfoPacket.bottom;
        Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.socks] = playerInfoPacket.socks;
        Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.shoes] = playerInfoPacket.shoes;
        Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.body] = playerInfoPacket.body;
        Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.hairColor] = playerInfoPacket.hairColor;
        Common.rivalUserInfo.countryCode = playerInfoPacket.countryCode;
        NetworkManager.Instance.rivalCountryCode = playerInfoPacket.countryCode;

        NetworkManager.Instance.isRecvData = true;
        // Once isGetRivalData is true, every disconnect and room handler below returns early, so a
        // drop after this point no longer cancels the match.
        NetworkManager.Instance.isGetRivalData = true;

        playerFlags[1].gameObject.SetActive(true);
        playerNameLabels[1].text = Common.rivalUserInfo.userUUID;
        playerFlags[1].mainTexture = Common.ResourceLoad("Graphics/Texture/WorldFlags/" + CountryCodeDatabase.GetNationalFlagName(NetworkManager.Instance.rivalCountryCode), FileType.prefab, true) as Texture;
        EnterUserAIMatch();
    }

    /// <summary>
    /// Hides the panel, leaves the room and clears every match flag, setting gamePlayMode to
    /// GamePlayMode.Size.
    /// </summary>
    public void OnLeaveRoom()
    {
        matchWaitPanel.SetActive(false);
        NetworkManager.Instance.LeaveRoom();
        isReadyStart = false;
        Common.gamePlayMode = GamePlayMode.Size;
        NetworkManager.Instance.isGetRivalData = false;
        isMatched = false;
        WaitingAITimer = 0.0f;
        Common.isMultiAIStart = false;
        NetworkManager.Instance.isSendData = false;
        NetworkManager.Instance.isRecvData = false;


    }


    /// <summary>
    /// Before the rival's data arrives, a participant disconnect cancels the match and shows a
    /// dialog.
    /// </summary>
    public void OnPlayerDisconnected()
    {
        if (NetworkManager.Instance.isGetRivalData == true)
            return;

        isReadyStart = false;
        Common.gamePlayMode = GamePlayMode.Size;
        OnCancelMatch();
        DialogController.CreateDialog(
                    StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("SYSTEM_MSG_ConnectionClosed"),
                    DialogController.DialogType.CONFIRM, null, null, false);
    }

    public void OnEnteredRoom(GP_GamesStatusCodes retCode)
    {
        if (NetworkManager.Instance.isGetRivalData == true)
            return;

        if (retCode != GP_GamesStatusCodes.OK)
        {
            return;
        }
    }

    public void OnLeavedRoom(GP_RTM_Result retCode)
    {
        if (NetworkManager.Instance.isGetRivalData == true)
            return;

        if (retCode.status != GP_GamesStatusCodes.OK)
        {
            return;
        }
    }

    public void OnEnteredRoom_GK(GK_RTM_MatchStartedResult  result)
    {
    }

    /// <summary>
    /// Before the rival's data arrives, leaving the room cancels the match and reports the battle
    /// room as closed.
    /// </summary>
    public void OnLeavedRoom_GK()
    {

        if (NetworkManager.Instance.isGetRivalData == true)
            return;

        isReadyStart = false;
        NetworkManager.Instance.isGetRivalData = false;
        OnCancelMatch();
        DialogController.CreateDialog(
            LocalizationText.GetLocalizeTextByKey("SYSTEM_MSG_Error"),
            LocalizationText.GetLocalizeTextByKey("SYSTEM_MSG_BattleRoomOut"),
                    DialogController.DialogType.CONFIRM, null, null, false);
    }

    /// <summary>
    /// Same guard and cancellation as OnLeavedRoom_GK, used as NetworkManager's OnDisconnected
    /// callback.
    /// </summary>
    public void OnDisconnected()
    {
        if (NetworkManager.Instance.isGetRivalData == true)
            return;

        NetworkManager.Instance.isGetRivalData = false;
        OnCancelMatch();
        DialogController.CreateDialog(
            LocalizationText.GetLocalizeTextByKey("SYSTEM_MSG_Error"),
            LocalizationText.GetLocalizeTextByKey("SYSTEM_MSG_BattleRoomOut"),
                    DialogController.DialogType.CONFIRM, null, null, false);
    }

    /// <summary>
    /// A rival disconnect before its data arrives cancels the match and shows a dialog suggesting
    /// another battle.
    /// </summary>
    public void OnDisconnectedRival()
    {
        if (NetworkManager.Instance.isGetRivalData == true)
            return;

        NetworkManager.Instance.isGetRivalData = false;
        OnCancelMatch();
        DialogController.CreateDialog(
            LocalizationText.GetLocalizeTextByKey("SYSTEM_MSG_Error"),
            LocalizationText.GetLocalizeTextByKey("SYSTEM_MSG_DisconnectedRivalBattleAgain"),
            DialogController.DialogType.CONFIRM, null, null, false);
    }

    public void OnConnectedRival()
    {
    }

    /// <summary>
    /// Confirm callback of the not-enough-gold dialog in OnStartMatch.
    /// </summary>
    public void OnChargeButton()
    {
        MainLobbyManager._instance.OnClickedChargeShop();
    }

    /// <summary>
    /// Uses the same thresholds as OnStartMatch: button 0 easy, 1 normal, 2 and up hard. A locked
    /// button shows its "UnLock" overlay labelled with the UI_Stage string, a space and the unlock
    /// stage index.
    /// </summary>
    public void CheckButtomMenuUnLock()
    {
        for (int i = 0; i < multiButtons.Length; i++)
        {
            if (i == 0 && Common.mainUserInfo.currentStageIndex >= GameDataBase.GetInstance().multiEasyUnLockStageIndex)
            {
                multiButtons[i].transform.Find("UnLock").gameObject.SetActive(false);
            }
            else if (i == 0 && Common.mainUserInfo.currentStageIndex < GameDataBase.GetInstance().multiEasyUnLockStageIndex)
            {
                multiButtons[i].transform.Find("UnLock").gameObject.SetActive(true);
                multiButtons[i].transform.Find("UnLock/UnLockStageLabel").GetComponent<UILabel>().text = StringDatabase.GetString("UI_Stage") + " " + (GameDataBase.GetInstance().multiEasyUnLockStageIndex);
            }

            if (i == 1 && Common.mainUserInfo.currentStageIndex >= GameDataBase.GetInstance().multiNormalUnLockStageIndex)
            {
                multiButtons[i].transform.Find("UnLock").gameObject.SetActive(false);
            }
            else if (i == 1 && Common.mainUserInfo.currentStageIndex < GameDataBase.GetInstance().multiNormalUnLockStageIndex)
            {
                multiButtons[i].transform.Find("UnLock").gameObject.SetActive(true);
                multiButtons[i].transform.Find("UnLock/UnLockStageLabel").GetComponent<UILabel>().text = StringDatabase.GetString("UI_Stage") + " " + (GameDataBase.GetInstance().multiNormalUnLockStageIndex);
            }

            if (i > 1 && Common.mainUserInfo.currentStageIndex >= GameDataBase.GetInstance().multiHardUnLockStageIndex)
            {
                multiButtons[i].transform.Find("UnLock").gameObject.SetActive(false);
            }
            else if (i > 1 && Common.mainUserInfo.currentStageIndex < GameDataBase.GetInstance().multiHardUnLockStageIndex)
            {
                multiButtons[i].transform.Find("UnLock").gameObject.SetActive(true);
                multiButtons[i].transform.Find("UnLock/UnLockStageLabel").GetComponent<UILabel>().text = StringDatabase.GetString("UI_Stage") + " " + (GameDataBase.GetInstance().multiHardUnLockStageIndex);
            }
        }
    }

    /// <summary>
    /// Mirrors the offline checks in Update, but only when the app is paused while offline.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause == true && Application.internetReachability == NetworkReachability.NotReachable)
        {
            // While still searching, the match is cancelled and a dialog shown; after a match only
            // isLeftRoom is raised, once.
            if (pause == true && matchWaitPanel.activeInHierarchy == true && isReadyStart == false && isMatched == false)
            {
                OnCancelMatch();
                MainLobbyManager._instance.loadingUI.SetActive(false);
                DialogController.CreateDialog(
                    StringDatabase.GetString("UI_DialogTitleMessage"),
                     StringDatabase.GetString("SYSTEM_MSG_BattleRoomOut"),
                    DialogController.DialogType.CONFIRM, null, null, false);
            }
            else if (pause == true && matchWaitPanel.activeInHierarchy == true && isReadyStart == true && isMatched == true && NetworkManager.Instance.isLeftRoom == false)
            {
                NetworkManager.Instance.isLeftRoom = true;
            }
        }
    }

}

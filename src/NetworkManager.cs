/*
 * Runs a two-player real-time match through the Google Play RTM plugin, with a second set of Game
 * Center handlers, from one component that persists across scenes. ConnectRoom wires the room
 * callbacks and starts automatching. Room and peer events set isConnected and forward to the
 * public Action fields. Outgoing objects become JSON sent reliably to all peers. Incoming JSON is
 * routed by its "header" string either into the rival's outfit and country in Common.rivalUserInfo
 * or to a handler registered per PacketHeader. Sending and receiving both stop while disconnected
 * or in AI match mode, and leave the room if matchmaking was cancelled.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using GameCenterProCore;
using LitJson;
using Assets.Scripts.Util;
using SA.Common.Pattern;

/// <summary>
/// Each value travels as its name in the "header" field and is parsed back on receipt; the
/// registration loop in InitializeNetwork runs up to SendPlayerInfo, so a value placed after it
/// gets no default handler.
/// </summary>
public enum PacketHeader
{
    StartPacket,
    SendPlayerInfo
}

public class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// Gates SendPacket and both receive paths; set true on room create or join and on Game Center
    /// connection, and false on disconnects and in ResetBattleInfo.
    /// </summary>
    public bool isConnected = false;

    public GP_Participant myPlayer = null;
    public GP_Participant rivalPlayer = null;
    public GK_PlayerConnectionState state;
    public bool isMatchStarted = false;
    public int myPlayerNo_GK = 0; // 내 플레이어의 번호 - GameCenter
    public int rivalPlayerNo_GK = 0; // 상대 플레이어의 번호 - GameCenter

    public string playerID = null;
    public string rivalPlayerID = string.Empty;
    public int myScore = 0;
    public int rivalScore = 0;
    public bool isRivalLoadingComplete = false;
    public string rivalCountryCode = string.Empty;
    public bool isDeathMatch = false;
    /// <summary>
    /// -1 means no distance has been recorded; ResetBattleInfo restores both to -1.
    /// </summary>
    public float mainPlayerDMDist = -1f;
    public float rivalPlayerDMDist = -1f;

    /// <summary>
    /// Set by ConnectRoom and cleared by LeaveRoom; while it is false, any send or receive makes
    /// the manager leave the room instead.
    /// </summary>
    public bool isFindingMatch = false;
    public bool isGetRivalData = false;
    /// <summary>
    /// isSendData and isRecvData let the player-info exchange happen once in each direction;
    /// ResetBattleInfo does not clear them.
    /// </summary>
    public bool isSendData = false;
    public bool isRecvData = false;

	/// <summary>
	/// Looks for an existing component in the scene first; only when none exists does it create a
	/// GameObject named NetworkManager and mark it DontDestroyOnLoad, so a component found in the
	/// scene is not marked by this getter.
	/// </summary>
	public static NetworkManager Instance
	{
		get 
		{
			if(null == _instance)
			{
				_instance = GameObject.FindObjectOfType<NetworkManager>();
 
				if(!_instance)
				{
					GameObject container = new GameObject();
					container.name = "NetworkManager";
					_instance = container.AddComponent(typeof(NetworkManager)) as NetworkManager;
					DontDestroyOnLoad(container);
				}
			}
			
			return _instance;
		}
	}

    private static NetworkManager _instance = null;

	public Texture mainUserIcon;
	public Texture rivalUserIcon;
	public bool isLeftRoom = false;
	public GP_RTM_Room roomInfo;

	// callback functions
	public System.Action<GP_GamesStatusCodes> OnEnteredRoom = delegate(GP_GamesStatusCodes obj){};
	public System.Action<GP_RTM_Result> OnLeavedRoom = delegate(GP_RTM_Result obj){};

	/// <summary>
	/// OnPlayDisconnected follows UM_GameServiceManager's player-disconnect event, OnDisconnected
	/// fires when the local id is in a peers-disconnected list, and OnDisconnectedRival fires for
	/// any other id there and for a Game Center disconnect.
	/// </summary>
	public System.Action OnPlayDisconnected = delegate(){};
	public System.Action OnDisconnected = delegate(){};
	public System.Action OnConnectedRival = delegate(){};
    public System.Action OnDisconnectedRival = delegate () { };

	void Awake()
	{
		InitializeNetwork();
	}

	/// <summary>
	/// Awake runs this on every instance, but packetEventHandlers is static. The Count check
	/// therefore lets handler registration, the data subscription and ResetBattleInfo happen once
	/// per process, and a later instance only clears rivalPlayerID.
	/// </summary>
	private void InitializeNetwork()
	{
        rivalPlayerID = string.Empty; 

        if (packetEventHandlers.Count != 0)
            return;

		// Steps through the enum by integer value, StartPacket then SendPlayerInfo, registering
		// no-op handlers so every header has a key before SetEventRecvFunction is called.
		for(PacketHeader packetHeader = PacketHeader.StartPacket; packetHeader < PacketHeader.SendPlayerInfo + 1; packetHeader++)
			packetEventHandlers.Add(packetHeader, delegate{	});

		// Recieve data handler
		GooglePlayRTM.ActionDataRecieved += OnGCDataReceived;
		ResetBattleInfo();
    }

	/// <summary>
	/// Clears everything tied to one opponent. Nulling Common.rivalUserInfo makes the next received
	/// SendPlayerInfo packet build a fresh UserInfo.
	/// </summary>
	public void ResetBattleInfo()
	{
		isMyWin = false;

        rivalCountryCode = string.Empty;
        rivalPlayerID = string.Empty;
        rivalPlayer = null;
        roomInfo = null;

		ResetScore();

        // MGV 갱신
        Common.rivalUserInfo = null;

        isConnected = false;
		// -1 marks a turn with no recorded result.
		for (int i = 0; i < turnWinInfo.Length; i++) 
			turnWinInfo[i] = -1;

		isMatchStarted = false;
		state = GK_PlayerConnectionState.Unknown;
		myPlayerNo_GK = 0;
		rivalPlayerNo_GK = 0;
        isDeathMatch = false;
        rivalPlayerDMDist = -1f;
        // Chained from rivalPlayerDMDist so both distances end at -1.
        mainPlayerDMDist = rivalPlayerDMDist;
    }

	public void ResetScore()
	{
		rivalScore = 0;
		myScore = rivalScore;
	}

    /// <summary>
    /// After leaving, RoomInit is called and isFindingMatch is cleared, so later sends or received
    /// data trigger another LeaveRoom rather than traffic.
    /// </summary>
    public void LeaveRoom()
    {
        // Android 용
        Singleton<GooglePlayRTM>.Instance.LeaveRoom();
        Singleton<GooglePlayRTM>.Instance.RoomInit();
        isFindingMatch = false;
    }

	public void ConnectRoom(GamePlayMode gamePlayMode)
	{
        // Removing before adding keeps exactly one subscription however many times ConnectRoom is
        // called.
        UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
        UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

        // The variant comes from Common.gamePlayMode, not the parameter: modes 0, 1 and 2 pass
        // through unchanged, while 3 or higher all become 6, so those modes are automatched
        // together.
        int variant = (int)Common.gamePlayMode > 2 ? 6 : (int)Common.gamePlayMode; 

        // set handler
        GooglePlayRTM.ActionRoomCreated 		= OnActionRoomCreated;
		// These handlers are assigned with =, which replaces any other subscriber to the same
		// plugin events.
		GooglePlayRTM.ActionRoomConnected 		= OnActionRoomConnected;
		GooglePlayRTM.ActionJoinedRoom 			= OnActionJoinedRoom;
		GooglePlayRTM.ActionLeftRoom 			= OnActionLeftRoom;
		GooglePlayRTM.ActionPeersConnected 		= OnActionPeersConnected;
		GooglePlayRTM.ActionPeersDisconnected 	= OnActionPeersDisconnected;
		GooglePlayRTM.ActionRoomUpdated 		= OnActionRoomUpdate;
		GooglePlayRTM.ActionRoomAutomatching 	= OnActionRoomAutomatching;

		// set variant, minPlayer, maxPlayer
		Singleton<GooglePlayRTM>.Instance.SetVariant(variant);
		// One automatched opponent, both minimum and maximum, gives a two-player room.
		Singleton<GooglePlayRTM>.Instance.FindMatch(1, 1);
        
        isFindingMatch = true;
    }

	/// <summary>
	/// Room creation and joining are handled alike: in AI match mode the manager stays disconnected
	/// and OnEnteredRoom is not raised.
	/// </summary>
	private void OnActionRoomCreated(GP_GamesStatusCodes code)
	{
		Debug.Log("OnActionRoomCreated");
		if (Common.isMultiAIStart)
		{
			isConnected = false;
		}
		else
		{
			isConnected = true;
			OnEnteredRoom(code);
		}
	}

	private void OnActionRoomConnected(GP_GamesStatusCodes code)
	{
		Debug.Log("OnActionRoomConnected " + code);
	}

	private void OnActionJoinedRoom(GP_GamesStatusCodes code)
	{
		Debug.Log("OnActionJoinedRoom");
		if (Common.isMultiAIStart)
		{
			isConnected = false;
		}
		else
		{
			isConnected = true;
			OnEnteredRoom(code);
		}
	}

	private void OnActionLeftRoom(GP_RTM_Result result)
	{
		Debug.Log("OnActionLeftRoom");
		OnLeavedRoom(result);
	}

	/// <summary>
	/// Keeps the latest room snapshot; ResetBattleInfo sets it back to null.
	/// </summary>
	public void OnActionRoomUpdate(GP_RTM_Room roomInfo)
	{
		Debug.Log("OnActionRoomUpdate");
		this.roomInfo = roomInfo;
	}

	private void OnActionPeersConnected(string[] participantsIds)
	{
	}

	/// <summary>
	/// Each listed id is checked: the local participant's id marks this side disconnected, while
	/// any other id only raises the rival callback and leaves isConnected unchanged.
	/// </summary>
	private void OnActionPeersDisconnected(string[] disParticipantsIds)
	{
        if (Common.isMultiAIStart) return;

        foreach (string dpID in disParticipantsIds)
		{
			if (dpID == myPlayer.id)
			{
				isConnected = false;
				OnDisconnected();
			}
			else
				OnDisconnectedRival();
		}
	}

	private void OnPlayerDisconnected()
	{
		isConnected = false;
		OnPlayDisconnected();
	}
	
	private void OnActionRoomAutomatching()
	{
		Debug.Log("OnActionRoomAutomatching");
	}

	public void OnActionRoomConnecting()
	{
		Debug.Log("OnActionRoomConnecting");
	}

	/// <summary>
	/// True once the plugin's current room reports ACTIVE status.
	/// </summary>
	public bool IsReadyStartGame()
	{
		return (Singleton<GooglePlayRTM>.Instance.currentRoom.status == GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE);
	}

	/// <summary>
	/// True when the current room's status equals either of the two listed values.
	/// </summary>
	public bool IsJoinedRoom()
	{
		return ((Singleton<GooglePlayRTM>.Instance.currentRoom.status == GP_RTM_RoomStatus.ROOM_STATUS_AUTO_MATCHING) || (Singleton<GooglePlayRTM>.Instance.currentRoom.status == GP_RTM_RoomStatus.ROOM_VARIANT_DEFAULT));
	}

    /// <summary>
    /// Replaces the single handler for a header; the handler receives the whole JSON text, not just
    /// its payload. SendPlayerInfo packets are consumed internally on both receive paths and never
    /// reach a registered handler.
    /// </summary>
    public void SetEventRecvFunction(PacketHeader packetHeader, System.Action<string> handlerFunction)
    {
        packetEventHandlers[packetHeader] = handlerFunction;
    }

	/// <summary>
	/// Static, so it outlives scenes and instances; ResetBattleInfo does not touch it.
	/// </summary>
	public static Dictionary<PacketHeader, System.Action<string>> packetEventHandlers = new Dictionary<PacketHeader, System.Action<string>>();

    /// <summary>
    /// Google Play receive path: the bytes are decoded as UTF-8, parsed as JSON, and the header is
    /// parsed to a PacketHeader before dispatch.
    /// </summary>
    void OnGCDataReceived(GP_RTM_Network_Package package)
    {
		if (!isConnected || Common.isMultiAIStart) return;

        if(!isFindingMatch)
        {
			LeaveRoom();
			return;
        }

        UTF8Encoding encoding = new UTF8Encoding();
		string datas = encoding.GetString(package.buffer);

        JsonData jd = JsonMapper.ToObject(datas);
        if (!packetEventHandlers.ContainsKey(EnumUtil<PacketHeader>.Parse(jd["header"].ToString())))
        {
            Debug.LogError("not found packetHeader : " + jd["header"]);
            return;
        }
        
        if (EnumUtil<PacketHeader>.Parse(jd["header"].ToString()) == PacketHeader.SendPlayerInfo)
        {
            // Only the first SendPlayerInfo packet is applied; later ones are ignored until
            // isRecvData is cleared.
            if (isRecvData == true) return;

            if (Common.rivalUserInfo == null)
                Common.rivalUserInfo = new UserInfo();
            // Copies nine equip slots, indexed by DressupGroups, into the rival's equipItemIndexs,
            // followed by the country code.
            Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.ball] = (int)jd["ball"];
            Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.hair] = (int)jd["hair"];
            Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.glasses] = (int)jd["glasses"];
            Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.top] = (int)jd["top"];
            Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.bottom] = (int)jd["bottom"];
            Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.socks] = (int)jd["socks"];
            Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.shoes] = (int)jd["shoes"];
            Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.body] = (int)jd["body"];
            Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.hairColor] = (int)jd["hairColor"];
            Common.rivalUserInfo.countryCode = (string)jd["countryCode"];
            rivalCountryCode = (string)jd["countryCode"];

            isRecvData = true;
            // On receipt, this side takes number 1 and the rival number 2.
            myPlayerNo_GK = 1;
            rivalPlayerNo_GK = 2;

            // Updates slot 1 of the lobby's multiplayer menu with the rival's flag and name, then
            // calls EnterUserAIMatch; the flag texture path comes from the rival's country code.
            MultiMenuController mmc = MainLobbyManager._instance.mainMenuGroups[(int)MainMenu.MULTI].GetComponent<MultiMenuController>();
            mmc.playerFlags[1].gameObject.SetActive(true);
            mmc.playerNameLabels[1].text = Common.rivalUserInfo.userUUID;
            mmc.playerFlags[1].mainTexture = Common.ResourceLoad("Graphics/Texture/WorldFlags/" + CountryCodeDatabase.GetNationalFlagName(rivalCountryCode), FileType.prefab, true) as Texture;
            mmc.EnterUserAIMatch();
        }
        else
        {
            // Any other header calls its registered handler with the full JSON string.
            packetEventHandlers[EnumUtil<PacketHeader>.Parse(jd["header"].ToString())](datas);
        }
    }

    /// <summary>
    /// Serializes the object's fields with LitJson, encodes the result as UTF-8 and sends it
    /// reliably to all participants through the Google Play plugin; the Game Center handlers also
    /// send through this path.
    /// </summary>
    public void SendPacket<T>(T packetBase)
    {
        if (!isConnected || Common.isMultiAIStart) return;

        if (!isFindingMatch)
        {
            LeaveRoom();
            return;
        }


		string jsonData = LitJson.JsonMapper.ToJson (packetBase);

        UTF8Encoding encoding = new UTF8Encoding();
		Singleton<GooglePlayRTM>.Instance.SendDataToAll(encoding.GetBytes(jsonData), GP_RTM_PackageType.RELIABLE);
    }

    void FixedUpdate()
    {


    }

    /// <summary>
    /// message handler: We successfully accepted match recipients
    /// </summary>
    /// <param name="math">Match type.</param>
    /// <param name="invite">Invite.</param>
    void HandleActionPlayerAcceptedInvitation (GK_MatchType math, GK_Invite invite) {
        ISN_Logger.Log("HandleActionPlayerAcceptedInvitation", LogType.Log);
        // Accepting an invitation starts the match from that invite.
        Singleton<GameCenter_RTM>.Instance.StartMatchWithInvite(invite, true);
    }
    
    /// <summary>
    /// message handler: We requested match with recipients and recepient accepted the incitation
    /// </summary>
    /// <param name="matchType">Match type.</param>
    /// <param name="recepientIds">Recepient Ids.</param>
    /// <param name="recepients">Recepients.</param>
    void HandleActionPlayerRequestedMatchWithRecipients (GK_MatchType matchType, string[] recepientIds, GK_Player[] recepients) {
            ISN_Logger.Log("inictation received", LogType.Log);
            // Only a turn-based request opens the native matchmaker, with minimum and maximum both
            // equal to the number of recipients.
            if (matchType == GK_MatchType.TurnBased) {
            const string inviteMessage = "Come play with me, bro.";
            Singleton<GameCenter_RTM>.Instance.FindMatchWithNativeUI(recepientIds.Length, recepientIds.Length, inviteMessage, recepientIds);

        }
    }
    
    /// <summary>
    /// message handler: Player state changed.
    /// </summary>
    void HandleActionPlayerStateChanged (GK_Player player, GK_PlayerConnectionState state, GK_RTM_Match match) {
        ISN_Logger.Log("=============== Player State Changed =============== : " + state, LogType.Log);
        if (Common.isMultiAIStart) return;
        // Connected is acted on only when the stored state was not already Connected; it then
        // raises OnConnectedRival and sends this player's info once. Disconnected is acted on only
        // from Connected or Unknown, so a repeated disconnect fires once. Other states are
        // ignored.
        switch (state) {
            case GK_PlayerConnectionState.Connected:
                if(this.state != GK_PlayerConnectionState.Connected)
                {
                    this.state = state;

                    isConnected = true;
                    OnConnectedRival();

                    SendPlayerInfo_ios();
                }
                break;
                
            case GK_PlayerConnectionState.Disconnected:
                if (this.state == GK_PlayerConnectionState.Connected || this.state == GK_PlayerConnectionState.Unknown)
                {
                    this.state = state;

                    OnDisconnectedRival();
                    isConnected = false;
                }
                break;
        }
        ISN_Logger.Log("Player State Changed " + player.Alias + " state: " + state.ToString() + "\n" +
            "  ExpectedPlayerCount: " + match.ExpectedPlayerCount, LogType.Log);
        
    }
    
    /// <summary>
    /// message handler: Match Started
    /// </summary>
    void HandleActionMatchStarted (GK_RTM_MatchStartedResult result) {
        ISN_Logger.Log("=============== Match Started =============== : " + result, LogType.Log);
        if (Common.isMultiAIStart) return;
        
            // Success marks the match as connected and started; a failure clears both flags only
            // when both were set.
            if (result.IsSucceeded) {
            isConnected = true;
            isMatchStarted = true;
            ISN_Logger.Log ("Match Started let's play now\n" + "  Others players count: " + result.Match.Players.Count, LogType.Log);

        } else {
            if (isConnected && isMatchStarted)
            {
                isConnected = false;
                isMatchStarted = false;
            }
                

            ISN_Logger.Log ("Match Started Error : " + result.Error.Message, LogType.Log);
           
        }
    }
    
    
    /// <summary>
    /// message handler: We received the event.
    /// </summary>
    void HandleActionDataReceived (GK_Player player, byte[] data) {
		// Game Center receive path: it mirrors OnGCDataReceived but first checks for a "header"
		// key. It logs unknown headers instead of dispatching them, and flags isGetRivalData
		// instead of updating the lobby.
		if (!isConnected || Common.isMultiAIStart) return;

        if(!isFindingMatch)
        {
			LeaveRoom();
			return;
        }

        UTF8Encoding encoding = new UTF8Encoding();
		string parseData = encoding.GetString(data);

        JsonData jd = JsonMapper.ToObject(parseData);
        if (ClientUtil.JsonDataContainsKey(jd, "header"))
        {
            if (EnumUtil<PacketHeader>.Parse(jd["header"].ToString()) == PacketHeader.SendPlayerInfo)
            {
                if (isRecvData == true) return;

                if (Common.rivalUserInfo == null)
                    Common.rivalUserInfo = new UserInfo();
                Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.ball] = (int)jd["ball"];
                Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.hair] = (int)jd["hair"];
                Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.glasses] = (int)jd["glasses"];
                Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.top] = (int)jd["top"];
                Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.bottom] = (int)jd["bottom"];
                Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.socks] = (int)jd["socks"];
                Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.shoes] = (int)jd["shoes"];
                Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.body] = (int)jd["body"];
                Common.rivalUserInfo.equipItemIndexs[(int)DressupGroups.hairColor] = (int)jd["hairColor"];
                Common.rivalUserInfo.countryCode = (string)jd["countryCode"];
                rivalCountryCode = (string)jd["countryCode"];

                isRecvData = true;
                myPlayerNo_GK = 1;
                rivalPlayerNo_GK = 2;

				// Set only on this path; the Google Play path updates the lobby menu directly.
				isGetRivalData = true;
            }
            else
            {
                if (packetEventHandlers.ContainsKey(EnumUtil<PacketHeader>.Parse(jd["header"].ToString())))
                    packetEventHandlers[EnumUtil<PacketHeader>.Parse(jd["header"].ToString())](parseData);
                else
                    ISN_Logger.Log("not found packetHeader : " + jd["header"], LogType.Log);
            }
        }
        else
            ISN_Logger.Log("not found packetHeader", LogType.Log);

        ISN_Logger.Log("Data received player ID: " + player.Id + " \n" + " data: " + parseData, LogType.Log);
    }
    
    /// <summary>
    /// message handler: Match Failed
    /// </summary>
    void HandleActionMatchFailed (SA.Common.Models.Error error) {
		// Failures are ignored while not connected or in AI match mode; otherwise the room is
		// left.
		if (!isConnected || Common.isMultiAIStart) return;
        LeaveRoom();
        ISN_Logger.Log ("Match Failed: " + error.Message, LogType.Log);
    }

    /// <summary>
    /// Builds the packet from the main user's nine equip slots and country code, with the header as
    /// the enum name so the receiver can parse it back. isSendData limits this to one send.
    /// </summary>
    public void SendPlayerInfo_ios()
    {
		if (isSendData) return;

        Packet_PlayerInfo packetPlayerInfo = new Packet_PlayerInfo();
        packetPlayerInfo.header = PacketHeader.SendPlayerInfo.ToString();
        packetPlayerInfo.ball = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.ball];
        packetPlayerInfo.hair = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.hair];
        packetPlayerInfo.glasses = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.glasses];
        packetPlayerInfo.top = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.top];
        packetPlayerInfo.bottom = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.bottom];
        packetPlayerInfo.socks = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.socks];
        packetPlayerInfo.shoes = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.shoes];
        packetPlayerInfo.body = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.body];
        packetPlayerInfo.hairColor = Common.mainUserInfo.equipItemIndexs[(int)DressupGroups.hairColor];
        packetPlayerInfo.countryCode = Common.mainUserInfo.countryCode;
        SendPacket<Packet_PlayerInfo>(packetPlayerInfo);

        isSendData = true;
    }

    public bool isMyWin = false;
    /// <summary>
    /// One slot per turn, each -1 until a result is stored; ResetBattleInfo refills them with -1.
    /// </summary>
    public int[] turnWinInfo = new int[] { -1, -1, -1 };
    public int bettingPrice;
}

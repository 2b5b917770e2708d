// Stand-in for the sign-in, game-service and real-time multiplayer plugins: a local player, recorded achievements, scores and saved games, nobody to match.
using System;
using System.Collections.Generic;
using UnityEngine;
using SA.Common.Models;
using SA.Common.Pattern;

namespace SA.Common.Pattern
{
    /// <summary>One kept instance of T, made on first use on its own object.</summary>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    _instance = go.AddComponent<T>();
                    DontDestroyOnLoad(go);
                }
                return _instance;
            }
        }
    }
}

namespace SA.Common.Models
{
    public class Error
    {
        public int Code { get; private set; }
        public string Message { get; private set; }

        public Error(int code, string message)
        {
            Code = code;
            Message = message;
        }
    }
}

public static class ISN_Logger
{
    public static void Log(string message, LogType logType = LogType.Log)
    {
        Debug.Log(message);
    }
}

public enum UM_ConnectionState { DISCONNECTED, CONNECTED }

public class UM_Result
{
    public bool IsSucceeded { get; private set; }

    public UM_Result(bool succeeded) { IsSucceeded = succeeded; }
}

public class UM_Achievement
{
    public string id, IOSId, AndroidId;
}

public class UM_Leaderboard
{
    public string id, IOSId, AndroidId;
}

/// <summary>Signs in at once as the local player; keeps unlocked achievements, best scores and saved games.</summary>
public class UM_GameServiceManager : Singleton<UM_GameServiceManager>
{
    public static Action OnPlayerDisconnected = delegate { };
    public static Action<UM_Result> ActionAchievementsInfoLoaded = delegate { };

    public UM_ConnectionState ConnectionSate { get; private set; }
    public readonly List<string> unlockedAchievements = new List<string>();
    public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    /// <summary>The signed-in player's saved games by slot name.</summary>
    public readonly Dictionary<string, string> savedGames = new Dictionary<string, string>();

    public void Connect()
    {
        if (ConnectionSate == UM_ConnectionState.CONNECTED)
            return;
        ConnectionSate = UM_ConnectionState.CONNECTED;
        Debug.Log("Game service: signed in as " + Singleton<GooglePlayManager>.Instance.player.name);
        ActionAchievementsInfoLoaded(new UM_Result(true));
    }

    public void Disconnect()
    {
        ConnectionSate = UM_ConnectionState.DISCONNECTED;
        Debug.Log("Game service: signed out");
    }

    public void UnlockAchievement(string id)
    {
        if (!unlockedAchievements.Contains(id))
            unlockedAchievements.Add(id);
    }

    public int GetAchievementProgressInSteps(string id)
    {
        return unlockedAchievements.Contains(id) ? 1 : 0;
    }

    public void ResetAchievements()
    {
        unlockedAchievements.Clear();
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        long best;
        if (!scores.TryGetValue(leaderboardId, out best) || score > best)
            scores[leaderboardId] = score;
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("Achievements UI: unlocked [" + string.Join(", ", unlockedAchievements) + "]");
    }

    public void ShowLeaderBoardsUI()
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, long> pair in scores)
            lines.Add(pair.Key + " = " + pair.Value);
        Debug.Log("Leaderboards UI: [" + string.Join(", ", lines) + "]");
    }
}

/// <summary>The signed-in player; there is no photo to load.</summary>
public class GooglePlayerTemplate
{
    public Action<Texture2D> BigPhotoLoaded = delegate { };

    public string name { get { return "Player"; } }

    public void LoadImage() { }
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    public GooglePlayerTemplate player { get; } = new GooglePlayerTemplate();
}

public enum GP_GamesStatusCodes { OK }
public enum GP_RTM_PackageType { RELIABLE }
// ROOM_STATUS_DELETED: no room.
public enum GP_RTM_RoomStatus { ROOM_VARIANT_DEFAULT, ROOM_STATUS_AUTO_MATCHING, ROOM_STATUS_ACTIVE, ROOM_STATUS_DELETED }

public class GP_Participant
{
    public string id, playerId, DisplayName;
    public Texture2D BigPhoto;

    public void LoadBigPhoto() { }
}

public class GP_RTM_Room
{
    public List<GP_Participant> participants = new List<GP_Participant>();
    public GP_RTM_RoomStatus status = GP_RTM_RoomStatus.ROOM_STATUS_DELETED;
}

public class GP_RTM_Result
{
    public GP_GamesStatusCodes status;
}

public class GP_RTM_Network_Package
{
    public string participantId;
    public byte[] buffer;
}

/// <summary>Matchmaking with nobody else online: the room waits in auto-matching with only the local player.</summary>
public class GooglePlayRTM : Singleton<GooglePlayRTM>
{
    public static Action<GP_GamesStatusCodes> ActionRoomCreated = delegate { };
    public static Action<GP_GamesStatusCodes> ActionRoomConnected = delegate { };
    public static Action<GP_GamesStatusCodes> ActionJoinedRoom = delegate { };
    public static Action<GP_RTM_Result> ActionLeftRoom = delegate { };
    public static Action<string[]> ActionPeersConnected = delegate { };
    public static Action<string[]> ActionPeersDisconnected = delegate { };
    public static Action<GP_RTM_Room> ActionRoomUpdated = delegate { };
    public static Action ActionRoomAutomatching = delegate { };
    public static Action<GP_RTM_Network_Package> ActionDataRecieved = delegate { };

    public GP_RTM_Room currentRoom { get; private set; } = new GP_RTM_Room();
    public void SetVariant(int variant) { }

    public void FindMatch(int minPlayers, int maxPlayers)
    {
        string name = Singleton<GooglePlayManager>.Instance.player.name;
        currentRoom = new GP_RTM_Room { status = GP_RTM_RoomStatus.ROOM_STATUS_AUTO_MATCHING };
        currentRoom.participants.Add(new GP_Participant { id = "p_local", playerId = "local", DisplayName = name });
        ActionRoomCreated(GP_GamesStatusCodes.OK);
        ActionRoomAutomatching();
    }

    public void LeaveRoom() { RoomInit(); }

    public void RoomInit() { currentRoom = new GP_RTM_Room(); }

    // Nobody else is in the room to receive it.
    public void SendDataToAll(byte[] data, GP_RTM_PackageType sendType) { }
}

public class GK_Invite { }
public enum GK_MatchType { TurnBased }
public enum GK_PlayerConnectionState { Unknown, Connected, Disconnected }

public class GK_Player
{
    public string Id, Alias;
    public Texture2D BigPhoto;
}

public class GK_RTM_Match
{
    public int ExpectedPlayerCount;
    public List<GK_Player> Players = new List<GK_Player>();
}

public class GK_RTM_MatchStartedResult
{
    public bool IsSucceeded;
    public Error Error;
    public GK_RTM_Match Match;
}

public class GK_UserPhotoLoadResult
{
    public bool IsSucceeded;
}

public static class GameCenterManager
{
    public static GK_Player Player { get; } = new GK_Player();
}

// Nobody to match or invite.
public class GameCenter_RTM : Singleton<GameCenter_RTM>
{
    public void FindMatchWithNativeUI(int minPlayers, int maxPlayers, string msg, string[] playersToInvite) { Debug.Log("Game Center match UI: " + msg); }

    public void StartMatchWithInvite(GK_Invite invite, bool useNativeUI) { }
}

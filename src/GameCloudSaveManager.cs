// The game's cloud save: keeps the profile in the signed-in game service's saved-game slot and reports back by method name.
using System;
using UnityEngine;

public class GameCloudSaveManager : MonoBehaviour
{
    const string Slot = "Userinfo";
    static GameCloudSaveManager _instance;

    public static GameCloudSaveManager Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType<GameCloudSaveManager>();
                if (!_instance)
                {
                    GameObject container = new GameObject("GameCloudSaveManager");
                    _instance = container.AddComponent<GameCloudSaveManager>();
                    DontDestroyOnLoad(container);
                }
            }
            return _instance;
        }
    }

    static bool IsConnected
    {
        get { return UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED; }
    }

    /// <summary>Saves the profile with the save time; calls back once with the result text (a receiver without a parameter ignores it).</summary>
    public void SaveToCloud(GameObject target, string callbackName, bool withResult)
    {
        string result = LocalizationText.GetLocalizeTextByKey("SYSTEM_MSG_GooglePlayUnableConnect");
        if (IsConnected)
        {
            Common.mainUserInfo.SetSaveDateTime(DateTime.UtcNow);
            Common.mainUserInfo.SaveData();
            UM_GameServiceManager.Instance.savedGames[Slot] = Serializer.ObjectToStringSerialize(Common.mainUserInfo);
            result = LocalizationText.GetLocalizeTextByKey("UI_CloudGameSaveComplete");
        }
        target.SendMessage(callbackName, result, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Puts the saved profile back in place when there is one; calls back once, as SaveToCloud does.</summary>
    public void LoadFromCloud(GameObject target, string callbackName)
    {
        string result = IsConnected ? string.Empty : LocalizationText.GetLocalizeTextByKey("SYSTEM_MSG_GooglePlayUnableConnect");
        string saved;
        if (IsConnected && UM_GameServiceManager.Instance.savedGames.TryGetValue(Slot, out saved))
        {
            Common.mainUserInfo = Serializer.Deserialize<UserInfo>(saved);
            Common.mainUserInfo.SaveData();
            if (MainLobbyManager._instance != null)
                MainLobbyManager._instance.UpdateGoldCashMenu();
        }
        target.SendMessage(callbackName, result, SendMessageOptions.DontRequireReceiver);
    }
}

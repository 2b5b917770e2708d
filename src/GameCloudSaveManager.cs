// The game's cloud save: keeps a copy of the profile under its own protected key and reports back by method name.
using System;
using UnityEngine;

public class GameCloudSaveManager : MonoBehaviour
{
    const string CloudKey = "CloudUserinfo";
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

    /// <summary>Stores the profile with the save time; calls back once, with a result text when withResult.</summary>
    public void SaveToCloud(GameObject target, string callbackName, bool withResult)
    {
        Common.mainUserInfo.SetSaveDateTime(DateTime.UtcNow);
        Common.mainUserInfo.SaveData();
        EncryptedPlayerPrefs.SetString(CloudKey, Serializer.ObjectToStringSerialize(Common.mainUserInfo));

        if (withResult)
            target.SendMessage(callbackName, LocalizationText.GetLocalizeTextByKey("UI_CloudGameSaveComplete"), SendMessageOptions.DontRequireReceiver);
        else
            target.SendMessage(callbackName, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Replaces the profile with the stored copy when there is one; calls back once.</summary>
    public void LoadFromCloud(GameObject target, string callbackName)
    {
        string saved = EncryptedPlayerPrefs.GetString(CloudKey);
        if (saved.Length > 0)
        {
            Common.mainUserInfo = Serializer.Deserialize<UserInfo>(saved);
            Common.mainUserInfo.SaveData();
        }
        target.SendMessage(callbackName, SendMessageOptions.DontRequireReceiver);
    }
}

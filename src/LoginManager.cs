// The game's sign-in flow for the game service; reports back to a GameObject by method name.
using UnityEngine;

public class LoginManager : MonoBehaviour
{
    static LoginManager _instance;

    public static LoginManager Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = FindObjectOfType<LoginManager>();
                if (!_instance)
                {
                    GameObject container = new GameObject("LoginManager");
                    _instance = container.AddComponent<LoginManager>();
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

    public void Initialize()
    {
        if (!IsConnected)
            UM_GameServiceManager.Instance.Connect();
    }

    /// <summary>Signs in if needed, hides loadingObject, then calls callbackName on target (on failure only when callOnFail).</summary>
    public void LoginCheck(GameObject loadingObject, GameObject target, string callbackName, bool callOnFail)
    {
        if (!IsConnected)
            UM_GameServiceManager.Instance.Connect();
        if (loadingObject != null)
            loadingObject.SetActive(false);
        if (target != null && (IsConnected || callOnFail))
            target.SendMessage(callbackName, SendMessageOptions.DontRequireReceiver);
    }

    public void LogOut(GameObject loadingObject, GameObject target, string callbackName)
    {
        UM_GameServiceManager.Instance.Disconnect();
        if (loadingObject != null)
            loadingObject.SetActive(false);
        if (target != null)
            target.SendMessage(callbackName, SendMessageOptions.DontRequireReceiver);
    }
}

// The game's sign-in flow for the game service; reports back to a GameObject by method name.
using System.Collections;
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

    public void Initialize()
    {
        if (UM_GameServiceManager.Instance.ConnectionSate != UM_ConnectionState.CONNECTED)
            UM_GameServiceManager.Instance.Connect();
    }

    /// <summary>Signs in if needed with loadingObject shown, then hides it and calls callbackName on target, signed in or not (the callbacks check).</summary>
    public void LoginCheck(GameObject loadingObject, GameObject target, string callbackName, bool callOnFail)
    {
        StartCoroutine(Run(loadingObject, target, callbackName, true));
    }

    public void LogOut(GameObject loadingObject, GameObject target, string callbackName)
    {
        StartCoroutine(Run(loadingObject, target, callbackName, false));
    }

    IEnumerator Run(GameObject loadingObject, GameObject target, string callbackName, bool signIn)
    {
        if (loadingObject != null)
            loadingObject.SetActive(true);
        yield return null;
        if (!signIn)
            UM_GameServiceManager.Instance.Disconnect();
        else if (UM_GameServiceManager.Instance.ConnectionSate != UM_ConnectionState.CONNECTED)
            UM_GameServiceManager.Instance.Connect();
        if (loadingObject != null)
            loadingObject.SetActive(false);
        if (target != null)
            target.SendMessage(callbackName, SendMessageOptions.DontRequireReceiver);
    }
}

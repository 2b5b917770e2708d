/*
 * Gates entry behind a GDPR consent screen, in the intro scene or from settings, and ends by
 * calling the onAgree callback it is handed. Initialize waits briefly, shows a loading UI and then
 * calls PassGDPR, which hides the loading UI and both consent panels and runs onAgree without
 * asking; OnStartGDPRCheck is the call that opens a consent panel. On that panel, agreeing stores
 * isAgreeGDPR and runs onAgree, while disagreeing quits at once in the intro or opens a quit
 * confirmation in settings. The isIntro flag, set by both entry calls, steers OnDisagree and the
 * Escape handling in Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GDPRController : MonoBehaviour
{
    public UILabel debugLabel;

    public GameObject introGDPRCheckObject;
    public GameObject settingGDPRCheckObject;
    public GameObject settingGDPRAppCloseObject;
    public GameObject loadingUI;
    public GameObject introCloseButton;
    public GameObject settingCloseButton;

    /// <summary>
    /// Run by both OnAgrre and PassGDPR; when null it is simply skipped.
    /// </summary>
    public System.Action onAgree;
    public bool isIntro = false; // 인트로 싱에서만 true        

    private string[] gdprCountryCodes = new string[]
    {
        "gr", //그리스
        "nl", //네덜란드
        "dk", //덴마크
        "de", //독일
        "lv", //라트비아
        "ro", //루마니아
        "lu", //룩셈부르크
        "lt", //리투아니아
        "mt", //몰타
        "be", //벨기에
        "bg", //불가리아
        "se", //스웨덴
        "es", //스페인
        "sk", //슬로바키아
        "si", //슬로베니아
        "ie", //아일랜드
        "ee", //에스토니아
        "gb", //영국        

        "at", //오스트리아
        "it", //이탈리아
        "cz", //체코
        "hr", //크로아티아
        "cy", //키프로스
        "pt", //포르투갈
        "pl", //폴라드

        "fr", //프랑스
        "fi", //핀란드
        "hu", //헝가리
        "is", //아이스란드
        "li", //리히텐슈타인
        "no", //노르웨이
    };

    /// <summary>
    /// Every panel and the debug label start hidden, so nothing shows until OnStartGDPRCheck; all
    /// four references must be assigned or Awake throws.
    /// </summary>
    void Awake()
    {
        debugLabel.gameObject.SetActive(false);
        introGDPRCheckObject.SetActive(false);
        settingGDPRCheckObject.SetActive(false);
        settingGDPRAppCloseObject.SetActive(false);
    }

    /// <summary>
    /// Must be run with StartCoroutine. The intro waits 1 second, other callers 0.1 seconds, before
    /// the loading UI appears.
    /// </summary>
    public IEnumerator Initialize(System.Action onAgree, bool isIntro)
    {
        this.onAgree = onAgree;
        this.isIntro = isIntro;
        if (isIntro)
        {
            yield return new WaitForSeconds(1.0f);                
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }        

        // 로딩UI 
        if (MainLobbyManager._instance != null)
        {
            // When a lobby manager instance exists, its loading UI is used and this controller's
            // own loadingUI is left untouched; every show and hide in this class makes the same
            // choice, so they pair up.
            MainLobbyManager._instance.loadingUI.SetActive(true);
        }
        else
        {
            loadingUI.SetActive(true);
        }

        // PassGDPR hides the loading UI again in the same call, so it is switched on and off
        // within one frame before onAgree runs.
        PassGDPR();

        yield break;
    }

    /// <summary>
    /// Hides the loading UI and shows one consent panel, the intro one when isIntro is true and the
    /// settings one otherwise; it also overwrites isIntro, which later decides what OnDisagree
    /// does.
    /// </summary>
    public void OnStartGDPRCheck(bool isIntro)
    {
        this.isIntro = isIntro;

        // 로딩UI 
        if (MainLobbyManager._instance != null)
        {
            MainLobbyManager._instance.loadingUI.SetActive(false);
        }
        else
        {
            loadingUI.SetActive(false);
        }

        if (isIntro)
        {
            introGDPRCheckObject.SetActive(true);
            settingGDPRCheckObject.SetActive(false);
        }
        else
        {
            introGDPRCheckObject.SetActive(false);
            settingGDPRCheckObject.SetActive(true);
        }

        // Both close buttons are switched on whichever panel is shown.
        introCloseButton.SetActive(true);
        settingCloseButton.SetActive(true);
    }

    /// <summary>
    /// Hides whichever consent panel is showing, then saves isAgreeGDPR as true before running
    /// onAgree, so the choice is already stored by the time the callback runs.
    /// </summary>
    public void OnAgrre()
    {
        if (introGDPRCheckObject.activeInHierarchy)
        {
            introGDPRCheckObject.SetActive(false);
        }

        if (settingGDPRCheckObject.activeInHierarchy)
        {
            settingGDPRCheckObject.SetActive(false);
        }

        Prefs.SetBoolean(PrefsKeys.isAgreeGDPR, true);

        if (onAgree != null)
        {
            onAgree();
        }
    }

    /// <summary>
    /// In the intro a refusal quits through AppQuit, which also clears the stored consent; from
    /// settings it only opens the quit confirmation, which OnClickAppQuit or OnClickCloseAppQuit
    /// then resolves.
    /// </summary>
    public void OnDisagree()
    {
        if (isIntro)
        {
            // 메인으로 가지않고 바로 앱 종료 
            AppQuit();
        }        
        else
        {
            settingGDPRAppCloseObject.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the settings panel without saving anything or running onAgree.
    /// </summary>
    public void OnCloseSettingGDPRCheckObject()
    {
        if (settingGDPRCheckObject.activeInHierarchy)
        {
            settingGDPRCheckObject.SetActive(false);
        }
    }

    public void OnClickAppQuit()
    {
        AppQuit();
    }

    public void OnClickCloseAppQuit()
    {
        settingGDPRAppCloseObject.SetActive(false);
    }

    /// <summary>
    /// Unlike OnAgrre, this writes no preference; it only clears the loading UI and panels and runs
    /// onAgree, letting the player through without a new answer.
    /// </summary>
    public void PassGDPR()
    {
        // 로딩UI 
        if (MainLobbyManager._instance != null)
        {
            MainLobbyManager._instance.loadingUI.SetActive(false);
        }
        else
        {
            loadingUI.SetActive(false);
        }

        if (introGDPRCheckObject.activeInHierarchy)
        {
            introGDPRCheckObject.SetActive(false);
        }

        if (settingGDPRCheckObject.activeInHierarchy)
        {
            settingGDPRCheckObject.SetActive(false);
        }

        if (onAgree != null)
        {
            onAgree();
        }
    }

    public void OnClickLearnMoreButton()
    {
    }

    IEnumerator CheckEUWebServer()
    {
        string url = string.Empty;

        float timer = 0f;
        float timeOut = 3f;
        bool failed = false;
        bool isDone = false;

        WWW www = new WWW(url);

        // Android 무한대기 방지
        while (timer <= timeOut)
        {
            timer += Time.deltaTime;
            yield return null;

            if (www.isDone)
            {
                isDone = true;
                break;
            }
        }

        if (!isDone)
        {
            failed = true;
        }
        
        // add timeout, check network error
        if (failed || !string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("www.error=" + www.error);
            if (debugLabel.gameObject.activeInHierarchy)
            {
                debugLabel.text += "\nChecked EU Web Server WWW error OR TimeOut";
            }

            www.Dispose();

            // 네트워크 오류라면 지금은 GDPR 체크를 진행함
            Common.isGDPRCountry = true;
            Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, true);

            if (!Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false))
            {
                OnStartGDPRCheck(isIntro);
            }
            else
            {
                PassGDPR();
            }
            yield break;
        }

        if (debugLabel.gameObject.activeInHierarchy)
        {
            debugLabel.text += "\nChecked EU Web Server : " + www.text;
        }
        
        if (www.text == "Y")
        {
            Common.isGDPRCountry = true;
            Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, true);

            if (!Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false))
            {
                OnStartGDPRCheck(isIntro);
            }
            else
            {
                PassGDPR();
            }
        }
        else
        {
            Common.isGDPRCountry = false;
            Prefs.SetBoolean(PrefsKeys.is_GDPR_EU_Country, false);
            PassGDPR();
        }

        www.Dispose();
    }

    /// <summary>
    /// Handles the back key only when isIntro is true; in settings Escape does nothing here.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // 인트로
            if (isIntro)
            {
                // A visible loading UI, the lobby's or this controller's own, swallows the key.
                if (MainLobbyManager._instance != null &&  MainLobbyManager._instance.loadingUI.gameObject.activeInHierarchy)
                {
                    // 로딩창이 떠잇는 상태에서의 이벤트 호출 차단
                    return;
                }

                // 자체 로딩 UI 
                if (loadingUI.gameObject.activeInHierarchy)
                {
                    // 로딩창이 떠잇는 상태에서의 이벤트 호출 차단
                    return;
                }

                // An open DialogController takes the back key first; only with no dialog and the
                // intro panel showing does Escape quit the app, with a back sound.
                DialogController dialog = FindObjectOfType<DialogController>();
                if (dialog != null)
                {
                    dialog.AndroidBackKey();
                }
                else
                {
                    if (introGDPRCheckObject.activeInHierarchy)
                    {
                        SoundManager.Instance.PlaySFX("sys_back_button");
                        AppQuit();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The quit runs as a coroutine on this component, so this object has to stay active through
    /// its half-second wait.
    /// </summary>
    public void AppQuit()
    {
        StartCoroutine(OnConfirmAppQuit());
    }

    IEnumerator OnConfirmAppQuit()
    {
        // Any quit through this path stores consent as false, so an earlier agreement is dropped.
        Prefs.SetBoolean(PrefsKeys.isAgreeGDPR, false);

        // 로딩UI            
        if (MainLobbyManager._instance != null)
        {
            MainLobbyManager._instance.loadingUI.SetActive(true);
        }
        else
        {
            loadingUI.SetActive(true);
        }
        // The loading UI stays up for 0.5 seconds of scaled time before it is hidden again.
        yield return new WaitForSeconds(0.5f);

        if (MainLobbyManager._instance != null)
        {
            MainLobbyManager._instance.loadingUI.SetActive(false);
        }
        else
        {
            loadingUI.SetActive(false);
        }

        // 종료 

        // Find all instantiated threads relating to the current process
        foreach (System.Diagnostics.ProcessThread pt in System.Diagnostics.Process.GetCurrentProcess().Threads)
        {
            pt.Dispose();
        }

        System.Diagnostics.Process.GetCurrentProcess().Kill();
        Application.Quit();
    }
}

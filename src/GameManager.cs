/*
 * Keeps one scene-persistent GameManager holding session-wide state: device and default language,
 * cross-promotion banner data and the interstitial ad count. Awake sets up the language and
 * country data, and GameRestart resets the ad state and game database before returning to the
 * Intro scene.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    private static GameManager _instance;
    public static GameManager Instance
    {
        get
        {
            if (null == _instance)
            {
                // Reuses a GameManager already present in a scene; only one created below gets
                // DontDestroyOnLoad.
                _instance = FindObjectOfType(typeof(GameManager)) as GameManager;
                if (!_instance)
                {
                    GameObject go = new GameObject();
                    go.name = "GameManager";
                    _instance = go.AddComponent(typeof(GameManager)) as GameManager;
                    DontDestroyOnLoad(go);
                }
            }

            return _instance;
        }
    }

    public LanguageType deviceLanguage;
    public LanguageType defalutLanguage;
    public bool crossPromotionBannerShowed;
    public Texture2D crossPromotionBannerImage;
    public string crossPromotionBannerImage_url = string.Empty;
    public string crossPromotionBannerLink_url = string.Empty;
    public bool isFirstShowMoreGame;
    public int showedInterstitialAdCount;
    public MainMenu jumpSelectedLobbyMenuType;

    private void Awake()
    {
        this.deviceLanguage = Common.GetDeviceLang();
        this.defalutLanguage = Common.GetSystemLanguage();

        CountryCodeDatabase.Initialize();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Starts at MainMenu.SIZE rather than any concrete menu value.
        this.jumpSelectedLobbyMenuType = MainMenu.SIZE;
    }

    public void GameRestart()
    {
        AdMobMediationManager.Instance.DestroyBanner();
        this.showedInterstitialAdCount = 0;

        // Clears the database tables so the data can be loaded again without duplicate-key errors.
        GameDataBase.GetInstance().Initialize();
        this.defalutLanguage = Common.GetSystemLanguage();

        Application.LoadLevel( "Intro" );
    }
}

using UnityEngine;

public class PlatformToolsManager : MonoBehaviour {

	/// <summary>
	/// _instance is set only by the getter, so a copy placed in a scene is never returned.
	/// </summary>
	private static PlatformToolsManager _instance;

	public static PlatformToolsManager Instance
	{
		get
		{
			// Created on first access and kept across scene loads with DontDestroyOnLoad.
			if (_instance == null)
			{
				var managerObject = new GameObject ("PlatformToolsManager");
				_instance = managerObject.AddComponent<PlatformToolsManager> ();
				_instance.Initialize ();
				DontDestroyOnLoad (managerObject);
			}

			return _instance;
		}
	}

	public string clientVersion = string.Empty;
	public string clientVersionCode = string.Empty;
	public bool isiPhoneXDevice = false;

	/// <summary>
	/// Initialize
	/// </summary>
	public void Initialize () {
		clientVersion = GetAppBundleVersion ();
		clientVersionCode = GetAppBuildCode ();
	}

	/// <summary>
	/// Returns the app bundle version.
	/// </summary>
	/// <returns>The app version.</returns>
	public string GetAppBundleVersion () {
		// This is the version string from Unity's player settings.
		return UnityEngine.Application.version;
	}

	/// <summary>
	/// Returns the app build code.
	/// </summary>
	/// <returns>The app version code.</returns>
	public string GetAppBuildCode () {
		return string.Empty;
	}
		
	/// <summary>
	/// Returns the app bundle identifier.
	/// </summary>
	/// <returns>The bundl identifier.</returns>
	public string GetAppBundleIdentifier () {
		return string.Empty;
	}

	/// <summary>
	/// If the application is installed return true.
	/// </summary>
	/// <returns><c>true</c>, if installed <c>false</c> otherwise.</returns>
	/// <param name="bundleID">Bundle I.</param>
	public bool IsAppInstalled ( string bundleID ) {
		AndroidJavaObject param = null;

		bool installed = false;

		return installed;
	}

	/// <summary>
	/// Returns the device UUID.
	/// </summary>
	/// <returns>The device UU.</returns>
	public string GetDeviceUUID () {
		string deviceUUID = SystemInfo.deviceUniqueIdentifier;

		return deviceUUID;
	}

	/// <summary>
	/// Gets the current language.
	/// </summary>
	/// <returns>The current language.</returns>
	public static string GetCurrentLanguage () {
		string deviceLanguageCode = string.Empty;

		return deviceLanguageCode;
	}

	public void OpenMoregame()
	{
		string url = GameDataBase.GetInstance().moreGameURL;
		Application.OpenURL(url);
	}

	public static string GetDeviceModelName()
	{
		return string.Empty;
	}

	public string GetGDPRCoumtryCode()
	{
		return string.Empty;
	}
}

/*
 * Gives the rest of the program one shared, scene-surviving object for ad calls, but what the code
 * here actually does is limited to that access and to logging. Callers reach it through Instance,
 * which reuses a manager already in the loaded scenes or creates one on a new GameObject. The
 * load, show, close and destroy methods for banners, interstitials and rewarded video have no
 * effect. The coroutines finish on their first step. Only HideBanner and a subset of the event
 * handlers do anything, and that is writing a line to the Unity log.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdMobMediationManager : MonoBehaviour
{
	/// <summary>
	/// Outcome type passed as the first argument of resultCallback, together with a string.
	/// </summary>
	public enum AdsResult
	{
		LoadFail,
		Rewarded,
		Closed
	}

	/// <summary>
	/// Lazily filled cache behind Instance; no other member of this class assigns it.
	/// </summary>
	private static AdMobMediationManager _instance = null;

	private int stansAssetBaanerId;

	private bool isShowStansAssetBaaner;

	private float timer;

	private int waitingTime;

	private string bannerId = string.Empty;

	private string vidioAdLoadFailMsg = string.Empty;

	private bool isInitialized;

	/// <summary>
	/// Rewarded-video outcome callback, taking an AdsResult and a string.
	/// </summary>
	private Action<AdsResult, string> resultCallback;

	private Action closeCallback;

	private string _strAdSmallBannerUnitID_Adx = string.Empty;

	private string _strAdSmallBannerUnitID = string.Empty;

	private string _strAdMiddleBannerUnitID = string.Empty;

	private string _strAdInterstitialUnitID_Adx = string.Empty;

	private string _strAdInterstitialUnitID = string.Empty;

	private string _strAdRewardedUnitID = string.Empty;

	public bool isPlayInterstitial;

	public bool isLoadedInterstitial;

	public bool isInterstitialLoading;

	private bool isPlayReward;

	private bool isRewardVideoLoadStart;

	private bool isRewardVideoLoadLoaded;

	public bool IsPlayingBGM;

	public bool IsPlayingSFX;

	/// <summary>
	/// Never returns null: it finds an existing component or builds a new one, then caches it in
	/// _instance for later calls.
	/// </summary>
	public static AdMobMediationManager Instance
	{
		get
		{
			// Unity overloads == for its objects, so a destroyed manager also compares equal to
			// null here and triggers a fresh lookup instead of being returned.
			if (null == _instance)
			{
				// Searches the loaded scenes first, so a manager placed in a scene is reused
				// before a new one is created.
				_instance = (UnityEngine.Object.FindObjectOfType(typeof(AdMobMediationManager)) as AdMobMediationManager);
				if (!_instance)
				{
					GameObject container = new GameObject("AdMobMediationManager");
					_instance = (container.AddComponent(typeof(AdMobMediationManager)) as AdMobMediationManager);
					// Only the container created here is kept across scene loads. A manager found
					// by FindObjectOfType is not marked, so it is destroyed with its scene and the
					// next access searches again.
					UnityEngine.Object.DontDestroyOnLoad(container);
				}
			}
			return _instance;
		}
	}

	public void Initialize()
	{
	}

	public void LoadBannerAdx()
	{
	}

	public void LoadBanner()
	{
	}

	public void HideBanner()
	{
		UnityEngine.Debug.Log("Hide Banner.");
	}

	public void DestroyBanner()
	{
	}

	public void LoadInterstitialAdx()
	{
	}

	public void ShowInterstitialAdx(Action closeCallback)
	{
	}

	public void OnCloseInterstitialAdx(object sender = null, EventArgs args = null)
	{
	}

	/// <summary>
	/// Ends on its first step, so starting it as a coroutine completes immediately without waiting
	/// a frame.
	/// </summary>
	public IEnumerator CloseInterstitialAdx()
	{
		yield break;
	}

	public void LoadInterstitial()
	{
	}

	public void ShowInterstitial(Action closeCallback)
	{
	}

	public void OnCloseInterstitial(object sender = null, EventArgs args = null)
	{
	}

	public IEnumerator CloseInterstitial()
	{
		yield break;
	}

	public void HandleBannerFailedToLoadAdx()
	{
	}

	public void HandleAdLoadedAdx(object sender, EventArgs args)
	{
	}

	public void HandleAdOpenedAdx(object sender, EventArgs args)
	{
	}

	public void HandleAdClosedAdx(object sender, EventArgs args)
	{
	}

	public void HandleAdLeftApplicationAdx(object sender, EventArgs args)
	{
	}

	public void HandleBannerFailedToLoad()
	{
	}

	public void HandleAdLoaded(object sender, EventArgs args)
	{
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		// String concatenation calls ToString on args; a null args adds nothing to the message
		// instead of throwing.
		UnityEngine.Debug.Log("HandleAdOpened event received : " + args);
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log("HandleAdLeftApplication event received");
	}

	public void HandleNativeExpressAdLoaded(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log("HandleNativeExpressAdAdLoaded event received");
	}

	public void HandleNativeExpressAdOpened(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log("HandleNativeExpressAdAdOpened event received");
	}

	public void HandleNativeExpressAdClosed(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log("HandleNativeExpressAdAdClosed event received");
	}

	public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log("HandleNativeExpressAdAdLeftApplication event received");
	}

	public void HandleInterstitialLoadedAdx(object sender, EventArgs args)
	{
	}

	public void HandleInterstitialOpenedAdx(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log("HandleInterstitialOpened event received Adx : " + args);
	}

	public void HandleInterstitialClosedAdx(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log("HandleInterstitialClosed event received Adx");
	}

	public void HandleInterstitialLeftApplicationAdx(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log("HandleInterstitialLeftApplication event received Adx");
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log("HandleInterstitialOpened event received : " + args);
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log("HandleInterstitialLeftApplication event received");
	}

	public void LoadRewarded()
	{
	}

	public void ShowRewardBasedVideo(Action<AdsResult, string> resultCallback, Action closeCallback)
	{
	}

	/// <summary>
	/// Like the other coroutines here, it stops on its first step.
	/// </summary>
	public IEnumerator StartShowAd()
	{
		yield break;
	}

	public void OnVideoAdFailedToLoad()
	{
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>> HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		UnityEngine.Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>> HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
	}

	private IEnumerator RewardedDone()
	{
		yield break;
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
	}
}

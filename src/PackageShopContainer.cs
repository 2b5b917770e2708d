/*
 * Decides whether to pop up the package offer, lists a package the player has not yet bought, and
 * runs its purchase through to the reward grant. PackageShopInitialize passes a series of gates:
 * the first-play flag, the "not today" preference, all packages owned, a random roll and the stage
 * unlock. Only then does it call SetPackageShop, which fills the single item container. The item
 * calls back OnPurchase, StartPurchase hands off to the purchase manager, and its callbacks route
 * to SuccessPurchase, FailPurchase or CancelPurchase. Whether
 * MainLobbyManager._instance.packageShopContainer is null decides both destroy-versus-hide and
 * whether the lobby loading UI is toggled.
 */
using UnityEngine;
using System;

public class PackageShopContainer : MonoBehaviour
{
	public PackageItemContainer packageItemContainer;

	/// <summary>
	/// Chosen in OnPurchase and read by StartPurchase, PurchasePackageCompleteAddItem and
	/// EndCloudSave. FailPurchase and CancelPurchase clear it; success leaves it set so later
	/// success text can still read its index.
	/// </summary>
	public PackageData purchasePackageData;

	public GameObject eventListenerObject;

	public string listenerFuncName;

	/// <summary>
	/// Invoked last in PurchasePackageCompleteAddItem, after every reward has been granted.
	/// </summary>
	private Action eventAction;

	private bool isFromShop;

	public GameObject purchaseInfoObj;

	public GameObject todayNoShow;

	public GameObject todayNoShowCheck;

	public void PackageShopInitialize(bool isFromShop = false, bool isDirect = false, Action eventAction = null)
	{
		this.isFromShop = isFromShop;
		// Stored before any early return, so a later purchase still fires it even when this call
		// shows nothing.
		this.eventAction = eventAction;

		// first ignore
		if (Prefs.GetBoolean (PrefsKeys.isFirstPlay, true))
			return;

		// Year, month and day are joined with no separators or padding; OnTodayNoShow builds the
		// same string, so the two compare equal only when both use this format.
		string nowDate = DateTime.Now.Year.ToString () + DateTime.Now.Month.ToString () + DateTime.Now.Day.ToString ();
		string localDate = Prefs.GetString (PrefsKeys.PackageTodayNoShow, "Show");

		// "Show" is the default and the value written on uncheck; it never equals a date string,
		// so only a value stored by OnTodayNoShow suppresses the popup, and isDirect bypasses even
		// that.
		if (Prefs.GetString (PrefsKeys.PackageTodayNoShow, "Show") == nowDate && !isDirect) {
			return;
		}

		// A direct open hides the "not today" toggle; otherwise the toggle is shown and reset to
		// unchecked on every open.
		if (isDirect) {
			todayNoShow.SetActive (false);
		} else {
			todayNoShow.SetActive (true);
			todayNoShowCheck.SetActive (false);
		}

		int purchaseCount = 0;
		// Ownership is looked up by each PackageData.index, not by list position, so the package
		// array must cover every index in the database.
		for (int i = 0; i < GameDataBase.GetInstance ().packageDatase.Count; i++) {
			if (Common.mainUserInfo.package [GameDataBase.GetInstance ().packageDatase [i].index]) {
				purchaseCount++;
			}
		}

		// all purchase
		if (GameDataBase.GetInstance ().packageDatase.Count == purchaseCount) {
			// Without a lobby reference this is a standalone instance and is destroyed; a
			// lobby-held instance is kept for reuse.
			if (MainLobbyManager._instance.packageShopContainer == null) {
				Destroy (this.gameObject);
			}
			return;
		}

		// The integer Range excludes its maximum, so the roll is 1 to 99; with a probability of
		// 30, rolls 1–30 show the offer.
		bool random = UnityEngine.Random.Range (1, 100) <= Common.randomShowPackageProbability;
		// Outside the shop, a missing lobby reference forces the offer to show, still subject to
		// the stage gate below.
		if (!isFromShop) {
			if (MainLobbyManager._instance.packageShopContainer == null)
				random = true;
		}

		// No Show
		if (!random && !isFromShop) {
			return;
		}

		// The stage gate applies whenever random is true. A shop open whose roll failed skips it
		// and shows regardless of stage.
		if (random) {
			if (Common.mainUserInfo.currentStageIndex < GameDataBase.GetInstance ().shopMenuUnLockStageIndex) {
				return;
			}
		}

		if (!gameObject.activeInHierarchy) {
			this.gameObject.SetActive (true);
		}

		SetPackageShop ();
	}

	/// <summary>
	/// Only one packageItemContainer exists, so each SetItem call overwrites the previous one. The
	/// last shown, unowned package in list order is what appears, and count only tracks whether any
	/// qualified. The container is handed "OnPurchase" as the callback name on this object.
	/// </summary>
	public void SetPackageShop()
	{
		if (Common.GetSystemLanguage () == LanguageType.Korean) {
			purchaseInfoObj.SetActive (true);
		} else {
			purchaseInfoObj.SetActive (false);
		}

		VelrovoIABManager.Instance.CheckRecoveryPurchase();

		DestroyItems ();

		int count = 0;

		for (int i = 0; i < GameDataBase.GetInstance().packageDatase.Count; i++) {
			if (GameDataBase.GetInstance ().packageDatase [i].isShow) {
				if (!Common.mainUserInfo.package [GameDataBase.GetInstance ().packageDatase [i].index]) {
					packageItemContainer.gameObject.SetActive (true);

					packageItemContainer.SetItem (GameDataBase.GetInstance ().packageDatase [i], gameObject, "OnPurchase");
					count++;
				}
			}
		}

		// Nothing left to offer, for example right after the final package is bought, so the popup
		// closes itself.
		if (count <= 0)
			OnClose ();
	}

	/// <summary>
	/// Only deactivates the shared container; SetPackageShop reactivates it for each qualifying
	/// package.
	/// </summary>
	public void DestroyItems()
	{
		packageItemContainer.gameObject.SetActive (false);
	}

	public void OnClose()
	{
		if (MainLobbyManager._instance.packageShopContainer == null) {
			Destroy (gameObject);
		} else {
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// If the package is already marked owned, for example after the recovery check, the list is
	/// refreshed and a re-buy notice is shown instead of starting a charge.
	/// </summary>
	public void OnPurchase(PackageData packageData)
	{
		purchasePackageData = null;
		purchasePackageData = packageData;

		if (purchasePackageData == null)
			return;
		
		if (Common.mainUserInfo.package [purchasePackageData.index]) {
			SetPackageShop ();

			DialogController.CreateDialog (LocalizationText.GetLocalizeTextByKey ("UI_DialogTitleMessage"), LocalizationText.GetLocalizeTextByKey ("UI_ReBuyPackageDesc"),
				DialogController.DialogType.CONFIRM);
		} else {
			StartPurchase ();
		}
	}

	/// <summary>
	/// The loading overlay is raised only for the lobby-held instance; each of the three callbacks
	/// lowers it again under the same condition.
	/// </summary>
	public void StartPurchase ()
	{
		if (MainLobbyManager._instance.packageShopContainer != null) {
			MainLobbyManager._instance.loadingUI.SetActive (true);
		}
		VelrovoIABManager.Instance.OnBuyPackageItem (purchasePackageData, delegate {
			SuccessPurchase ();
		}, delegate {
			FailPurchase ();
		}, delegate {
			CancelPurchase ();
		});
	}

	/// <summary>
	/// Either connection state grants the rewards, lowers the overlay and shows the title in
	/// "[00ff00]…[-]" colour markup. It then refreshes the list, which drops the package just
	/// bought.
	/// </summary>
	public void SuccessPurchase()
	{
		if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			PurchasePackageCompleteAddItem ();

			if (MainLobbyManager._instance.packageShopContainer != null) {
				MainLobbyManager._instance.loadingUI.SetActive (false);
			}

			DialogController.CreateDialog (StringDatabase.GetString("UI_DialogTitleMessage"), 
				"[00ff00]" + StringDatabase.GetString ("PACKAGE_TITLE_" + purchasePackageData.index) + "[-]\n" + StringDatabase.GetString ("UI_BuyDialogSuccess"), 
				DialogController.DialogType.CONFIRM);

			SetPackageShop ();
		} else {
			PurchasePackageCompleteAddItem ();

			if (MainLobbyManager._instance.packageShopContainer != null) {
				MainLobbyManager._instance.loadingUI.SetActive (false);
			}

			DialogController.CreateDialog (StringDatabase.GetString("UI_DialogTitleMessage"),
				"[00ff00]" + StringDatabase.GetString ("PACKAGE_TITLE_" + purchasePackageData.index) + "[-]\n" + StringDatabase.GetString ("UI_BuyDialogSuccess"),
				DialogController.DialogType.CONFIRM);

			SetPackageShop ();
		}
	}

	public void FailPurchase()
	{
		if (MainLobbyManager._instance.packageShopContainer != null) {
			MainLobbyManager._instance.loadingUI.SetActive (false);
		}

		// An unreachable network gets its own message so a connectivity failure is reported
		// differently from a store failure.
		if (Application.internetReachability == NetworkReachability.NotReachable) {	
			DialogController.CreateDialog (LocalizationText.GetLocalizeTextByKey ("UI_DialogTitleMessage"),
				LocalizationText.GetLocalizeTextByKey ("SYSTEM_MSG_UnableConnectNetwork"),
				DialogController.DialogType.CONFIRM);
		} else {
			DialogController.CreateDialog (LocalizationText.GetLocalizeTextByKey ("UI_DialogTitleMessage"), 
				LocalizationText.GetLocalizeTextByKey ("UI_PurchaseFail"), DialogController.DialogType.CONFIRM);
		}

		purchasePackageData = null;
	}

	public void CancelPurchase()
	{
		if (MainLobbyManager._instance.packageShopContainer != null) {
			MainLobbyManager._instance.loadingUI.SetActive (false);
		}

		DialogController.CreateDialog (LocalizationText.GetLocalizeTextByKey ("UI_DialogTitleMessage"),
			LocalizationText.GetLocalizeTextByKey ("UI_PurchaseCancel"),
			DialogController.DialogType.CONFIRM);

		purchasePackageData = null;
	}

	/// <summary>
	/// Reads purchasePackageData.index, so it relies on SuccessPurchase having left that field set.
	/// The cloud-save result text is appended under the success line.
	/// </summary>
	public void EndCloudSave (string endCloudSaveResultDesc)
	{
		SetPackageShop ();

		if (MainLobbyManager._instance.packageShopContainer != null)
		{
			MainLobbyManager._instance.loadingUI.SetActive (false);
		}

		DialogController.CreateDialog (LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"),
			"[00ff00]" + StringDatabase.GetString ("PACKAGE_TITLE_" + purchasePackageData.index) + "[-]\n" + LocalizationText.GetLocalizeTextByKey ("UI_BuyDialogSuccess") + " \n" + endCloudSaveResultDesc, DialogController.DialogType.CONFIRM);
	}

	public void PurchasePackageCompleteAddItem()
	{
		// Ownership is marked before any reward so SetPackageShop and OnPurchase treat the package
		// as bought.
		Common.mainUserInfo.package[purchasePackageData.index] = true;

		if (purchasePackageData.goldvalue > 0)
		{
			Common.mainUserInfo.SetUserGold(purchasePackageData.goldvalue, "PackageShopGold_" + purchasePackageData.index);
		}

		if (purchasePackageData.cashvalue > 0)
		{
			Common.mainUserInfo.SetUserCash(purchasePackageData.cashvalue, "PackageShopCash_" + purchasePackageData.index);
		}	

		if (purchasePackageData.glassesvalue > 0)
		{
			// For parts, the value is the item index passed to BuyParts; 0 means the package
			// carries no item of that type.
			int glassesIndex = purchasePackageData.glassesvalue;
			Common.mainUserInfo.BuyParts(PlayerPartsType.Glasses, glassesIndex);
		}

		if (purchasePackageData.topvalue > 0)
		{
			int topIndex = purchasePackageData.topvalue;
			Common.mainUserInfo.BuyParts(PlayerPartsType.Top, topIndex);
		}

		if (purchasePackageData.bottomvalue > 0)
		{
			int bottomIndex = purchasePackageData.bottomvalue;
			Common.mainUserInfo.BuyParts(PlayerPartsType.Bottom, bottomIndex);
		}
			
		if (purchasePackageData.socksvalue > 0)
		{
			int sockIndex = purchasePackageData.socksvalue;
			Common.mainUserInfo.BuyParts(PlayerPartsType.Socks, sockIndex);
		}

		if (purchasePackageData.shoesvalue > 0)
		{
			int shoesIndex = purchasePackageData.shoesvalue;
			Common.mainUserInfo.BuyParts(PlayerPartsType.Shoes, shoesIndex);
		}

		if (purchasePackageData.ballvalue > 0)
		{
			int ballIndex = purchasePackageData.ballvalue;
			Common.mainUserInfo.BuyParts(PlayerPartsType.Ball, ballIndex);
		}

		// Gold and cash labels refresh only when the lobby holds this container.
		if (MainLobbyManager._instance.packageShopContainer != null)
		{
			MainLobbyManager._instance.UpdateGoldCashMenu();
		}

		if (eventAction != null)
			eventAction();
	}

	public void OnClickPurchaseInfoButton()
	{
		Application.OpenURL (Defines.MyAgreementUrl);
	}

	/// <summary>
	/// Checking stores today's string so non-direct opens stay suppressed for the rest of that day;
	/// unchecking restores "Show".
	/// </summary>
	public void OnTodayNoShow()
	{
		if (todayNoShowCheck.activeInHierarchy) {
			todayNoShowCheck.SetActive (false);
			Prefs.SetString (PrefsKeys.PackageTodayNoShow, "Show");
		} else {
			string nowDate = DateTime.Now.Year.ToString () + DateTime.Now.Month.ToString () + DateTime.Now.Day.ToString ();
			Prefs.SetString (PrefsKeys.PackageTodayNoShow, nowDate);
			todayNoShowCheck.SetActive (true);
		}
	}
}

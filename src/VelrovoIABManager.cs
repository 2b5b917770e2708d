/*
 * Relays in-app purchases between game code and VelrovoGoogleIAB, and its public On* methods
 * handle that store's results. Initialize must run before any buy or recovery call, because those
 * calls use the velrovoIAB field it sets. A successful setup leads to a price request, and a price
 * reply sets isInitialized, which CheckRecoveryPurchase requires. A purchase started here stores
 * its ShopData or PackageData with three callbacks, and OnPurchaseFinished or OnError uses and
 * clears them. A finish with nothing pending is handled as a recovered purchase: the item is
 * looked up by SKU, granted to Common.mainUserInfo and announced in a dialog.
 */
using UnityEngine;
using Assets.Scripts.Util;

public class VelrovoIABManager : MonoBehaviour {

	/// <summary>
	/// Cached singleton, filled on the first Instance access.
	/// </summary>
	private static VelrovoIABManager _instance = null;

	private ShopData purchaseShopData = null;
	private PackageData purchasePackageData = null;
	private System.Action successCallback = null;
	private System.Action failCallback = null;
	private System.Action cancelCallback = null;
	
	/// <summary>
	/// Set by Initialize; every purchase and recovery request goes through it, so it stays null
	/// until then.
	/// </summary>
	private VelrovoGoogleIAB velrovoIAB = null;
	private string itemIDs = string.Empty;
	private string nonConsumeitemID = string.Empty;
	/// <summary>
	/// True once a price reply arrives. It gates CheckRecoveryPurchase and stops OnSetupFinished
	/// from requesting prices again.
	/// </summary>
	private bool isInitialized = false;
	/// <summary>
	/// Set while a recovery runs so CheckRecoveryPurchase does not start a second one; cleared when
	/// a recovery ends, errors or finds nothing.
	/// </summary>
	private bool isRecoveryStart = false;

	public static VelrovoIABManager Instance
	{
		get
		{
			// A manager already in the scene is preferred; only a manager created here is marked
			// DontDestroyOnLoad.
			if (null == _instance)
			{
				_instance = FindObjectOfType<VelrovoIABManager>();
				if (!_instance)
				{
					GameObject container = new GameObject( "VelrovoIABManager" );
					
					_instance = container.AddComponent(typeof(VelrovoIABManager)) as VelrovoIABManager;
					DontDestroyOnLoad( container );
				}
			}
			
			return _instance;
		}
	}
	
	public void Initialize()
	{
		velrovoIAB = VelrovoGoogleIAB.Instance;
		velrovoIAB.Init();
	}



	public void OnSetupFinished(int retCode)
	{
		Debug.Log("#######################################Ready GoogleIAB");
		// Any non-OK setup code shows a generic error dialog; an OK code requests prices only
		// until the first price reply.
		if(VelrovoGoogleIAB.BILLING_RESPONSE_RESULT_OK != retCode)
		{
			DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), LocalizationText.GetLocalizeTextByKey("UI_UnknownError"), DialogController.DialogType.CONFIRM);
		}
		else if(isInitialized == false)
		{
			velrovoIAB.RequestItemPrice();
		}
	}
	
	/// <summary>
	/// Only one purchase can be pending, so a new call overwrites the stored data and callbacks of
	/// any earlier one.
	/// </summary>
	public void OnBuyItem(ShopData shopData, System.Action successCallback, System.Action failCallback, System.Action cancelCallback)
	{
		this.purchaseShopData = shopData;
		this.successCallback = successCallback;
		this.failCallback = failCallback;
		this.cancelCallback = cancelCallback;
		velrovoIAB.PurchaseItem(purchaseShopData.itemId);
	}

	public void OnBuyPackageItem(PackageData packageData, System.Action successCallback, System.Action failCallback, System.Action cancelCallback)
	{
		this.purchasePackageData = packageData;
		this.successCallback = successCallback;
		this.failCallback = failCallback;
		this.cancelCallback = cancelCallback;
		velrovoIAB.PurchaseItem(purchasePackageData.itemId);
	}
	
	public void OnPurchaseStart(string itemCode)
	{
		Debug.Log("#######################################OnPurchaseStart : " + itemCode);
	}

	/// <summary>
	/// Runs the success callback and clears it together with the fail callback. The pending data is
	/// cleared whether or not a callback was set.
	/// </summary>
	private void SuccessPurchase()
	{
		if(successCallback != null)
		{
			successCallback();
			successCallback = null;
			failCallback = null;
		}
		purchaseShopData = null;
		purchasePackageData = null;
	}

	/// <summary>
	/// Does nothing until prices have arrived, or while a recovery is already running.
	/// </summary>
	public void CheckRecoveryPurchase()
	{
		if(isInitialized == false || isRecoveryStart == true)
		{
			return;
		}

		Debug.Log("#######################################Check Recovery Purchase");
		isRecoveryStart = true;
		velrovoIAB.CheckRecoveryPurchase();
	}

	/// <summary>
	/// Expects a non-null code. An empty code means there is nothing to recover, so the flag is
	/// released. Otherwise the loading UI stays up until the item is granted or rejected.
	/// </summary>
	public void OnRecoveryPurchaseStart(string itemCode)
	{
		if(itemCode.Length == 0)
		{
			isRecoveryStart = false;
			return;
		}

		Debug.Log("#######################################OnRecoveryPurchaseStart > " + itemCode);
		isRecoveryStart = true;
		if(MainLobbyManager._instance != null)
		{
			MainLobbyManager._instance.loadingUI.SetActive(true);
		}
		else if(InGameManager.Instance != null)
		{
			InGameManager.Instance.loadingUI.SetActive(true);
		}
	}

	/// <summary>
	/// Grants a recovered item. A non-consumable package the user already owns is dropped first, so
	/// it is not granted twice. If both kinds are set, the shop item wins: its cash is granted and
	/// the package rewards are not. With neither set, only the loading UI is hidden.
	/// </summary>
	private void OnRecoveryComplete()
	{
		if (purchasePackageData != null && purchasePackageData.isNonConsume && Common.mainUserInfo.package[purchasePackageData.index])
		{
			purchasePackageData = null;
		}

		if(purchaseShopData != null)
		{
			Common.mainUserInfo.SetUserCash(purchaseShopData.totalValue, "ChargeShopCash");
			RecoveryCompleteEndCloudSave(string.Empty);
		}
		else if(purchasePackageData != null)
		{
			// Marks the package owned, then grants each reward whose value is above zero. For
			// example, a package with gold 500 and cash 0 calls only SetUserGold.
			Common.mainUserInfo.package[purchasePackageData.index] = true;

			if(purchasePackageData.goldvalue > 0)
			{
				Common.mainUserInfo.SetUserGold(purchasePackageData.goldvalue, "PackageGold");
			}
			if(purchasePackageData.cashvalue > 0)
			{
				Common.mainUserInfo.SetUserCash(purchasePackageData.cashvalue, "PcakageCash");
			}
			if(purchasePackageData.glassesvalue > 0)
			{
				int value = purchasePackageData.glassesvalue;
				Common.mainUserInfo.BuyParts(PlayerPartsType.Glasses, value);
			}
			if(purchasePackageData.topvalue > 0)
			{
				int value = purchasePackageData.topvalue;
				Common.mainUserInfo.BuyParts(PlayerPartsType.Top, value);
			}
			if(purchasePackageData.bottomvalue > 0)
			{
				int value = purchasePackageData.bottomvalue;
				Common.mainUserInfo.BuyParts(PlayerPartsType.Bottom, value);
			}
			if(purchasePackageData.socksvalue > 0)
			{
				int value = purchasePackageData.socksvalue;
				Common.mainUserInfo.BuyParts(PlayerPartsType.Socks, value);
			}
			if(purchasePackageData.shoesvalue > 0)
			{
				int value = purchasePackageData.shoesvalue;
				Common.mainUserInfo.BuyParts(PlayerPartsType.Shoes, value);
			}
			if(purchasePackageData.ballvalue > 0)
			{
				int value = purchasePackageData.ballvalue;
				Common.mainUserInfo.BuyParts(PlayerPartsType.Ball, value);
			}
			RecoveryCompleteEndCloudSave(string.Empty);
		}
		else
		{
			if(MainLobbyManager._instance != null)
			{
				MainLobbyManager._instance.loadingUI.SetActive(false);
			}
			else if(InGameManager.Instance != null)
			{
				InGameManager.Instance.loadingUI.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Ends a recovery. It hides the loading UI, builds the dialog text from whichever pending item
	/// is set, clears the pending data and the recovery flag, then refreshes the visible lobby
	/// screens. The argument is appended on a new line under the message; the callers here pass an
	/// empty string.
	/// </summary>
	public void RecoveryCompleteEndCloudSave(string endCloudSaveResultDesc)
	{
		if(MainLobbyManager._instance != null)
		{
			MainLobbyManager._instance.loadingUI.SetActive(false);
		}
		else if(InGameManager.Instance != null)
		{
			InGameManager.Instance.loadingUI.SetActive(false);
		}

		string desc = string.Empty;
		if(purchaseShopData != null)
		{
			// A shop item's totalValue, formatted with FormatComma, is placed into the localized
			// cash text.
			desc += string.Format(StringDatabase.GetString("UI_RestorePurchasesCash"), purchaseShopData.totalValue.FormatComma());
		}
		else if(purchasePackageData != null)
		{
			if(desc != string.Empty)
			{
				desc += ", " + StringDatabase.GetString("PACKAGE_DESC_" + purchasePackageData.index);
			}
			else if(desc == string.Empty)
			{
				desc = StringDatabase.GetString("PACKAGE_DESC_" + purchasePackageData.index);
			}
		}

		purchaseShopData = null;
		purchasePackageData = null;
		isRecoveryStart = false;

		DialogController.CreateDialog(StringDatabase.GetString("UI_RestorePurchasesCompleteTitle"), string.Format(StringDatabase.GetString("UI_RestorePurchasesCompleteDesc"), desc) + " \n" + endCloudSaveResultDesc, DialogController.DialogType.CONFIRM);

		if(MainLobbyManager._instance != null)
		{
			MainLobbyManager._instance.UpdateGoldCashMenu();
		}

		// If menu group 0 is active and the home controller is active, the player and ability
		// graph are redrawn from the updated user info. Otherwise, if group 3 is active, the
		// shop's package view is reset.
		HomePlayerInfoController home = FindObjectOfType<HomePlayerInfoController>();
		if(MainLobbyManager._instance != null && MainLobbyManager._instance.mainMenuGroups[0].activeInHierarchy && home != null && home.gameObject.activeInHierarchy)
		{
			home.ResetPlayer();
			MainLobbyManager._instance.mainMenuGroups[0].GetComponent<HomeMenuController>().abilityGraph.SetLineGraph(Common.mainUserInfo.powerAbility, Common.mainUserInfo.curvedAbility, Common.mainUserInfo.accuracyAbility);
		}
		else if(MainLobbyManager._instance != null && MainLobbyManager._instance.mainMenuGroups[3].activeInHierarchy)
		{
			MainLobbyManager._instance.mainMenuGroups[3].GetComponent<ShopMenuController>().BuyPackageReset();
		}
	}

	/// <summary>
	/// A finish with pending data belongs to a purchase started here and goes to SuccessPurchase.
	/// Without pending data it is treated as a recovery: shop items match the text before the first
	/// comma of skuID, packages match the whole skuID, and in each loop the last match wins.
	/// </summary>
	public void OnPurchaseFinished(string skuID)
    {
        Debug.Log("#######################################OnPurchaseFinished > " + skuID);
		string[] splitItem = skuID.Split(',');
		Debug.Log("#######################################OnPurchaseFinished > " + splitItem[0]);
		bool isDuplicate = false;

		if(purchaseShopData == null && purchasePackageData == null)
		{
			for(int i = 0; i < GameDataBase.GetInstance().shopDatase.Count; i++)
			{
				if(GameDataBase.GetInstance().shopDatase[i].itemId == splitItem[0])
				{
					purchaseShopData = GameDataBase.GetInstance().shopDatase[i];
				}
			}
			
			for(int i = 0; i < GameDataBase.GetInstance().packageDatase.Count; i++)
			{
				if(GameDataBase.GetInstance().packageDatase[i].itemId == skuID)
				{
					// Packages the user already owns are skipped but remembered, so a match on
					// owned packages only ends quietly instead of with an error.
					if(Common.mainUserInfo.package[GameDataBase.GetInstance().packageDatase[i].index] == true)
					{
						isDuplicate = true;
						continue;
					}

					purchasePackageData = GameDataBase.GetInstance().packageDatase[i];
				}
			}

			// Nothing matched: both paths end the recovery and hide the loading UI, and only an
			// SKU that matches nothing known shows the error dialog.
			if(purchaseShopData == null && purchasePackageData == null)
			{
				if(isDuplicate == true)
				{
					isRecoveryStart = false;
					if(MainLobbyManager._instance != null)
					{
						MainLobbyManager._instance.loadingUI.SetActive(false);
					}
					else if(InGameManager.Instance != null)
					{
						InGameManager.Instance.loadingUI.SetActive(false);
					}
				}
				else
				{
					DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), LocalizationText.GetLocalizeTextByKey("UI_UnknownError"), DialogController.DialogType.CONFIRM);
					
					isRecoveryStart = false;
					if(MainLobbyManager._instance != null)
					{
						MainLobbyManager._instance.loadingUI.SetActive(false);
					}
					else if(InGameManager.Instance != null)
					{
						InGameManager.Instance.loadingUI.SetActive(false);
					}
				}
				return;
			}

			// The loading UI shows while OnRecoveryComplete grants the item;
			// RecoveryCompleteEndCloudSave hides it again.
			if(MainLobbyManager._instance != null)
			{
				MainLobbyManager._instance.loadingUI.SetActive(true);
			}
			else if(InGameManager.Instance != null)
			{
				InGameManager.Instance.loadingUI.SetActive(true);
			}
			OnRecoveryComplete();
			return;
		}
		
		SuccessPurchase();
    }
	
	/// <summary>
	/// A user cancel runs the cancel callback and any other code runs the fail callback; with no
	/// callback set, only the loading UI is hidden. Running either callback clears all three
	/// callbacks, and the pending data and recovery flag are always reset.
	/// </summary>
	public void OnError(int errorCode) {
		if(errorCode == VelrovoGoogleIAB.IABHELPER_USER_CANCELLED)
		{
			if(cancelCallback != null)
			{
				cancelCallback();
				successCallback = null;
				failCallback = null;
				cancelCallback = null;
			}
			else if(MainLobbyManager._instance != null)
			{
				MainLobbyManager._instance.loadingUI.SetActive(false);
			}
			else if(InGameManager.Instance != null)
			{
				InGameManager.Instance.loadingUI.SetActive(false);
			}
		}
		else
		{
			if(failCallback != null)
			{
				failCallback();
				successCallback = null;
				failCallback = null;
				cancelCallback = null;
			}
			else if(MainLobbyManager._instance != null)
			{
				MainLobbyManager._instance.loadingUI.SetActive(false);
			}
			else if(InGameManager.Instance != null)
			{
				InGameManager.Instance.loadingUI.SetActive(false);
			}
		}

		purchaseShopData = null;
		purchasePackageData = null;
		isRecoveryStart = false;
		Debug.Log("#######################################Error VelrovoIAB : " + errorCode);
	}
	
	public void OnMessage(string messageWhat)
	{
		Debug.Log("#######################################OnMessage : " + messageWhat);
	}
	
	/// <summary>
	/// Either price reply marks the store ready, which allows CheckRecoveryPurchase to run.
	/// </summary>
	public void OnRecivedSKUPrice(string skuPricese)
	{
		isInitialized = true;
		Debug.Log("#######################################OnRecivedSKUPrice : " + skuPricese);
	}
	
	public void OnRecivedSKUAmountPrice(string skuAmountPricese)
	{
		isInitialized = true;
		Debug.Log("#######################################OnRecivedSKUAmountPrice : " + skuAmountPricese);
	}

	/// <summary>
	/// Runs the same grant path as OnRecoveryComplete, with the first package in the database
	/// forced as pending and no store reply needed. A pending shop item still takes precedence.
	/// </summary>
	public void DebugOnRecoveryComplete()
	{
		purchasePackageData = GameDataBase.GetInstance().packageDatase[0];

		if(purchasePackageData != null && purchasePackageData.isNonConsume && Common.mainUserInfo.package[purchasePackageData.index])
		{
			purchasePackageData = null;
		}
		
		if(purchaseShopData != null)
		{
			Common.mainUserInfo.SetUserCash(purchaseShopData.totalValue, "ChargeShopCash");
			RecoveryCompleteEndCloudSave(string.Empty);
		}
		else if(purchasePackageData != null)
		{
			Common.mainUserInfo.package[purchasePackageData.index] = true;
			
			if(purchasePackageData.goldvalue > 0)
			{
				Common.mainUserInfo.SetUserGold(purchasePackageData.goldvalue, "PackageGold");
			}
			if(purchasePackageData.cashvalue > 0)
			{
				Common.mainUserInfo.SetUserCash(purchasePackageData.cashvalue, "PcakageCash");
			}
			if(purchasePackageData.glassesvalue > 0)
			{
				int value = purchasePackageData.glassesvalue;
				Common.mainUserInfo.BuyParts(PlayerPartsType.Glasses, value);
			}
			if(purchasePackageData.topvalue > 0)
			{
				int value = purchasePackageData.topvalue;
				Common.mainUserInfo.BuyParts(PlayerPartsType.Top, value);
			}
			if(purchasePackageData.bottomvalue > 0)
			{
				int value = purchasePackageData.bottomvalue;
				Common.mainUserInfo.BuyParts(PlayerPartsType.Bottom, value);
			}
			if(purchasePackageData.socksvalue > 0)
			{
				int value = purchasePackageData.socksvalue;
				Common.mainUserInfo.BuyParts(PlayerPartsType.Socks, value);
			}
			if(purchasePackageData.shoesvalue > 0)
			{
				int value = purchasePackageData.shoesvalue;
				Common.mainUserInfo.BuyParts(PlayerPartsType.Shoes, value);
			}
			if(purchasePackageData.ballvalue > 0)
			{
				int value = purchasePackageData.ballvalue;
				Common.mainUserInfo.BuyParts(PlayerPartsType.Ball, value);
			}
			RecoveryCompleteEndCloudSave(string.Empty);
		}
		else
		{
			if(MainLobbyManager._instance != null)
			{
				MainLobbyManager._instance.loadingUI.SetActive(false);
			}
			else if(InGameManager.Instance != null)
			{
				InGameManager.Instance.loadingUI.SetActive(false);
			}
		}
	}
}

/*
 * Wraps in-app purchasing and iOS purchase restore behind a singleton that persists across scenes.
 * Initialize connects the billing client. StartPurchase or StartPurchasePackage stores one set of
 * result callbacks, subscribes for the next purchase result and routes it to success, cancel or
 * fail. OnRestoringPurchases starts a store restore; OnTransactionComplete collects each restored
 * transaction into a cash total and a package list. OnRestoreComplete then grants those rewards,
 * and EndCloudSave shows the summary dialog, refreshes the lobby UI and clears the collected
 * state. Purchase and restore state live in shared fields, so one of each is tracked at a time.
 */
using System.Collections.Generic;
using Assets.Scripts.Util;
using UnityEngine;
using SA.Common.Pattern;

public class BillingManager : MonoBehaviour {

    private static BillingManager _instance;
    /// <summary>
    /// Returns the cached instance, else one found in the scene, else a new persistent object
    /// carrying this component.
    /// </summary>
    public static BillingManager Instance {
        get {
            if (null == _instance) {
                _instance = FindObjectOfType<BillingManager>();
                if (!_instance) {
                    GameObject go = new GameObject("BillingManager");

                    _instance = go.AddComponent(typeof(BillingManager)) as BillingManager;

                    DontDestroyOnLoad(go);
                }
            }
            return _instance;
        }
    }

    // 구매 및 콜백 변수
    private ShopData purchaseShopData;
    private PackageData purchasePackageData;

    /// <summary>
    /// Set by each StartPurchase call and replaced by the next one; the result handler clears all
    /// three after invoking one of them.
    /// </summary>
    private System.Action successCallback, failCallback, cancelCallback;

    // 복원 변수
    private int restoreCashSum = 0;
    /// <summary>
    /// Packages found during a restore; OnRestoreComplete grants them and EndCloudSave empties the
    /// list.
    /// </summary>
    public List<PackageData> restorePackageDatas = new List<PackageData>();
    /// <summary>
    /// Set when any restored transaction matched a shop item or package; decides whether
    /// OnRestoreComplete grants anything.
    /// </summary>
    private bool isRestored = false;

    // 관리용 변수
    private bool isInitialized = false;
    /// <summary>
    /// Blocks a second restore while one is pending; cleared in OnRestoreComplete.
    /// </summary>
    private bool isRecoveryStart = false;
    /// <summary>
    /// Chosen per restore: true limits matching to non-consumable packages the user does not yet
    /// own.
    /// </summary>
    private bool isNoAdRestore = false;

    public void Initialize()
    {
        // Returns early once a connection has succeeded; a failed connect leaves the flag false,
        // so Initialize can be called again.
        if (isInitialized)
            return;
        isInitialized = false;
        isRestored = false;
        // The handler unsubscribes itself on its first result, so each Initialize handles one
        // connection outcome.
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.Connect();
    }

    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;

        if (result.isSuccess)
        {
            isInitialized = true;
            Debug.Log("Billing Connected");
            ISN_Logger.Log("Billing Connected");
        }
        else
        {
            isInitialized = false;
            Debug.Log("Billing Failed to connect");
            ISN_Logger.Log("Billing Failed to connect");
        }
    }

    /// <summary>
    /// Keeps the shop item and callbacks in fields for the result handler, then starts the store
    /// purchase by item id.
    /// </summary>
    public void StartPurchase(ShopData purchaseShopData, System.Action successCallback, System.Action failCallback, System.Action cancelCallback)
    {
        this.purchaseShopData = purchaseShopData;
        this.successCallback = successCallback;
        this.failCallback = failCallback;
        this.cancelCallback = cancelCallback;

        StartPurchase(purchaseShopData.itemId);
    }

    public void StartPurchasePackage(PackageData purchasePackageData, System.Action successCallback, System.Action failCallback, System.Action cancelCallback)
    {
        this.purchasePackageData = purchasePackageData;
        this.successCallback = successCallback;
        this.failCallback = failCallback;
        this.cancelCallback = cancelCallback;

        StartPurchase(purchasePackageData.itemId);
    }


    private void StartPurchase(string productID)
    {
        // Subscribed per purchase and removed by the handler when the result arrives; the handler
        // uses whichever callbacks were stored last.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(productID);
    }

    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;

        if (result.isSuccess)
        {
            if (successCallback != null)
            {
                successCallback();
                successCallback = null;
                failCallback = null;
                cancelCallback = null;
            }
        }
        else
        {
            // Failures with iOS error code 2 take the cancel path below; all other failures take
            // the fail path.
            if (result.IOS_PurchaseInfo.Error.Code == 2)
            {
                // 유저에 의한 취소
                if (cancelCallback != null)
                {
                    cancelCallback();
                    successCallback = null;
                    failCallback = null;
                    cancelCallback = null;
                }
            }
            else
            {
                if (failCallback != null)
                {
                    failCallback();
                    successCallback = null;
                    failCallback = null;
                    cancelCallback = null;
                }
            }
        }
        // Item data is cleared on every outcome, whether or not a callback ran.
        purchaseShopData = null;

        purchasePackageData = null;

    }

    public void OnRestoringPurchases(bool isNoAdRestore = false) 
    {
        // Ignored before billing has connected or while another restore is running.
        if (!isInitialized || isRecoveryStart) return;

        this.isNoAdRestore = isNoAdRestore;

        ISN_Logger.Log("OnRestoringPurchases");
        isRecoveryStart = true;
        // Resets the accumulators that OnTransactionComplete fills during this restore.
        isRestored = false;
        restoreCashSum = 0;
        restorePackageDatas.Clear();
        // Shows the loading overlay of whichever manager exists, checking the lobby first;
        // OnRestoreComplete or EndCloudSave hides that same overlay.
        if (MainLobbyManager._instance != null)
        { 
            MainLobbyManager._instance.loadingUI.SetActive(true);
        }
        else if(InGameManager.Instance != null)
        {
            InGameManager.Instance.loadingUI.SetActive(true);
        }

        // OnRestoreComplete removes both handlers, so transactions are collected only while a
        // restore is running.
        IOSInAppPurchaseManager.OnTransactionComplete += new System.Action<IOSStoreKitResult>(OnTransactionComplete);
        IOSInAppPurchaseManager.OnRestoreComplete += new System.Action<IOSStoreKitRestoreResult>(OnRestoreComplete);
        SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.RestorePurchases();
    }

    void OnRestoreComplete(IOSStoreKitRestoreResult res)
    {
        IOSInAppPurchaseManager.OnTransactionComplete -= OnTransactionComplete;
        IOSInAppPurchaseManager.OnRestoreComplete -= OnRestoreComplete;


        isRecoveryStart = false;

        // When nothing matched, only the overlay is hidden, and the method returns before logging
        // the restore result.
        if (!isRestored)
        {
            if (MainLobbyManager._instance != null)
            {
                MainLobbyManager._instance.loadingUI.SetActive(false);
            }
            else if (InGameManager.Instance != null){
                InGameManager.Instance.loadingUI.SetActive(false);
            }
            return;
        }
        else
        {
            // Grants the summed cash of restored shop items first, then each package's gold, cash
            // and part rewards, each only when above zero.
            if (restoreCashSum > 0)
            {
                Common.mainUserInfo.SetUserCash(restoreCashSum, "ChargeShopCash");
            }

            foreach (PackageData data in restorePackageDatas)
            {
                if (data.goldvalue > 0)
                {
                    Common.mainUserInfo.SetUserGold(data.goldvalue, "PackageGold");
                }
                if (data.cashvalue > 0)
                {
                    Common.mainUserInfo.SetUserCash(data.cashvalue, "PackageCash");
                }
                if (data.glassesvalue > 0)
                {
                    int value = data.glassesvalue;
                    Common.mainUserInfo.BuyParts(PlayerPartsType.Glasses, value);
                }
                if (data.topvalue > 0)
                {
                    int value = data.topvalue;
                    Common.mainUserInfo.BuyParts(PlayerPartsType.Top, value);
                }
                if (data.bottomvalue > 0)
                {
                    int value = data.bottomvalue;
                    Common.mainUserInfo.BuyParts(PlayerPartsType.Bottom, value);
                }
                if (data.socksvalue > 0)
                {
                    int value = data.socksvalue;
                    Common.mainUserInfo.BuyParts(PlayerPartsType.Socks, value);
                }
                if (data.shoesvalue > 0)
                {
                    int value = data.shoesvalue;
                    Common.mainUserInfo.BuyParts(PlayerPartsType.Shoes, value);
                }
                if (data.ballvalue > 0)
                {
                    int value = data.ballvalue;
                    Common.mainUserInfo.BuyParts(PlayerPartsType.Ball, value);
                }
            }
            // EndCloudSave also clears the totals and the list, so rewards are granted once per
            // restore.
            isRestored = false;
            EndCloudSave(string.Empty);
        }

        if (res.IsSucceeded)
        {
            ISN_Logger.Log("Success Restore Compleated");
        }
        else
        {
            ISN_Logger.Log("Error: " + res.Error.Code + " , " + res.Error.Message);
        }
    }

    void OnTransactionComplete(IOSStoreKitResult result) {
        ISN_Logger.Log("OnTransactionComplete: " + result.ProductIdentifier);
        ISN_Logger.Log("OnTransactionComplete: state: " + result.State);
        // Only the Failed and Purchased states are handled here; every other state is just logged
        // below.
        switch(result.State) {
            case InAppPurchaseState.Failed:
                ISN_Logger.Log("Transaction failed with error, code: " + result.Error.Code);
                ISN_Logger.Log("Transaction failed with error, description: " + result.Error.Message);
                break;
            case InAppPurchaseState.Purchased:
                // 복원의 경우, Purchased로 결제내역 파악
                if (isNoAdRestore)
                {
                    // In no-ad mode, takes the first non-consumable package with this product id
                    // that is not yet owned, records it and marks it owned.
                    for (int i = 0; i < GameDataBase.GetInstance().packageDatase.Count; i++)
                    {
                        if (GameDataBase.GetInstance().packageDatase[i].itemId == result.ProductIdentifier && GameDataBase.GetInstance().packageDatase[i].isNonConsume)
                        {
                            if (!Common.mainUserInfo.package[GameDataBase.GetInstance().packageDatase[i].index])
                            {
                                isRestored = true;
                                PackageData purchasePackageData = GameDataBase.GetInstance().GetPackageDataByItemID(result.ProductIdentifier);
                                restorePackageDatas.Add(purchasePackageData);
                                // Marking ownership now stops a second transaction for the same
                                // product from being collected twice in one restore.
                                Common.mainUserInfo.package[purchasePackageData.index] = true;
                                break;
                            }
                        }
                    }
                }
                else { 
                    // Otherwise, the first shop item with this id adds its total value to the cash
                    // to grant; one product can match both a shop item and a package.
                    for(int i = 0; i < GameDataBase.GetInstance().shopDatase.Count; i++) {
                        if(GameDataBase.GetInstance().shopDatase[i].itemId == result.ProductIdentifier) {
                            isRestored = true;
                            ShopData purchaseData = GameDataBase.GetInstance().GetShopDataByItemID(result.ProductIdentifier);
                            restoreCashSum += purchaseData.totalValue;
                            break;
                        }
                    }
                    for(int i = 0; i < GameDataBase.GetInstance().packageDatase.Count; i++) {
                        // A package matches only while not yet owned, consumable or not, and is
                        // then marked owned; the search stops at the first unowned package with
                        // this id.
                        if(GameDataBase.GetInstance().packageDatase[i].itemId == result.ProductIdentifier && !Common.mainUserInfo.package[GameDataBase.GetInstance().packageDatase[i].index]) {
                            if(!GameDataBase.GetInstance().packageDatase[i].isNonConsume || !Common.mainUserInfo.package[GameDataBase.GetInstance().packageDatase[i].index]) {
                                isRestored = true;
                                PackageData purchasePackageData = GameDataBase.GetInstance().GetPackageDataByItemID(result.ProductIdentifier);
                                restorePackageDatas.Add(purchasePackageData);
                                Common.mainUserInfo.package[purchasePackageData.index] = true;
                            }
                            break;
                        }
                    }
                }
                break;
        }

        if(result.State == InAppPurchaseState.Failed) { 
            ISN_Logger.Log("Transaction Failed Error code: " + result.Error.Code + "\nError description:" + result.Error.Message);
        } else {
            ISN_Logger.Log("Store Kit Response product " + result.ProductIdentifier + " state: " + result.State.ToString());
        }
    }

    /// <summary>
    /// Hides the loading overlay and shows a dialog listing what the restore granted, followed by
    /// the given result text. It then refreshes the lobby menus and empties the restore totals and
    /// list.
    /// </summary>
    public void EndCloudSave(string endCloudSaveResultDesc) {
        if (MainLobbyManager._instance != null)
        {
            MainLobbyManager._instance.loadingUI.SetActive(false);
        }
        else if (InGameManager.Instance != null)
        {
            InGameManager.Instance.loadingUI.SetActive(false);
        }

        // Builds a comma-separated list: the cash line first, if any, then each package's
        // description; for example, restored cash plus two packages give the cash text followed by
        // both package texts, separated by commas.
        string endDesc = string.Empty;
        if(restoreCashSum > 0 && endDesc != string.Empty) {
            endDesc += ", " + string.Format(StringDatabase.GetString("UI_RestorePurchasesCash"), FMUtil.FormatComma(restoreCashSum));
        }
        else if(restoreCashSum > 0 && endDesc == string.Empty){
            endDesc += string.Format(StringDatabase.GetString("UI_RestorePurchasesCash"), FMUtil.FormatComma(restoreCashSum));
        }
        foreach(PackageData packageData in restorePackageDatas) {
            if(endDesc != string.Empty) {
                endDesc += ", " + StringDatabase.GetString("PACKAGE_DESC_" + packageData.index);
            }
            else if(endDesc == string.Empty) {
                endDesc = StringDatabase.GetString("PACKAGE_DESC_" + packageData.index);
            }
        }

        // The dialog text is the completion string with the list filled in, then a new line and
        // the caller's text.
        DialogController.CreateDialog(StringDatabase.GetString("UI_RestorePurchasesCompleteTitle"), string.Format(StringDatabase.GetString("UI_RestorePurchasesCompleteDesc"), endDesc) + " \n" + endCloudSaveResultDesc , DialogController.DialogType.CONFIRM, null, null, false);
        if (MainLobbyManager._instance != null)
        {
            // In the lobby, updates the gold and cash display. If menu group 0 and the player view
            // are active, it redraws the home player and ability graph; otherwise, if group 3 is
            // active, it resets the package buttons.
            MainLobbyManager._instance.UpdateGoldCashMenu();
            HomePlayerInfoController _playerController = FindObjectOfType<HomePlayerInfoController>();
            if (MainLobbyManager._instance != null && MainLobbyManager._instance.mainMenuGroups[0].activeInHierarchy && _playerController != null && _playerController.gameObject.activeInHierarchy)
            {
                _playerController.ResetPlayer();
                MainLobbyManager._instance.mainMenuGroups[0].GetComponent<HomeMenuController>().abilityGraph.SetLineGraph(Common.mainUserInfo.powerAbility, Common.mainUserInfo.curvedAbility, Common.mainUserInfo.accuracyAbility);
            }
            else if (MainLobbyManager._instance != null && MainLobbyManager._instance.mainMenuGroups[3].activeInHierarchy)
            {
                MainLobbyManager._instance.mainMenuGroups[3].GetComponent<ShopMenuController>().BuyPackageReset();
            }
        }

        // Clearing here lets the next restore start from zero.
        isRestored = false;
        restoreCashSum = 0;
        restorePackageDatas.Clear();
    }

    /// <summary>
    /// Runs the grant step without a store restore, using the first package entry, then finishes
    /// through EndCloudSave like a real restore.
    /// </summary>
    public void DebugOnRestoreComplete()
    {
        PackageData purchasePackageData = GameDataBase.GetInstance().packageDatase[0];
        restorePackageDatas.Add(purchasePackageData);

        // Uses whatever cash total is already stored; nothing resets it before this call.
        if (restoreCashSum > 0)
        {
            Common.mainUserInfo.SetUserCash(restoreCashSum, "ChargeShopCash");
        }

        foreach (PackageData data in restorePackageDatas)
        {
            if (data.goldvalue > 0)
            {
                Common.mainUserInfo.SetUserGold(data.goldvalue, "PackageGold");
            }
            if (data.cashvalue > 0)
            {
                Common.mainUserInfo.SetUserCash(data.cashvalue, "PackageCash");
            }
            if (data.glassesvalue > 0)
            {
                int value = data.glassesvalue;
                Common.mainUserInfo.BuyParts(PlayerPartsType.Glasses, value);
            }
            if (data.topvalue > 0)
            {
                int value = data.topvalue;
                Common.mainUserInfo.BuyParts(PlayerPartsType.Top, value);
            }
            if (data.bottomvalue > 0)
            {
                int value = data.bottomvalue;
                Common.mainUserInfo.BuyParts(PlayerPartsType.Bottom, value);
            }
            if (data.socksvalue > 0)
            {
                int value = data.socksvalue;
                Common.mainUserInfo.BuyParts(PlayerPartsType.Socks, value);
            }
            if (data.shoesvalue > 0)
            {
                int value = data.shoesvalue;
                Common.mainUserInfo.BuyParts(PlayerPartsType.Shoes, value);
            }
            if (data.ballvalue > 0)
            {
                int value = data.ballvalue;
                Common.mainUserInfo.BuyParts(PlayerPartsType.Ball, value);
            }
        }
        isRestored = false;
        EndCloudSave(string.Empty);
    }
}

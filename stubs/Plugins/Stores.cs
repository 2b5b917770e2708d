// Stand-in for the store plugins (Velrovo Google billing, unified and iOS in-app purchase): nobody pays, so a purchase is cancelled and a restore finds nothing.
using System;
using System.Collections.Generic;
using UnityEngine;
using SA.Common.Models;
using SA.Common.Pattern;

public static class StoreStandIn
{
    /// <summary>Test-only: while true a purchase succeeds. Only a test's own call may set it; nothing in the game or the player does.</summary>
    public static bool TestPaid;
}

public enum ISN_InAppPriceTier { Tier0 }
public enum ISN_InAppType { Consumable, NonConsumable }
public enum UM_InAppType { Consumable, NonConsumable }
public enum InAppPurchaseState { Purchased, Failed }

public class IOSProductTemplate
{
    public string Id, DisplayName;
    public bool IsOpen;
    public ISN_InAppPriceTier PriceTier;
    public ISN_InAppType ProductType;
}

public class IOSNativeSettings
{
    public static IOSNativeSettings Instance { get; } = new IOSNativeSettings();

    public List<IOSProductTemplate> InAppProducts = new List<IOSProductTemplate>();
}

public class UM_InAppProduct
{
    public string id, DisplayName, Description, IOSId, AndroidId, WP8Id, AmazonId;
    public bool IsOpen;
    public UM_InAppType Type;
    public ISN_InAppPriceTier PriceTier;
    public Texture2D Texture;
}

public class UltimateMobileSettings
{
    public static UltimateMobileSettings Instance { get; } = new UltimateMobileSettings();

    public List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();
    public List<UM_Achievement> Achievements = new List<UM_Achievement>();
    public List<UM_Leaderboard> Leaderboards = new List<UM_Leaderboard>();

    public void AddProduct(UM_InAppProduct p) { InAppProducts.Add(p); }
    public void AddAchievement(UM_Achievement a) { Achievements.Add(a); }
    public void AddLeaderboard(UM_Leaderboard l) { Leaderboards.Add(l); }
}

public class IOSStoreKitResult
{
    public string ProductIdentifier;
    public InAppPurchaseState State;
    public Error Error;
}

public class IOSStoreKitRestoreResult
{
    public bool IsSucceeded;
    public Error Error;
}

public class IOSInAppPurchaseManager : Singleton<IOSInAppPurchaseManager>
{
    public static Action<IOSStoreKitResult> OnTransactionComplete = delegate { };
    public static Action<IOSStoreKitRestoreResult> OnRestoreComplete = delegate { };

    /// <summary>Nothing was ever bought, so the restore completes with no transaction.</summary>
    public void RestorePurchases()
    {
        OnRestoreComplete(new IOSStoreKitRestoreResult { IsSucceeded = true });
    }
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public IOSStoreKitResult IOS_PurchaseInfo;
}

public class UM_InAppClient
{
    public Action<UM_BillingConnectionResult> OnServiceConnected = delegate { };
    public Action<UM_PurchaseResult> OnPurchaseFinished = delegate { };

    /// <summary>The store service is reachable: it connects (paying is what fails).</summary>
    public void Connect()
    {
        OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true });
    }

    public void Purchase(string productId)
    {
        bool paid = StoreStandIn.TestPaid;
        IOSStoreKitResult info = new IOSStoreKitResult { ProductIdentifier = productId, State = paid ? InAppPurchaseState.Purchased : InAppPurchaseState.Failed };
        if (!paid)
            info.Error = new Error(2, "Payment cancelled by the user");
        Debug.Log("Store: purchase " + productId + (paid ? " paid (test)" : " cancelled"));
        OnPurchaseFinished(new UM_PurchaseResult { isSuccess = paid, IOS_PurchaseInfo = info });
    }
}

public static class UM_InAppPurchaseManager
{
    public static UM_InAppClient Client { get; } = new UM_InAppClient();
}

/// <summary>Answers VelrovoIABManager by SendMessage on its object, as the native plugin would.</summary>
public class VelrovoGoogleIAB
{
    public const int BILLING_RESPONSE_RESULT_OK = 0;
    public const int IABHELPER_USER_CANCELLED = -1005;

    public static VelrovoGoogleIAB Instance { get; } = new VelrovoGoogleIAB();

    // No store prices: the game shows its local ones.
    public Dictionary<string, string> itemPrices = new Dictionary<string, string>();

    /// <summary>Starts the billing setup, which reports OnSetupFinished.</summary>
    public void Init()
    {
        Send("OnSetupFinished", BILLING_RESPONSE_RESULT_OK);
    }

    public void RequestItemPrice()
    {
        Send("OnRecivedSKUPrice", "");
    }

    public void PurchaseItem(string itemId)
    {
        Send("OnPurchaseStart", itemId);
        if (StoreStandIn.TestPaid)
            Send("OnPurchaseFinished", itemId);
        else
            Send("OnError", IABHELPER_USER_CANCELLED);
    }

    public void CheckRecoveryPurchase()
    {
        Send("OnRecoveryPurchaseStart", "");
    }

    static void Send(string method, object arg)
    {
        GameObject manager = GameObject.Find("VelrovoIABManager");
        if (manager != null)
            manager.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
    }
}

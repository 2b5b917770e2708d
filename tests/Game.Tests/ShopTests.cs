/*
 * Plays the shop screens through Player clicks and checks gold, cash, owned items and dialog texts
 * against a new user's starting 3000 gold and 30 dia. Purchases go to the test store, which
 * answers cancelled unless StoreStandIn.TestPaid is set. The helpers read labels, confirm dialogs
 * and capture console output, which shows whether the store was reached or a restore ran.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The shop, the charge shop and packages, unified/iOS billing, and the rules they rest on.
public class ShopTests
{
    static string Text(string path) => LobbyTests.Text(path);
    static string DialogText() => Text("Dialog(Clone)/ContextLabel");
    /// <summary>
    /// Confirm both accepts a prompt and dismisses a result dialog, so it appears twice around most
    /// purchases.
    /// </summary>
    static void Confirm() => Player.Click("Dialog(Clone)/ConfirmButton");
    static UserInfo User => Common.mainUserInfo;

    /// <summary>What the game prints while act runs.</summary>
    static string Log(Action act)
    {
        // Console.Out is restored in finally, so a throwing act still leaves later output going to
        // the real console.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { act(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    /// <summary>A returning player past stage 1: entering the shop offers the packages.</summary>
    static void ToShopWithPackages()
    {
        TestHost.ToLobby();
        // isFirstPlay and the stage index are set before SHOP is clicked, since entering the shop
        // is what offers the packages.
        Prefs.SetBoolean(PrefsKeys.isFirstPlay, false);
        User.currentStageIndex = 1;
        Player.Click("Menu/SHOP");
    }

    [Fact]
    public void TheShopSellsAnItemForGoldAndAHairColour()
    {
        TestHost.ToLobby();
        Player.Click("Menu/SHOP");
        Player.Click("Tabs/Glasses");
        Assert.NotNull(Player.Find("Grid/0/Equiped"));
        Player.Click("Grid/1");
        // Glasses 1 costs 500, so the 3000 starting gold drops to 2500; the item is then owned and
        // equipped, and the ability labels change.
        Assert.Equal("500", Text("Items/Buy/CountLabel"));
        Assert.NotNull(Player.Find("Buy/CountLabel/Coin"));
        Assert.NotNull(Player.Find("AbilityGraph/Power/BackLine"));
        Player.Click("Items/Buy");
        Assert.Equal("Buy this item?", DialogText());
        Confirm();
        Assert.Equal(2500, User.gold);
        Assert.True(User.IsHaveItem(PlayerPartsType.Glasses, 1));
        Assert.Equal(1, User.GetEquipPartsIndex(PlayerPartsType.Glasses));
        Assert.Equal("2,500", Text("TopLeftAnchor/Gold"));
        Assert.NotNull(Player.Find("Grid/1/Equiped"));
        Assert.Equal("1%", Text("AbilityGraph/Power/Label"));
        Assert.Equal("3%", Text("AbilityGraph/Accuracy/Label"));
        Assert.Null(Player.Find("AbilityGraph/Power/BackLine"));
        // This Confirm closes the purchase-complete dialog.
        Confirm();
        // Item 10 is a package item: buying it through this tab grants nothing and takes no gold.
        Player.Click("Grid/10");
        Assert.NotNull(Player.Find("Items/Buy/PackageLabel"));
        Player.Click("Items/Buy");
        Confirm();
        Assert.False(User.IsHaveItem(PlayerPartsType.Glasses, 10));
        Assert.Equal(2500, User.gold);

        Player.Click("Tabs/Hair");
        // Hair colour 3 costs 500, so gold goes from 2500 to 2000 and the result dialog names the
        // hair colour.
        Player.Click("Colors/3");
        Assert.Equal("500", Text("Color/Change/CountLabel"));
        Player.Click("Color/Change");
        Confirm();
        Assert.Contains("Hair Color", DialogText());
        Assert.Equal(3, User.GetEquipPartsIndex(PlayerPartsType.HairColor));
        Assert.Equal(2000, User.gold);
        Assert.NotNull(Player.Find("Colors/3/Equiped"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheChargeShopSendsDiaPacksToTheStoreAndSellsGoldForDia()
    {
        TestHost.ToLobby();
        // Opening the charge shop first restores past purchases: the store has nothing to give back.
        Assert.Contains("Check Recovery Purchase", Log(() => Player.Click("TopLeftAnchor/Charge")));
        Assert.Null(Player.Find("Dialog(Clone)"));
        // Dia prices come from the store; the unpaid store answers cancelled and cash stays at the
        // starting 30.
        Assert.Equal("US$ 0.99", Text("Dia/0/PriceLabel"));
        Player.Click("ChargeShopPopup/Dia/0");
        Assert.Equal("Purchase cancelled.", DialogText());
        Assert.Equal(30, User.cash);
        Assert.Null(Player.Find("Loading"));
        Confirm();
        // Gold pack 3 trades 10 dia for 1,000 gold: cash 30 to 20, gold 3000 to 4000.
        Player.Click("ChargeShopPopup/Gold/3");
        Assert.Equal("Buy 1,000 gold?", DialogText());
        Confirm();
        Assert.Equal(20, User.cash);
        Assert.Equal(4000, User.gold);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheInGameChargePopupSellsAsTheLobbysDoes()
    {
        TestHost.ToLobby();
        Player.Click("Stage1");
        Player.Click("SelectedStage/Play");
        Player.Wait(3f);
        // Opened as a continue with too little cash opens it.
        InGameManager.Instance.chargePopupController.gameObject.SetActive(true);
        Player.Wait(0.1f);
        Player.Click("ChargePopup/Dia/2");
        Assert.Equal("Purchase cancelled.", DialogText());
        // The loading overlay is hidden again once the cancelled purchase returns.
        Assert.False(InGameManager.Instance.loadingUI.activeSelf);
        Confirm();
        Player.Click("ChargePopup/Gold/3");
        Confirm();
        Assert.Equal(4000, User.gold);
        Assert.Equal(20, User.cash);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ThePackagePopupListsAnUnownedPackageAndTheStoreAnswersUnpaid()
    {
        ToShopWithPackages();
        Assert.Equal("Pro Pack", Text("PackageShopPopup/Item/Title"));
        Assert.Equal("US$ 9.99", Text("Item/Buy/Price"));
        Player.Click("PackageShopPopup/Item/Buy");
        Assert.Equal("Purchase cancelled.", DialogText());
        // Package 2, Pro Pack, is offered first; unpaid, it stays unowned and gold stays at 3000.
        Assert.False(User.package[2]);
        Assert.Equal(3000, User.gold);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TooLittleMoneyLeadsToTheChargeShop()
    {
        TestHost.ToLobby();
        Player.Click("Menu/SHOP");
        Player.Click("Tabs/Glasses");
        // Glasses 7 costs more than the 3000 held, so confirming leads to the not-enough prompt
        // and on to the charge shop.
        Player.Click("Grid/7");
        Player.Click("Items/Buy");
        Confirm();
        Assert.Equal("Not enough. Go to the shop?", DialogText());
        Confirm();
        Assert.NotNull(Player.Find("ChargeShopPopup"));
        Assert.Equal(3000, User.gold);
        Assert.False(User.IsHaveItem(PlayerPartsType.Glasses, 7));

        // Gold pack 5 costs more than the 30 dia held.
        Player.Click("ChargeShopPopup/Gold/5");
        Assert.Equal("Not enough dia.", DialogText());
        Assert.Equal(30, User.cash);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void APaidPurchaseGrantsItsValueOnceAndAnOwnedPackageIsRefused()
    {
        ToShopWithPackages();
        // TestPaid makes the store report success; the finally block clears it so later tests see
        // unpaid purchases.
        StoreStandIn.TestPaid = true;
        try
        {
            Player.Click("PackageShopPopup/Item/Buy");
            Assert.Equal("[00ff00]Pro Pack[-] / Purchase complete.", DialogText().Replace("\n", " / "));
            Confirm();
            Assert.True(User.package[2]);
            // Pro Pack grants 10,000 gold (3000 to 13000) and ball 4, and the popup moves on to
            // Kit Pack, package 1.
            Assert.Equal(13000, User.gold);
            Assert.True(User.IsHaveItem(PlayerPartsType.Ball, 4));
            Assert.Equal("Kit Pack", Text("PackageShopPopup/Item/Title"));

            Player.Click("TopLeftAnchor/Charge");
            Player.Click("ChargeShopPopup/Dia/0");
            // A paid dia pack 0 adds 30 dia: 30 to 60.
            Assert.Equal(60, User.cash);
            Assert.Equal("60", Text("TopLeftAnchor/Cash"));
            Confirm();
            Player.Click("ChargeShopPopup/Close");

            // The Kit Pack is owned meanwhile (a cloud load): its buy button no longer reaches the store.
            User.package[1] = true;
            Assert.DoesNotContain("OnPurchaseStart", Log(() => Player.Click("PackageShopPopup/Item/Buy")));
            Assert.Equal("You already own this package.", DialogText());
            Assert.Equal(60, User.cash);
            // After the refusal the popup moves on to Starter Pack and cash is unchanged.
            Assert.Equal("Starter Pack", Text("PackageShopPopup/Item/Title"));
        }
        finally { StoreStandIn.TestPaid = false; }
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void UnifiedAndIosBillingAnswerUnpaidAndRestoreNothing()
    {
        TestHost.Fresh();
        GameDataBase.GetInstance().Initialize();
        GameDataBase.GetInstance().LoadData();
        Common.mainUserInfo = new UserInfo();
        User.LoadData();
        BillingManager billing = new GameObject("BillingManager").AddComponent<BillingManager>();
        string got = "";
        // Used directly, both purchase calls run only their cancelled callback.
        billing.StartPurchase(GameDataBase.GetInstance().shopDatase[0], () => got += "paid ", () => got += "failed ", () => got += "cancelled ");
        billing.StartPurchasePackage(GameDataBase.GetInstance().packageDatase[0], () => got += "paid ", () => got += "failed ", () => got += "cancelled ");
        Assert.Equal("cancelled cancelled ", got);

        // The unified store connects; the iOS restore then finds no transaction.
        billing.Initialize();
        // Two restores log twice, open no dialog and restore nothing: cash stays at
        // initAddDiaPerUser and package 0 stays unowned.
        string log = Log(() => { billing.OnRestoringPurchases(); billing.OnRestoringPurchases(); });
        Assert.Equal(2, log.Split("OnRestoringPurchases").Length - 1);
        Assert.Null(UnityEngine.Object.FindObjectOfType<DialogController>());
        Assert.Empty(billing.restorePackageDatas);
        Assert.Equal(Common.initAddDiaPerUser, User.cash);
        Assert.False(User.package[0]);
        Assert.Empty(EngineHost.Errors);
    }
}

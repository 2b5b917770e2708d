// The lobby's SHOP group, the charge popup and the package popup as the scene asset holds them.
using UnityEngine;
using static SceneKit;

public static partial class LobbyScene
{
    static ShopMenuController BuildShop(GameObject group)
    {
        ShopMenuController shop = group.AddComponent<ShopMenuController>();
        shop.partsCamera = Add<Camera>("PartsCamera", group);
        // The overview, the whole body, and the close view the part tabs use.
        shop.cameraPositions = new Transform[3];
        // The camera spots sit one unit up and 4, 3 and 2 units behind. The camera starts at spot
        // 0.
        float[] distance = { 4f, 3f, 2f };
        for (int i = 0; i < 3; i++)
        {
            shop.cameraPositions[i] = Obj("CameraPositions/" + i, group).transform;
            shop.cameraPositions[i].localPosition = new Vector3(0f, 1f, -distance[i]);
        }
        shop.partsCamera.transform.localPosition = shop.cameraPositions[0].localPosition;
        shop.playerPartController = PlayerModel(Obj("PlayerModel", group));
        shop.playerModel = shop.playerPartController.gameObject;
        // The shop's ball object is the parts controller's ball object.
        shop.ballPosition = shop.playerPartController.ballObject;
        shop.abilityGraph = AbilityGraph(Obj("AbilityGraph", group));
        // All eight tabs call OnClickedPartButton with their own object as the default parameter.
        // Each tab's selection glow starts hidden.
        foreach (string part in new[] { "Glasses", "Body", "Hair", "Top", "Bottom", "Socks", "Shoes", "Ball" })
        {
            Button("Tabs/" + part, group, shop, "OnClickedPartButton");
            Obj("Tabs/" + part + "/SelectedItemSubMenuGlow", group, false);
        }
        shop.closeButton = Button("Close", group, shop, "OnClickedInit");
        shop.subMenuItemGrid = Add<UIGrid>("SubMenu", group);

        GameObject colors = shop.selectedColorController = Obj("SubMenu/Color", group);
        ColorSelectController color = shop.colorSelectController = colors.AddComponent<ColorSelectController>();
        // The Change button carries a price label with dia and coin marks.
        color.changeButton = Button("Change", colors, color, "OnSelectedConfirm");
        PriceLabel(color.changeButton);
        // There is one color button per entry in Common.hairColors, so changing that array changes
        // the button count.
        color.colorButtons = new GameObject[Common.hairColors.Length];
        for (int i = 0; i < color.colorButtons.Length; i++)
        {
            GameObject button = color.colorButtons[i] = Button("Colors/" + i, colors, color, "OnSelectedColor");
            Add<UISprite>("Background", button);
            Label("Selected", button, "Selected");
            Label("Equiped", button, "Equipped");
        }

        GameObject items = shop.selectedItemController = Obj("SubMenu/Items", group);
        ItemSelectController item = shop.itemSelectController = items.AddComponent<ItemSelectController>();
        // The grid is a child of the scroll view, so item rows scroll with it.
        item.itemListScrollView = Add<UIScrollView>("ScrollView", items);
        item.itemListGrid = Add<UIGrid>("ScrollView/Grid", items);
        // The Buy button carries both the PACKAGE label and a price label.
        item.buyButton = Button("Buy", items, item, "OnClickedBuy");
        Label("PackageLabel", item.buyButton, "PACKAGE");
        PriceLabel(item.buyButton);
        return shop;
    }

    /// <summary>A price label with its dia and coin marks.</summary>
    static void PriceLabel(GameObject button)
    {
        // The dia and coin marks are children of CountLabel.
        Label("CountLabel", button);
        Obj("CountLabel/Dia", button);
        Obj("CountLabel/Coin", button);
    }

    /// <summary>The charge popup: three dia packs for the store, then the gold packs for dia (the in-game scene has one too).</summary>
    public static ChageDiaCoinController BuildChargeShop(GameObject popup)
    {
        ChageDiaCoinController charge = popup.AddComponent<ChageDiaCoinController>();
        // There are three dia packs and three gold packs. Gold buttons are named 3 to 5, so their
        // numbering continues after the dia buttons' 0 to 2.
        charge.diaButtons = new GameObject[3];
        charge.coinButtons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            charge.diaButtons[i] = Button("Dia/" + i, popup, charge, "OnClickedChargeDia");
            charge.coinButtons[i] = Button("Gold/" + (i + 3), popup, charge, "OnClickedChargeGold");
            // Dia and gold buttons get the same three labels.
            foreach (GameObject button in new[] { charge.diaButtons[i], charge.coinButtons[i] })
            {
                Label("TitleLabel", button);
                Label("CountLabel", button);
                Label("PriceLabel", button);
            }
        }
        charge.purchaseInfoObj = Obj("PurchaseInfo", popup);
        Label("PurchaseInfo/Label", popup, "Purchases are charged to your store account.");
        Button("Close", popup, charge, "ClosePopup");
        return charge;
    }

    static PackageShopContainer BuildPackageShop(GameObject popup)
    {
        PackageShopContainer package = popup.AddComponent<PackageShopContainer>();
        // The item container sits on the Item child, and its Buy button calls OnClickBuyItem on
        // it.
        PackageItemContainer item = package.packageItemContainer = Add<PackageItemContainer>("Item", popup);
        item.mainTexture = Add<UITexture>("Item/Image", popup);
        item.packageTitleLabel = Label("Item/Title", popup);
        item.packageDescLabel = Label("Item/Desc", popup);
        Button("Item/Buy", popup, item, "OnClickBuyItem");
        item.priceInAppLabel = Label("Item/Buy/Price", popup);
        package.purchaseInfoObj = Obj("PurchaseInfo", popup);
        Label("PurchaseInfo/Label", popup, "Purchases are charged to your store account.");
        package.todayNoShow = Button("TodayNoShow", popup, package, "OnTodayNoShow");
        Label("TodayNoShow/Label", popup, "Not today");
        package.todayNoShowCheck = Label("TodayNoShow/Check", popup, "V").gameObject;
        // Close calls OnClose on the package container.
        Button("Close", popup, package, "OnClose");
        return package;
    }
}

/*
 * Shop popup that sells dia through the in-app purchase manager and exchanges dia for gold. Start
 * copies the database's shop entries into purchaseShopData and fills one button per entry. It
 * renames each button to its entry index, so the click handlers can parse that index back into
 * selectedIndex. A dia button starts a store purchase whose result comes back through
 * SuccessPurchase, FailPurchase or CancelPurchase. A gold button deducts cash locally after a
 * confirm dialog. Purchase paths show the loading overlay of whichever lobby or in-game manager
 * exists and hide it when the result arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Scripts.Util;

public class ChageDiaCoinController : MonoBehaviour
{
    /// <summary>
    /// Index into purchaseShopData of the last tapped button, -1 until a click. The purchase
    /// callbacks read it when they fire, so a different value at that point credits a different
    /// entry.
    /// </summary>
    private int selectedIndex = -1;
    /// <summary>
    /// Green-tagged NGUI text describing the chosen item, reused in the success dialogs.
    /// </summary>
    private string buyDesc = string.Empty;

    public GameObject[] diaButtons;
    public GameObject[] coinButtons;
    public GameObject purchaseInfoObj;

    public List<ShopData> purchaseShopData = new List<ShopData>();

    void Start()
    {
        // The purchase info object is shown only when the system language is Korean.
        if (Common.GetSystemLanguage() == LanguageType.Korean)
        {
            purchaseInfoObj.SetActive(true);
        }
        else
        {
            purchaseInfoObj.SetActive(false);
        }

        VelrovoIABManager.Instance.CheckRecoveryPurchase();

        // List positions must match database positions, because button names carry the database
        // index and the handlers use it to index this list.
        purchaseShopData.Clear();

        for (int i = 0; i < GameDataBase.GetInstance().shopDatase.Count; ++i)
        {
            purchaseShopData.Add(GameDataBase.GetInstance().shopDatase[i]);

            // Dia entries use diaButtons at the same index as the database entry, while all other
            // entries use coinButtons[i - 3]. The database therefore has to list dia items at the
            // indices diaButtons covers and gold items from index 3 on; for example, entry 4 maps
            // to coinButtons[1].
            if (GameDataBase.GetInstance().shopDatase[i].type == ShopData.ChargeType._Dia)
            {
                diaButtons[i].name = i.ToString();
                diaButtons[i].transform.Find("TitleLabel").GetComponent<UILabel>().text = string.Format(StringDatabase.GetString("UI_RestorePurchasesCash"), GameDataBase.GetInstance().shopDatase[i].totalValue.ToString("#,##0"));
                diaButtons[i].transform.Find("CountLabel").GetComponent<UILabel>().text = GameDataBase.GetInstance().shopDatase[i].totalValue.ToString("#,##0");

                string str = string.Empty;
                // The store's price table, keyed by item id, is used when it has the item.
                // Otherwise the localized string named by localPrice is used.
                if (VelrovoGoogleIAB.Instance.itemPrices.Count == 0 || !VelrovoGoogleIAB.Instance.itemPrices.ContainsKey(GameDataBase.GetInstance().shopDatase[i].itemId))
                {
                    str = StringDatabase.GetString(GameDataBase.GetInstance().shopDatase[i].localPrice);
                }
                else
                {
                    str = VelrovoGoogleIAB.Instance.itemPrices[GameDataBase.GetInstance().shopDatase[i].itemId];
                }

                // A null, empty or "Error" price, or the literal "0.99 $", is replaced by the
                // localized price.
                if (str == null || str == "0.99 $" || str == string.Empty || str.Equals(string.Empty) || str == "Error")
                {
                    diaButtons[i].transform.Find("PriceLabel").GetComponent<UILabel>().text = StringDatabase.GetString(GameDataBase.GetInstance().shopDatase[i].localPrice);
                }
                else
                {
                    diaButtons[i].transform.Find("PriceLabel").GetComponent<UILabel>().text = str;
                }
            }
            else
            {
                coinButtons[i - 3].name = i.ToString();
                coinButtons[i - 3].transform.Find("TitleLabel").GetComponent<UILabel>().text = string.Format(StringDatabase.GetString("UI_RestorePurchasesGold"), GameDataBase.GetInstance().shopDatase[i].totalValue.ToString("#,##0"));
                coinButtons[i - 3].transform.Find("CountLabel").GetComponent<UILabel>().text = GameDataBase.GetInstance().shopDatase[i].totalValue.ToString("#,##0");
                // Gold items are priced in dia and shown with comma grouping.
                coinButtons[i - 3].transform.Find("PriceLabel").GetComponent<UILabel>().text = FMUtil.FormatComma(GameDataBase.GetInstance().shopDatase[i].price);
            }
        }
    }

    void OnEnable()
    {
        // Restarts the forward tween every time the popup is shown, including after ClosePopup
        // hides it.
        UIHelper.ResetForwardTweener(this.gameObject);
    }

    public void ClosePopup()
    {
        this.gameObject.SetActive(false);
    }

    public void OnClickedChargeDia(GameObject selectedButton)
    {
        // Start set the button name to the shop index. int.Parse throws if the button was never
        // renamed.
        selectedIndex = int.Parse(selectedButton.name);
        buyDesc = "[00ff00]" + System.String.Format(LocalizationText.GetLocalizeTextByKey("UI_RestorePurchasesCash"), purchaseShopData[selectedIndex].totalValue.ToString("#,##0")) + "[-]";
        StartPurchase();
    }

    public void OnClickedChargeGold(GameObject selectedButton)
    {
        selectedIndex = int.Parse(selectedButton.name);
        buyDesc = "[00ff00]" + System.String.Format(LocalizationText.GetLocalizeTextByKey("UI_RestorePurchasesGold"), purchaseShopData[selectedIndex].totalValue.ToString("#,##0")) + "[-]";

        // The exchange is refused with a dialog when the item's dia price exceeds the user's cash.
        if (purchaseShopData[selectedIndex].price > Common.mainUserInfo.GetUserCash())
        {
            DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), LocalizationText.GetLocalizeTextByKey("UI_NotEnoughCashDesc2"), DialogController.DialogType.CONFIRM);
            return;
        }

        // Runs only if the user confirms the dialog below. It deducts the price from cash, adds
        // totalValue gold, shows success and refreshes the lobby counters when a lobby exists. It
        // reads selectedIndex at confirm time.
        Action okAction = () =>
        {
            Common.mainUserInfo.SetUserCash(purchaseShopData[selectedIndex].price * -1, "ChargeShopGold");
            Common.mainUserInfo.SetUserGold(purchaseShopData[selectedIndex].totalValue, "ChargeShopGold");
            if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
            {
                DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), buyDesc + "\n" + "\n" + LocalizationText.GetLocalizeTextByKey("UI_BuyDialogSuccess"), DialogController.DialogType.CONFIRM);
            }
            else
            {
                DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), buyDesc + "\n" + "\n" + LocalizationText.GetLocalizeTextByKey("UI_BuyDialogSuccess"), DialogController.DialogType.CONFIRM);
            }
            if (null != MainLobbyManager._instance)
            {
                MainLobbyManager._instance.UpdateGoldCashMenu();
            }
        };

        string descStr = string.Empty;
        descStr = string.Format(LocalizationText.GetLocalizeTextByKey("UI_ShopBuyGoldDesc"), FMUtil.FormatComma(purchaseShopData[selectedIndex].totalValue));

		DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), descStr, DialogController.DialogType.CONFIRM_CANCEL, okAction);
    }

    /// <summary>
    /// Shows the cancel dialog only and leaves the loading overlay as it is.
    /// </summary>
    public void _onCancel()
    {
		DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), LocalizationText.GetLocalizeTextByKey("UI_PurchaseCancel"), DialogController.DialogType.CONFIRM);
    }

    /// <summary>
    /// Shows the loading overlay, preferring the lobby's over the in-game one, then hands the
    /// chosen entry and the three result callbacks to the purchase manager.
    /// </summary>
    public void StartPurchase()
    {
        if (null != MainLobbyManager._instance)
        {
            MainLobbyManager._instance.loadingUI.SetActive(true);
        }
        else if (null != InGameManager.Instance)
        {
            InGameManager.Instance.loadingUI.SetActive(true);
        }

        VelrovoIABManager.Instance.OnBuyItem(purchaseShopData[selectedIndex], SuccessPurchase, FailPurchase, CancelPurchase);
    }

    /// <summary>
    /// Hides the overlay, credits totalValue cash for the selected entry, shows success and
    /// refreshes the lobby counters. Dialog text comes from LocalizationText when the game service
    /// is connected and from StringDatabase otherwise.
    /// </summary>
    public void SuccessPurchase()
    {
        if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
        {
            if (null != MainLobbyManager._instance)
            {
                MainLobbyManager._instance.loadingUI.SetActive(false);
            }
            else if (null != InGameManager.Instance)
            {
                InGameManager.Instance.loadingUI.SetActive(false);
            }
            Common.mainUserInfo.SetUserCash(purchaseShopData[selectedIndex].totalValue, "ChargeShopCash");
            DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), buyDesc + "\n" + "\n" + LocalizationText.GetLocalizeTextByKey("UI_BuyDialogSuccess"), DialogController.DialogType.CONFIRM);
            if (null != MainLobbyManager._instance)
            {
                MainLobbyManager._instance.UpdateGoldCashMenu();
            }
        }
        else
        {
            if (null != MainLobbyManager._instance)
            {
                MainLobbyManager._instance.loadingUI.SetActive(false);
            }
            else if (null != InGameManager.Instance)
            {
                InGameManager.Instance.loadingUI.SetActive(false);
            }

            Common.mainUserInfo.SetUserCash(purchaseShopData[selectedIndex].totalValue, "ChargeShopCash");
            DialogController.CreateDialog(StringDatabase.GetString("UI_DialogTitleMessage"), buyDesc + "\n" + "\n" + StringDatabase.GetString("UI_BuyDialogSuccess"), DialogController.DialogType.CONFIRM);
            if (null != MainLobbyManager._instance)
            {
                MainLobbyManager._instance.UpdateGoldCashMenu();
            }
        }
    }

    /// <summary>
    /// Hides the overlay and shows the failure dialog without changing any currency.
    /// </summary>
    public void FailPurchase()
    {
        if (null != MainLobbyManager._instance)
        {
            MainLobbyManager._instance.loadingUI.SetActive(false);
        }
        else if (null != InGameManager.Instance)
        {
            InGameManager.Instance.loadingUI.SetActive(false);
        }

        DialogController.CreateDialog(StringDatabase.GetString("UI_DialogTitleMessage"), StringDatabase.GetString("UI_PurchaseFail"), DialogController.DialogType.CONFIRM);
    }

    /// <summary>
    /// Hides the overlay and shows the cancel dialog without changing any currency.
    /// </summary>
    public void CancelPurchase()
    {
        if (null != MainLobbyManager._instance)
        {
            MainLobbyManager._instance.loadingUI.SetActive(false);
        }
        else if (null != InGameManager.Instance)
        {
            InGameManager.Instance.loadingUI.SetActive(false);
        }

        DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), LocalizationText.GetLocalizeTextByKey("UI_PurchaseCancel"), DialogController.DialogType.CONFIRM);
    }

    /// <summary>
    /// Hides the overlay and shows the success text with the given cloud-save result appended, then
    /// refreshes the lobby. It credits nothing itself.
    /// </summary>
    public void EndCloudSave(string endCloudSaveResultDesc)
    {
        if (null != MainLobbyManager._instance)
        {
            MainLobbyManager._instance.loadingUI.SetActive(false);
        }
        else if (null != InGameManager.Instance)
        {
            InGameManager.Instance.loadingUI.SetActive(false);
        }

        DialogController.CreateDialog(StringDatabase.GetString("UI_DialogTitleMessage"), buyDesc + "\n" + "\n" + StringDatabase.GetString("UI_BuyDialogSuccess") + " \n" + endCloudSaveResultDesc, DialogController.DialogType.CONFIRM);

        if (null != MainLobbyManager._instance)
        {
            MainLobbyManager._instance.UpdateGoldCashMenu();
        }
    }
    public void OnClickPurchaseInfoButton()
    {
        // Opens the purchase info address from GameConstants through Application.OpenURL.
        Application.OpenURL(GameConstants.COUPANG_PURCHASE_URL);
    }
}

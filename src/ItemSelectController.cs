/*
 * Builds and drives a scrollable item list for one player part type. Initialize replaces the
 * grid's icons with one per item, names each icon by its array position, marks owned and equipped
 * icons, and wires every click to OnSelectedItem. Selecting an owned item equips it and redraws
 * the ability graph; selecting an unowned one shows the buy button with its price and previews the
 * ability change. OnSelectedItem, SortHaveItem and OnClickedBuy parse icon names back into
 * indexes, so names must stay numeric. Reset and PackageBuyReset re-run the selection and the
 * owned-first sort so the list reflects current ownership.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One catalogue row. dia is shown as the price whenever it is nonzero, otherwise gold; power,
/// curved and accuracy feed the ability graph; isPackage blocks buying the item on its own.
/// </summary>
public class ItemData
{
    public int index;
    public string name;
    public int gold;
    public int dia;
    public int limitLevel;
    public int power;
    public int curved;
    public int accuracy;
    public bool isPackage;
}

public class ItemSelectController : MonoBehaviour
{
    public ShopMenuController shotMenuRoot;
    public PlayerPartsType partsType;
    public UIScrollView itemListScrollView;
    public UIGrid itemListGrid;
    public GameObject selectedButton;
    public GameObject buyButton;

    /// <summary>
    /// Both callbacks stay null until Initialize sets them; OnClickedBuy and OnSelectedItem invoke
    /// them.
    /// </summary>
    Action<int, PlayerPartsType> _onBuyItemFunc;
    Action<PlayerPartsType, int> _onChangeParts;

    public void Initialize(PlayerPartsType partsType, ItemData[] itemDatas, int equipItemIndex, Action<int, PlayerPartsType> onBuyItemFunc, Action<PlayerPartsType, int> onChangeParts)
    {
        _onChangeParts = onChangeParts;
        _onBuyItemFunc = onBuyItemFunc;
        this.partsType = partsType;

        List<Transform> childList = itemListGrid.GetChildList();

        for(int i=0;i<childList.Count;i++)
        {
            // Destroy takes effect only at the end of the frame, so each icon is detached first to
            // drop it from the grid before the new icons are added and positioned.
            childList[i].parent = null;
            Destroy(childList[i].gameObject);
        }

        childList.Clear();

        itemListGrid.repositionNow = true;
        itemListScrollView.ResetPosition();

        GameObject itemIcon = Common.ResourceLoad("Prefabs/UI/ItemListIcon", FileType.prefab, true) as GameObject;

        for(int i=0;i<itemDatas.Length;i++)
        {
            // For these part types the last entry in itemDatas is never listed.
            if( partsType == PlayerPartsType.Glasses ||
                partsType == PlayerPartsType.Top ||
                partsType == PlayerPartsType.Bottom ||
                partsType == PlayerPartsType.Socks ||
                partsType == PlayerPartsType.Shoes ||
                partsType == PlayerPartsType.Ball)
            {
                // For example, with five entries only icons 0 to 3 are created.
                if (i == itemDatas.Length - 1)
                {
                    break;
                }
            }

            GameObject itemObject = Instantiate(itemIcon, Vector3.zero, Quaternion.identity, itemListGrid.transform) as GameObject;
            // The name is the array position i, not itemDatas[i].index; later handlers parse it to
            // look up item data and ownership.
            itemObject.name = i.ToString();
            itemObject.transform.Find("ItemSprite").gameObject.GetComponent<UISprite>().spriteName = partsType.ToString() + "_" + itemDatas[i].index.ToString();
            itemObject.transform.Find("Haved").gameObject.SetActive(Common.mainUserInfo.IsHaveItem(partsType, i));
            itemObject.transform.Find("Equiped").gameObject.SetActive(equipItemIndex == itemDatas[i].index);
            // The equipped icon also starts out selected and becomes selectedButton; if no entry
            // matches, selectedButton keeps its earlier value.
            itemObject.transform.Find("Selected").gameObject.SetActive(equipItemIndex == itemDatas[i].index);
            if (equipItemIndex == itemDatas[i].index)
            {
                selectedButton = itemObject;
            }
            // NGUI colour tags show curved, accuracy and power in three colours, with "[-]"
            // closing each colour.
            itemObject.transform.Find("AbilityLabel").gameObject.GetComponent<UILabel>().text = "[00DAFFFF]" + itemDatas[i].curved.ToString() + "[-] " +
                "[FF001AFF]" + itemDatas[i].accuracy.ToString() + "[-] " +
                "[FFA400FF]" + itemDatas[i].power.ToString() + "[-]";


            // The method is bound by name, and this icon is passed as its argument so that the
            // handler knows which icon was clicked.
            EventDelegate onClickFunc = new EventDelegate(this, "OnSelectedItem");
            onClickFunc.parameters[0] = new EventDelegate.Parameter(itemObject);
            EventDelegate.Add(itemObject.GetComponent<UIButton>().onClick, onClickFunc);
        }

        buyButton.SetActive(false);

        SortHaveItem();
    }

    public void OnSelectedItem(GameObject selectedButton)
    {
        // The icon name gives the array position used for ownership, equipping and data lookup.
        int itemIndex = int.Parse(selectedButton.name);

        if (null != this.selectedButton)
        {
            this.selectedButton.transform.Find("Selected").gameObject.SetActive(false);
        }

        this.selectedButton = selectedButton;
        this.selectedButton.transform.Find("Selected").gameObject.SetActive(true);

        if (Common.mainUserInfo.IsHaveItem(partsType, itemIndex))
        {
            Common.mainUserInfo.EquipPartsToPlayer(partsType, itemIndex);
            buyButton.SetActive(false);

            shotMenuRoot.abilityGraph.SetLineGraph(Common.mainUserInfo.powerAbility, Common.mainUserInfo.curvedAbility, Common.mainUserInfo.accuracyAbility);
        }
        else
        {
            // The preview adds the difference from the equipped item: current power 50, candidate
            // 12 and equipped 8 draw the back line at 54.
            ItemData itemData = GameDataBase.GetInstance().GetItemDatasByPartstype(partsType)[itemIndex];
            ItemData equipItem = GameDataBase.GetInstance().GetItemDatasByPartstype(partsType)[Common.mainUserInfo.GetEquipPartsIndex(partsType)];

            buyButton.SetActive(true);
            if (false == itemData.isPackage)
            {
                buyButton.transform.Find("PackageLabel").gameObject.SetActive(false);
                buyButton.transform.Find("CountLabel").gameObject.SetActive(true);

                // For example, gold 12500 and dia 0 show "12,500" with the coin icon; if both are
                // zero the label reads "0" and neither icon is shown.
                buyButton.transform.Find("CountLabel").gameObject.GetComponent<UILabel>().text = (itemData.dia == 0 ? itemData.gold : itemData.dia).ToString("#,##0");

                buyButton.transform.Find("CountLabel/Dia").gameObject.SetActive(itemData.dia != 0);
                buyButton.transform.Find("CountLabel/Coin").gameObject.SetActive(itemData.dia == 0 && itemData.gold != 0);
            }
            else
            {
                buyButton.transform.Find("CountLabel").gameObject.SetActive(false);
                buyButton.transform.Find("PackageLabel").gameObject.SetActive(true);
            }

            shotMenuRoot.abilityGraph.SetBackLine(Common.mainUserInfo.powerAbility + itemData.power - equipItem.power,
                Common.mainUserInfo.curvedAbility + itemData.curved - equipItem.curved,
                Common.mainUserInfo.accuracyAbility + itemData.accuracy - equipItem.accuracy);
        }

        // Fires for every selection, owned or not.
        _onChangeParts(partsType, itemIndex);


        // Equipping may have changed, so every icon's equipped and owned markers are recomputed
        // from the user data.
        List<Transform> childList = itemListGrid.GetChildList();

        for (int i = 0; i < childList.Count; i++)
        {
            Transform child = childList[i];
            child.Find("Equiped").gameObject.SetActive(int.Parse(child.name) == Common.mainUserInfo.GetEquipPartsIndex(partsType));
            child.Find("Haved").gameObject.SetActive(Common.mainUserInfo.IsHaveItem(partsType, int.Parse(child.name)));
        }
    }

    /// <summary>
    /// Builds newItemIcons as the owned icons followed by the rest in their existing order,
    /// detaches the non-owned icons, then re-parents every icon in list order before asking the
    /// grid to reposition.
    /// </summary>
    void SortHaveItem()
    {
        List<Transform> childList = itemListGrid.GetChildList();
        List<Transform> newItemIcons = new List<Transform>();
        int count = childList.Count;

        for (int i = 0; i < count; ++i)
        {
            if (Common.mainUserInfo.IsHaveItem(this.partsType, int.Parse(childList[i].name)))
            {
                newItemIcons.Add(childList[i]);
            }
        }

        int iIndex = 0;
        while (iIndex < newItemIcons.Count)
        {
            // This removes only from the local list; the transforms are untouched until the
            // re-parenting below.
            Transform findObject = childList.Find(delegate (Transform find)
            {
                return find == newItemIcons[iIndex];
            });
            if (null != findObject)
            {
                childList.Remove(findObject);
            }
            ++iIndex;
        }
        for (int i = 0; i < childList.Count; ++i)
        {
            newItemIcons.Add(childList[i]);
        }

        for (int i = 0; i < childList.Count; ++i)
        {
            childList[i].parent = null;
        }

        for (int i = 0; i < newItemIcons.Count; ++i)
        {
            newItemIcons[i].parent = itemListGrid.transform;
        }

        itemListGrid.repositionNow = true;
        itemListScrollView.ResetPosition();
    }

    public void OnClickedBuy()
    {
        int selectItemIndex = int.Parse(selectedButton.name);
        ItemData itemData = GameDataBase.GetInstance().GetItemDatasByPartstype(partsType)[selectItemIndex];
        // A package-only item is sold only in its package.
        if (itemData.isPackage)
            return;

        // The buy callback receives the selected icon's array position and this part type.
        _onBuyItemFunc(int.Parse(selectedButton.name), partsType);
    }

    public void Reset()
    {
        // Re-applies the current selection, either equipping or previewing the purchase, then
        // re-sorts so that newly owned icons move up.
        OnSelectedItem(selectedButton);
        SortHaveItem();
    }

    public void PackageBuyReset()
    {
        // Unlike Reset, this tolerates having no selection, then lets the shop menu refresh its
        // package state.
        if(selectedButton != null)
        {
            OnSelectedItem(selectedButton);
        }

        SortHaveItem();

        if (shotMenuRoot != null)
        {
            shotMenuRoot.BuyPackageReset();
        }
    }
}

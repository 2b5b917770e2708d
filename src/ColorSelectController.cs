/*
 * Colour picker panel. InitializeColor tints one button per colour and pre-selects the skin
 * colour. OnSelectedColor marks the chosen button, reports it through the select callback and
 * shows the change button with its cost only when the choice differs from the equipped index.
 * OnSelectedConfirm sends the choice to the apply callback. Button names must be their integer
 * indices, because the selection is parsed from them.
 */
using UnityEngine;
using System;

public class ColorSelectController : MonoBehaviour
{
	public GameObject changeButton;
	public GameObject[] colorButtons;

	private PlayerPartsType partsType;

	private GameObject selectedButton;
	private int changeCost = 0;
	private bool isUseCoin = false;

	private Action<int> _onSelectedColorFunc;
	private Action<int, PlayerPartsType> _onApplyColorFunc;

	public void InitializeColor(int changeCost, bool isUseCoin, PlayerPartsType partsType, uint[] colors, int skinColorIndex, Action<int> onSelectedColorFunc, Action<int, PlayerPartsType> onApplyColorFunc)
	{
		this.changeCost = changeCost;
		this.isUseCoin = isUseCoin;
		this.partsType = partsType;
		_onSelectedColorFunc = onSelectedColorFunc;
		_onApplyColorFunc = onApplyColorFunc;

		// colors needs at least as many entries as colorButtons.
		for (int i = 0; i < colorButtons.Length; ++i)
		{
			colorButtons[i].transform.Find("Background").GetComponent<UISprite>().color = NGUIMath.HexToColor(colors[i]);
			colorButtons[i].transform.Find("Selected").gameObject.SetActive(false);

			if (skinColorIndex == i)
				OnSelectedColor(colorButtons[i]);
		}
    }

    public void Reset()
    {
        // Re-selects the current button to refresh the markers, so a selection must already exist.
        OnSelectedColor(selectedButton);
    }

	public void OnSelectedColor(GameObject selectedButton)
	{
		int selectedIndex = int.Parse(selectedButton.name);

		if (null != this.selectedButton)
		{
			this.selectedButton.transform.Find("Selected").gameObject.SetActive(false);
		}

		this.selectedButton = selectedButton;
		selectedButton.transform.Find("Selected").gameObject.SetActive(true);

		_onSelectedColorFunc.Invoke(selectedIndex);

		changeButton.transform.Find("CountLabel").gameObject.GetComponent<UILabel>().text = changeCost.ToString("#,##0");
		changeButton.transform.Find("CountLabel/Dia").gameObject.SetActive(!isUseCoin);
		changeButton.transform.Find("CountLabel/Coin").gameObject.SetActive(isUseCoin);
		// The change button is hidden when the choice is already the equipped one.
		changeButton.SetActive(Common.mainUserInfo.GetEquipPartsIndex(partsType) == selectedIndex ? false : true);

		for (int i = 0; i < colorButtons.Length; ++i)
		{
			colorButtons[i].transform.Find("Equiped").gameObject.SetActive(false);
		}
		// The equipped index from user info gets the Equiped marker, whichever button is selected.
		colorButtons[Common.mainUserInfo.GetEquipPartsIndex(partsType)].transform.Find("Equiped").gameObject.SetActive(true);
	}

	public void OnSelectedConfirm()
	{
		int selectedIndex = int.Parse(selectedButton.name);
		_onApplyColorFunc.Invoke(selectedIndex, partsType);
	}
}

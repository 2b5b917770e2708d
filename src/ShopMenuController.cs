/*
 * Drives a shop screen where the player previews and buys character parts and colours. Enabling
 * the screen or pressing init sends the camera to the first preset and rebuilds the model from the
 * equipped indexes. Clicking a part button records its type, sends the camera to the third preset,
 * and sets up the colour and/or item selectors with preview and buy callbacks. Update eases the
 * camera toward its target each frame and turns the model or ball while the mouse is dragged. Buy
 * handlers open a confirm dialog whose OK callback checks funds, deducts currency, equips the
 * choice and refreshes the lobby currency display.
 */
using System;
using Assets.Scripts.Util;
using UnityEngine;

public class ShopMenuController : MonoBehaviour
{
	/// <summary>
	/// OnClickedInit at the end sets a non-null camera target, which Update needs before it does
	/// anything.
	/// </summary>
	private void OnEnable()
	{
		this.abilityGraph.SetLineGraph(Common.mainUserInfo.powerAbility, Common.mainUserInfo.curvedAbility, Common.mainUserInfo.accuracyAbility);
		this.playerPartController.AllResetPlayerParts(Common.mainUserInfo.equipItemIndexs);
		this.OnClickedInit();
	}

	public void OnClickedPartButton(GameObject selectedObject)
	{
		this.playerModel.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		// The part type comes from the clicked GameObject's name, so each button must be named
		// exactly after a PlayerPartsType member.
		this.selectedType = EnumUtil<PlayerPartsType>.Parse(selectedObject.name.ToString());
		this.moveEndPosTrans = this.cameraPositions[2];
		// The glow child on the previous button is switched off before the new one is lit, so only
		// one button shows it at a time.
		if (null != this.selectedItemSubButton)
		{
			Transform oldGlow = this.selectedItemSubButton.transform.Find("SelectedItemSubMenuGlow");
			if (null != oldGlow)
			{
				oldGlow.gameObject.SetActive(false);
			}
		}
		this.selectedItemSubButton = selectedObject;
		Transform newGlow = this.selectedItemSubButton.transform.Find("SelectedItemSubMenuGlow");
		if (null != newGlow)
		{
			newGlow.gameObject.SetActive(true);
		}
		// SelectedSubMenu below sets the grid active again whatever the type.
		this.closeButton.SetActive(this.selectedType != PlayerPartsType.Start);
		this.subMenuItemGrid.gameObject.SetActive(this.selectedType != PlayerPartsType.Start);
		this.SelectedSubMenu(this.selectedType);
	}

	private void Update()
	{
		// With no target there is nothing to animate, and drag rotation is skipped too.
		if (null == this.moveEndPosTrans)
		{
			return;
		}
		// With speed 10 at 60 fps, t is about 0.167, so each frame covers about a sixth of the
		// remaining distance and slows as it nears the target.
		this.partsCamera.transform.position = Vector3.Lerp(this.partsCamera.transform.position, this.moveEndPosTrans.position, Time.deltaTime * this.cameraMoveSpeed);
		this.partsCamera.transform.rotation = Quaternion.Lerp(this.partsCamera.transform.rotation, this.moveEndPosTrans.rotation, Time.deltaTime * this.cameraMoveSpeed);
		// float.MaxValue marks that no drag is in progress.
		if (Input.GetMouseButtonDown(0))
		{
			this.preTouchXPosition = Input.mousePosition.x;
		}
		if (Input.GetMouseButtonUp(0))
		{
			this.preTouchXPosition = float.MaxValue;
		}
		if (this.preTouchXPosition != float.MaxValue)
		{
			// The offset is measured from the press position, which is not updated while dragging,
			// so holding 100 px to the right keeps turning about 100 degrees per second in the
			// negative direction.
			float dragOffset = Input.mousePosition.x - this.preTouchXPosition;
			// The ball menu turns the ball holder; every other type turns the player model.
			if (this.selectedType != PlayerPartsType.Ball)
			{
				this.playerModel.transform.Rotate(Vector3.up, dragOffset * Time.deltaTime * -1f);
			}
			else
			{
				this.ballPosition.transform.Rotate(Vector3.up, dragOffset * Time.deltaTime * -1f);
			}
		}
	}

	public void OnClickedInit()
	{
		this.closeButton.SetActive(false);
		this.subMenuItemGrid.gameObject.SetActive(false);
		// Index 0 is the starting camera preset.
		this.moveEndPosTrans = this.cameraPositions[0];
		this.selectedType = PlayerPartsType.Start;
		if (null != this.selectedItemSubButton)
		{
			Transform glow = this.selectedItemSubButton.transform.Find("SelectedItemSubMenuGlow");
			if (null != glow)
			{
				glow.gameObject.SetActive(false);
			}
		}
		this.playerPartController.AllResetPlayerParts(Common.mainUserInfo.equipItemIndexs);
		this.playerModel.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		// The ball is reset for the equipped ball index, read through the enum's integer value.
		this.playerPartController.ResetBallRotate(Common.mainUserInfo.equipItemIndexs[(int)PlayerPartsType.Ball]);
		// Clears any drag still in progress.
		this.preTouchXPosition = float.MaxValue;
	}

	/// <summary>
	/// Body shows only the skin colour selector, Hair shows both the hair colour and item
	/// selectors, and every other type shows only the item selector. The item selector receives the
	/// type's item list, the equipped index, the buy callback and ChangeParts for previews.
	/// </summary>
	private void SelectedSubMenu(PlayerPartsType selectedSubMenu)
	{
		if (selectedSubMenu != PlayerPartsType.Body)
		{
			if (selectedSubMenu != PlayerPartsType.Hair)
			{
				this.selectedColorController.SetActive(false);
				this.selectedItemController.SetActive(true);
				this.itemSelectController.Initialize(selectedSubMenu, GameDataBase.GetInstance().GetItemDatasByPartstype(selectedSubMenu), Common.mainUserInfo.equipItemIndexs[(int)selectedSubMenu], new Action<int, PlayerPartsType>(this.OnBuyPartsButton), new Action<PlayerPartsType, int>(this.playerPartController.ChangeParts));
			}
			else
			{
				this.selectedColorController.SetActive(true);
				this.selectedItemController.SetActive(true);
				// The hair colour index is read from the HairColor slot, while the item selector
				// below uses the Hair slot.
				this.colorSelectController.InitializeColor(Common.hairColorChangeCost, Common.isHairColorChangeCoin, PlayerPartsType.HairColor, Common.hairColors, Common.mainUserInfo.GetEquipPartsIndex(PlayerPartsType.HairColor), new Action<int>(this.playerPartController.ChangeHairColorToIndex), new Action<int, PlayerPartsType>(this.OnBuyColorButton));
				this.itemSelectController.Initialize(selectedSubMenu, GameDataBase.GetInstance().GetItemDatasByPartstype(selectedSubMenu), Common.mainUserInfo.equipItemIndexs[(int)selectedSubMenu], new Action<int, PlayerPartsType>(this.OnBuyPartsButton), new Action<PlayerPartsType, int>(this.playerPartController.ChangeParts));
			}
		}
		else
		{
			this.selectedColorController.SetActive(true);
			this.selectedItemController.SetActive(false);
			this.colorSelectController.InitializeColor(Common.skinColorChangeCost, Common.isSkinColorChangeCoin, PlayerPartsType.Body, Common.skinColors, Common.mainUserInfo.GetEquipPartsIndex(PlayerPartsType.Body), new Action<int>(this.playerPartController.ChangeBodyColorToIndex), new Action<int, PlayerPartsType>(this.OnBuyColorButton));
		}
		this.subMenuItemGrid.gameObject.SetActive(true);
		this.subMenuItemGrid.Reposition();
		this.itemSelectController.shotMenuRoot = this;
		// Rebuilding from the equipped indexes discards any unbought preview left from the
		// previous sub-menu.
		this.playerPartController.AllResetPlayerParts(Common.mainUserInfo.equipItemIndexs);
		this.abilityGraph.SetLineGraph(Common.mainUserInfo.powerAbility, Common.mainUserInfo.curvedAbility, Common.mainUserInfo.accuracyAbility);
		this.playerModel.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		this.playerPartController.ResetBallRotate(Common.mainUserInfo.equipItemIndexs[(int)PlayerPartsType.Ball]);
	}

	private void _onGotoBuyDiaCoin()
	{
		MainLobbyManager._instance.OnClickedChargeShop();
	}

	/// <summary>
	/// Only the confirm dialog opens here; all purchase work runs in okCallback, which captures
	/// colorIndex and partsType and runs when the dialog's confirm action fires.
	/// </summary>
	private void OnBuyColorButton(int colorIndex, PlayerPartsType partsType)
	{
		Action okCallback = delegate()
		{
			string boughtName = string.Empty;
			if (partsType == PlayerPartsType.Body)
			{
				// The flag picks the wallet: with the flag set, cost 500 and 300 coins, the
				// not-enough dialog opens, its confirm goes to the charge shop and nothing is
				// deducted.
				if ((Common.isSkinColorChangeCoin && Common.skinColorChangeCost > Common.mainUserInfo.GetUserCoin()) || (!Common.isSkinColorChangeCoin && Common.skinColorChangeCost > Common.mainUserInfo.GetUserCash()))
				{
					DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), Common.isSkinColorChangeCoin ? LocalizationText.GetLocalizeTextByKey("UI_NotEnoughGoldDesc") : StringDatabase.GetString("UI_NotEnoughCashDesc"), DialogController.DialogType.CONFIRM_CANCEL, new Action(this._onGotoBuyDiaCoin), null, false, string.Empty, false);
					UnityEngine.Debug.Log(111111111111111L);
					return;
				}
				if (Common.isSkinColorChangeCoin)
				{
					// A negative amount deducts, and the string labels the change.
					Common.mainUserInfo.SetUserGold(-Common.skinColorChangeCost, "Change SkinColor, coin");
				}
				else
				{
					Common.mainUserInfo.SetUserCash(-Common.skinColorChangeCost, "Change skinColor, cash");
				}
				boughtName = "[00ff00] Skin Color [-]";
			}
			else if (partsType == PlayerPartsType.HairColor)
			{
				if ((Common.isHairColorChangeCoin && Common.hairColorChangeCost > Common.mainUserInfo.GetUserCoin()) || (!Common.isHairColorChangeCoin && Common.hairColorChangeCost > Common.mainUserInfo.GetUserCash()))
				{
					DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), Common.isHairColorChangeCoin ? StringDatabase.GetString("UI_NotEnoughGoldDesc") : LocalizationText.GetLocalizeTextByKey("UI_NotEnoughCashDesc"), DialogController.DialogType.CONFIRM_CANCEL, new Action(this._onGotoBuyDiaCoin), null, false, string.Empty, false);
					UnityEngine.Debug.Log(22222222222222L);
					return;
				}
				if (Common.isHairColorChangeCoin)
				{
					Common.mainUserInfo.SetUserGold(-Common.hairColorChangeCost, "Change HairColor, coin");
				}
				else
				{
					Common.mainUserInfo.SetUserCash(-Common.hairColorChangeCost, "Change HairColor, cash");
				}
				boughtName = LocalizationText.GetLocalizeTextByKey("[00ff00] Hair Color [-]");
			}
			// For a parts type other than Body or HairColor, no currency branch runs and
			// boughtName stays empty before equipping.
			Common.mainUserInfo.EquipPartsToPlayer(partsType, colorIndex);
			DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), boughtName + "\n\n" + LocalizationText.GetLocalizeTextByKey("UI_BuyDialogSuccess"), DialogController.DialogType.CONFIRM, null, null, false, string.Empty, false);
			MainLobbyManager._instance.UpdateGoldCashMenu();
			// Resets the colour selector after a purchase.
			this.colorSelectController.Reset();
		};
		DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), LocalizationText.GetLocalizeTextByKey("UI_BuyItemDesc"), DialogController.DialogType.CONFIRM_CANCEL, okCallback, null, false, string.Empty, false);
	}

	/// <summary>
	/// Same confirm-then-callback pattern as OnBuyColorButton; itemIndex must be within the list
	/// returned for partsType.
	/// </summary>
	private void OnBuyPartsButton(int itemIndex, PlayerPartsType partsType)
	{
		Action okCallback = delegate()
		{
			string boughtName = string.Empty;
			ItemData itemData = GameDataBase.GetInstance().GetItemDatasByPartstype(partsType)[itemIndex];
			// Fails if either nonzero price exceeds its balance: dia 0, gold 200 with 150 coins
			// opens the not-enough dialog.
			if ((itemData.dia != 0 && itemData.dia > Common.mainUserInfo.GetUserCash()) || (itemData.gold != 0 && itemData.gold > Common.mainUserInfo.GetUserCoin()))
			{
				DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), LocalizationText.GetLocalizeTextByKey("UI_NotEnoughCashDesc"), DialogController.DialogType.CONFIRM_CANCEL, new Action(this._onGotoBuyDiaCoin), null, false, string.Empty, false);
				UnityEngine.Debug.Log(333333333333L);
				return;
			}
			// Only dia is charged when it is nonzero; gold is charged only when dia is zero.
			if (itemData.dia != 0)
			{
				Common.mainUserInfo.SetUserCash(-itemData.dia, "Buy Parts, cash");
			}
			else
			{
				Common.mainUserInfo.SetUserGold(-itemData.gold, "Buy Parts, gold");
			}
			// The purchase is recorded before equipping, and the model is updated so the view
			// matches the saved state.
			Common.mainUserInfo.BuyParts(partsType, itemIndex);
			Common.mainUserInfo.EquipPartsToPlayer(partsType, itemIndex);
			this.playerPartController.ChangeParts(partsType, itemIndex);
			boughtName = "[00ff00]" + partsType.ToString() + "[-]";
			DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), boughtName + "\n\n" + LocalizationText.GetLocalizeTextByKey("UI_BuyDialogSuccess"), DialogController.DialogType.CONFIRM, null, null, false, string.Empty, false);
			MainLobbyManager._instance.UpdateGoldCashMenu();
			this.itemSelectController.Reset();
		};
		DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), LocalizationText.GetLocalizeTextByKey("UI_BuyItemDesc"), DialogController.DialogType.CONFIRM_CANCEL, okCallback, null, false, string.Empty, false);
	}

	/// <summary>
	/// Refreshes the graph and the model from the user's current data; the graph is null-checked
	/// here, unlike in OnEnable.
	/// </summary>
	public void BuyPackageReset()
	{
		if (this.abilityGraph != null)
		{
			this.abilityGraph.SetLineGraph(Common.mainUserInfo.powerAbility, Common.mainUserInfo.curvedAbility, Common.mainUserInfo.accuracyAbility);
		}
		this.playerPartController.AllResetPlayerParts(Common.mainUserInfo.equipItemIndexs);
	}

	public Camera partsCamera;

	public GameObject playerModel;

	public PlayerPartsController playerPartController;

	/// <summary>
	/// Index 0 is the starting view and index 2 the part close-up, so at least three entries are
	/// needed.
	/// </summary>
	public Transform[] cameraPositions;

	public GameObject ballPosition;

	public PlayerPartsType selectedType;

	/// <summary>
	/// Button whose glow is currently lit; null until the first part click.
	/// </summary>
	private GameObject selectedItemSubButton;

	/// <summary>
	/// Camera target for Update; null stops both the camera motion and the drag rotation.
	/// </summary>
	private Transform moveEndPosTrans;

	public UIGrid subMenuItemGrid;

	public GameObject closeButton;

	public GameObject selectedColorController;

	public GameObject selectedItemController;

	public ColorSelectController colorSelectController;

	public ItemSelectController itemSelectController;

	public AbilityInfoController abilityGraph;

	/// <summary>
	/// Multiplied by deltaTime to give the lerp fraction for each frame.
	/// </summary>
	public float cameraMoveSpeed = 10f;

	private float preTouchXPosition = float.MaxValue;
}

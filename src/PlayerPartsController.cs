/*
 * Applies equipped cosmetic items to the player model. Hair and glasses are prefabs instantiated
 * under anchor objects; top, bottom, socks, shoes and ball swap textures on material slots. Body
 * and hair colour are set through material colour. partsMaterials, indexed by PlayerPartsType, is
 * the shared state: AllResetPlayerParts fills it if empty, so it must run first, and every hair
 * change swaps its HairColor slot.
 */
using UnityEngine;

public class PlayerPartsController : MonoBehaviour 
{
	public GameObject playerModel;

	public GameObject playerHairObject;
	public GameObject playerGlassesObject;

	public GameObject glassObject;
	public GameObject ballObject;

	public Material[] partsMaterials;

	public GameObject headItemPosition; // hair
	public GameObject glassesPosition;

	// Use this for initialization
	void Awake () 
	{

	}

	public void AllResetPlayerParts(int[] equipItemIndexs)
	{
		if (partsMaterials.Length == 0)
		{
			// Slots map to fixed SkinnedMeshRenderer material positions: Shoes 0, Bottom 1, Body
			// 2, Top 3, Socks 4. The ball uses its own renderer; a non-empty inspector array is
			// used unchanged.
			partsMaterials = new Material[(int)PlayerPartsType.SIZE];

			partsMaterials[(int)PlayerPartsType.Body] = playerModel.GetComponent<SkinnedMeshRenderer>().materials[2];
			partsMaterials[(int)PlayerPartsType.Top] = playerModel.GetComponent<SkinnedMeshRenderer>().materials[3];
			partsMaterials[(int)PlayerPartsType.Bottom] = playerModel.GetComponent<SkinnedMeshRenderer>().materials[1];
			partsMaterials[(int)PlayerPartsType.Socks] = playerModel.GetComponent<SkinnedMeshRenderer>().materials[4];
			partsMaterials[(int)PlayerPartsType.Shoes] = playerModel.GetComponent<SkinnedMeshRenderer>().materials[0];
			partsMaterials[(int)PlayerPartsType.Ball] = ballObject.GetComponent<MeshRenderer>().material;
		}

		// Hair is loaded before ChangeHairColorToIndex so the colour lands on the new hair's
		// material.
		ChangeParts(PlayerPartsType.Glasses, equipItemIndexs[(int)PlayerPartsType.Glasses]);
		ChangeParts(PlayerPartsType.Hair, equipItemIndexs[(int)PlayerPartsType.Hair]);
		ChangeParts(PlayerPartsType.Top, equipItemIndexs[(int)PlayerPartsType.Top]);
		ChangeParts(PlayerPartsType.Bottom, equipItemIndexs[(int)PlayerPartsType.Bottom]);
		ChangeParts(PlayerPartsType.Socks, equipItemIndexs[(int)PlayerPartsType.Socks]);
		ChangeParts(PlayerPartsType.Shoes, equipItemIndexs[(int)PlayerPartsType.Shoes]);
		ChangeParts(PlayerPartsType.Ball, equipItemIndexs[(int)PlayerPartsType.Ball]);

		ChangeBodyColorToIndex(equipItemIndexs[(int)PlayerPartsType.Body]);
		ChangeHairColorToIndex(equipItemIndexs[(int)PlayerPartsType.HairColor]);
	}

	public void ChangeParts(PlayerPartsType partsType, int itemIndex)
	{
		if (partsType == PlayerPartsType.Hair)
		{
			// The first hair gets hairColors[0]; a replacement inherits the previous hair's colour
			// until a colour index is applied.
			Color beforeColor = NGUIMath.HexToColor(Common.hairColors[0]);

			if (null != playerHairObject)
			{
				beforeColor = partsMaterials[(int)PlayerPartsType.HairColor].color;
				// The material instance read from the old hair renderer is destroyed together with
				// the old hair object.
				Destroy(partsMaterials[(int)PlayerPartsType.HairColor]);
				Destroy(playerHairObject);
			}

			// For itemIndex 3 this loads "Prefabs/Item/Hair_3"; if no prefab loads, no hair is
			// shown.
			playerHairObject = Common.ResourceLoad("Prefabs/Item/" + partsType.ToString() + "_" + itemIndex, FileType.prefab) as GameObject;
			if (null == playerHairObject)
				return;
			playerHairObject = Instantiate(playerHairObject, headItemPosition.transform) as GameObject;
			playerHairObject.transform.localPosition = Vector3.zero;
			playerHairObject.transform.localScale = Vector3.one;
			playerHairObject.transform.localRotation = Quaternion.identity;
			partsMaterials[(int)PlayerPartsType.HairColor] = playerHairObject.GetComponentInChildren<MeshRenderer>().material;
			ChangeColor(PlayerPartsType.HairColor, beforeColor);
		}
		else if (partsType == PlayerPartsType.Glasses)
		{
			if (null != playerGlassesObject)
			{
				Destroy(playerGlassesObject);
			}

			playerGlassesObject = Common.ResourceLoad("Prefabs/Item/" + partsType.ToString() + "_" + itemIndex, FileType.prefab) as GameObject;
			if (null == playerGlassesObject)
				return;
			playerGlassesObject = Instantiate(playerGlassesObject, glassesPosition.transform) as GameObject;
			playerGlassesObject.transform.localPosition = Vector3.zero;
			playerGlassesObject.transform.localScale = Vector3.one;
			playerGlassesObject.transform.localRotation = Quaternion.identity;
		}
		else
		{
			// A PSD texture is tried first, then PNG, for example "Graphics/Texture/Items/Top_5".
			Texture texture = Common.ResourceLoad("Graphics/Texture/Items/" + partsType.ToString() + "_" + itemIndex, FileType.psd) as Texture;

			if (null == texture) {
				texture = Common.ResourceLoad ("Graphics/Texture/Items/" + partsType.ToString () + "_" + itemIndex, FileType.png) as Texture;
			}

			if (texture == null)
				return;

			// Returning on the same texture also skips the ball rotation reset below.
			if (texture == partsMaterials[(int)partsType].mainTexture)
			{
				return;
			}

			partsMaterials[(int)partsType].mainTexture = texture;

			if (partsType == PlayerPartsType.Ball)
			{
				ResetBallRotate(itemIndex);
			} 
		}
	}

	public void ResetBallRotate(int itemIndex)
	{
		// Ball items 8 and 9 are tilted 73° about X; all other balls use 47°.
		if (itemIndex == 8 || itemIndex == 9)
		{
			ballObject.transform.rotation = Quaternion.Euler(new Vector3(73.0f,0f,0f));
		}
		else
		{
			ballObject.transform.rotation = Quaternion.Euler(new Vector3(47.0f,0f,0f));
		}
	}

	public void ChangeColor(PlayerPartsType partsType, Color color)
	{
		// Slots never filled, such as hair colour before any hair loads, are skipped.
		if (null == partsMaterials[(int)partsType])
		{
			return;
		}

		partsMaterials[(int)partsType].color = color;
	}

	public void ChangeHairColorToIndex(int itemIndex)
	{
		// itemIndex selects a hex string from Common.hairColors, converted with NGUIMath.
		ChangeColor(PlayerPartsType.HairColor, NGUIMath.HexToColor(Common.hairColors[itemIndex]));
	}

	public void ChangeBodyColorToIndex(int itemIndex)
	{
		ChangeColor(PlayerPartsType.Body, NGUIMath.HexToColor(Common.skinColors[itemIndex]));
	}
}

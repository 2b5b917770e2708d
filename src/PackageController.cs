/*
 * Describes a purchasable package and shows one package as a shop entry. SetItem stores the data
 * and listener, loads an image, title and description keyed by the package index, and chooses
 * which price text to show. A tap passes the stored PackageData by SendMessage to the listener
 * object and method name supplied in SetItem.
 */
using UnityEngine;
using LorvitixValueTypes;

public class PackageData
{
	public int index;
	public string itemId = string.Empty;
	/// <summary>
	/// A StringDatabase key, looked up as fallback price text whenever no usable store price is
	/// available.
	/// </summary>
	public string localPrice = string.Empty;
	public int goldvalue;
	public int cashvalue;
	public int glassesvalue;
	public int topvalue;
	public int bottomvalue;
	public int socksvalue;
	public int shoesvalue;
	public int ballvalue;
	public int price;
	public bool isShow;
	public int purchasePossibleCount; //!< -1이면 무제한..
	public bool isNonConsume; //!< false 소모성 true 비소모성
}

/// <summary>
/// 패키지 상품 컨테이너
/// </summary>
public class PackageItemContainer : MonoBehaviour
{
	public UITexture mainTexture; //!< 상품이미지
	public UILabel packageTitleLabel; //!< 상품명
    public UILabel packageDescLabel; //!< 상풍 설명
    public UILabel priceInAppLabel; //!< 인앱 가격

    PackageData packageData;
    GameObject eventListenerObject;
    string listenerFuncName;

    ///<summary>
	/// 컨테이너의 아이템을 초기화
    /// @packageData: 저장할 패키지 데이터
    ///</summary>
    public void SetItem(PackageData packageData, GameObject eventListenerObject, string listenerFuncName)
    {
        this.packageData = packageData;
        this.eventListenerObject = eventListenerObject;
        this.listenerFuncName = listenerFuncName;

        // Resource and string keys are built from the index; for example, index 3 loads
        // "Graphics/Texture/package3" and the keys PACKAGE_TITLE_3 and PACKAGE_DESC_3.
        mainTexture.mainTexture = Common.ResourceLoad("Graphics/Texture/package" + packageData.index, FileType.prefab, true) as Texture;
        packageTitleLabel.text = StringDatabase.GetString("PACKAGE_TITLE_" + packageData.index);
		packageDescLabel.text = StringDatabase.GetString("PACKAGE_DESC_" + packageData.index);

        string realPriceInAPP = string.Empty;
        // The store price is used only when the store's price map holds this itemId; otherwise the
        // localized fallback is taken.
        if (VelrovoGoogleIAB.Instance.itemPrices.Count == 0 || !VelrovoGoogleIAB.Instance.itemPrices.ContainsKey(packageData.itemId))
            realPriceInAPP = StringDatabase.GetString(packageData.localPrice);
        else
            realPriceInAPP = VelrovoGoogleIAB.Instance.itemPrices[packageData.itemId];

        // Offline always shows the fallback, and so does a store price that is null, empty or one
        // of the listed literal values.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            priceInAppLabel.text = StringDatabase.GetString(packageData.localPrice);
        else if (realPriceInAPP == null || realPriceInAPP == "0.99 $" || realPriceInAPP == string.Empty || realPriceInAPP == "₩ 0" || realPriceInAPP == "Error")
            priceInAppLabel.text = StringDatabase.GetString(packageData.localPrice);
        else
            priceInAppLabel.text = realPriceInAPP;
    }

	// 상품 클릭시 구매처리
	public void OnClickBuyItem()
	{
        ByuItem();
	}

    public void ByuItem()
    {
        // SendMessage uses DontRequireReceiver, so a listener without the named method silently
        // does nothing.
        if (eventListenerObject != null && listenerFuncName != string.Empty)
        {
            eventListenerObject.SendMessage(listenerFuncName, packageData, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/*
 * Builds a popup that shows up to twelve distinct packages, picked at random from
 * MoreGameManager's list, and tells a caller when it closes. SetMoreGame must run first. It stores
 * the listener, copies the shared textures, adds one grid item per pick and passes each item this
 * object and "OnClose". OnClose sets a flag on GameManager, messages the stored listener if one is
 * set, then destroys the popup.
 */
using UnityEngine;

public class MoreGameContainer : MonoBehaviour {
	public GameObject moreGameItemContainerPrefab;
	
	public UITexture mainBGTexture;
	public UITexture closeBGTexture;
	public UITexture moreBGTexture;
	public UITexture startBGTexture;
	
	public UIGrid itemGrid;
	
	GameObject eventListenerObject = null;
	string listenerFuncName = null;
	
	public void SetMoreGame(GameObject eventListenerObject, string listenerFuncName)
	{
		this.eventListenerObject = eventListenerObject;
		this.listenerFuncName = listenerFuncName;
		
		mainBGTexture.mainTexture = MoreGameManager.Instance.mainBGTexture;
		closeBGTexture.mainTexture = MoreGameManager.Instance.closeBGTexture;
		moreBGTexture.mainTexture = MoreGameManager.Instance.moreBGTexture;
		startBGTexture.mainTexture = MoreGameManager.Instance.startBGTexture;
		
		int[] randomTable;
		// The popup shows at most 12 items; with fewer packages, each package is shown once.
		if(MoreGameManager.Instance.moreGamePackages.Count >= 12)
		{
			randomTable = new int[12];
		}
		else
		{
			randomTable = new int[MoreGameManager.Instance.moreGamePackages.Count];
		}

		// Indices are drawn by rejection: when a draw repeats an earlier slot, i is decremented so
		// the outer loop redraws that slot. With 3 packages, draws 2 then 2 redraw slot 1 until it
		// differs.
		for(int i=0; i<randomTable.Length; i++)
		{
			randomTable[i] = UnityEngine.Random.Range(0, MoreGameManager.Instance.moreGamePackages.Count);
			for(int j=0; j<i; j++)
			{
				if(randomTable[i] == randomTable[j])
				{
					i--;
				}
			}
		}
		
		for(int i=0; i<randomTable.Length; i++)
		{
			GameObject item = NGUITools.AddChild(itemGrid.gameObject, moreGameItemContainerPrefab);
			item.GetComponent<MoreGameItemContainer>().SetItem(MoreGameManager.Instance.moreGamePackages[randomTable[i]], gameObject, "OnClose");
		}
		itemGrid.Reposition();
	}
	
	public void OnClickMore()
	{
		PlatformToolsManager.Instance.OpenMoregame();
	}
	
	public void OnClose()
	{
		GameManager.Instance.isFirstShowMoreGame = true;
		
		if(eventListenerObject != null && listenerFuncName != string.Empty)
		{
			eventListenerObject.SendMessage(listenerFuncName, SendMessageOptions.DontRequireReceiver);
		}
		Destroy(gameObject);
	}
}

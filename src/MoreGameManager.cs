/*
 * Keeps one lazily found or created manager holding texture slots, image URLs and a list of
 * entries that pair store identifiers with an image. Initialize sets the completion flag and then
 * yields a single frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoreGameManager : MonoBehaviour
{
    private static MoreGameManager _instance;
    
    public Texture2D mainBGTexture;
    public Texture2D closeBGTexture;
    public Texture2D moreBGTexture;
    public Texture2D startBGTexture;
    public Texture2D itemBackBGTexture;
    public Texture2D gotItTexture;

	public string mainBG_URL;
	public string gotIt_URL;
	public string itemBackBG_URL;
	public string moreBG_URL;
	public string startBG_URL;
	public string closeBG_URL;
	
	public bool isDownloadComplete;
	
	public  List<MoreGamePackage> moreGamePackages = new List<MoreGamePackage>();

	// The static singleton instance (read-only).
	public static MoreGameManager Instance { 
		get {
			// A scene instance wins; only a newly created object is kept across scene loads.
			if( null == _instance ) {
				_instance = FindObjectOfType( typeof(MoreGameManager) ) as MoreGameManager;

				if( !_instance ) {
					GameObject gameObj = new GameObject();
					gameObj.name = "MoreGameManager";
					_instance = gameObj.AddComponent<MoreGameManager>();
					DontDestroyOnLoad(gameObj);
				}
			}

			return _instance;
		}
	}

    public IEnumerator Initialize()
    {
		// Set before the yield, so the flag is true as soon as the coroutine starts.
		isDownloadComplete = true;
		yield return null;
    }
}

public class MoreGamePackage
{
    public string aosPackage;
    public string iosAppID;
    public string imageURL;
    public Texture2D itemBGTexture;
    
    public MoreGamePackage()
    {
    }
}

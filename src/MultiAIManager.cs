/*
 * Keeps one lazily found or created manager that tracks a score and a target index and hands out
 * random names, country codes and icon textures for AI opponents. Initialize clears both counters,
 * while Reset clears only the score.
 */
using UnityEngine;
using System;

public class MultiAIManager : MonoBehaviour
{
	private static MultiAIManager _instance;
	
	public int mybeforScore;
    public int targetNo;
    
    string[] aiPlayerNames = new string[]{
            "Sophia","Aiden","Emma",
            "Aiden","Olivia","Liam",
            "Ava","Lucas","Mia",
            "Noah","Zoe","Mason",
            "Lily","Ethan","Emily",
            "Caden","Chloe","Caden",
            "Logan","Avery","Jack",
            "Layla","Luke","Harper",
            "James","Ella","Jayce",
            "Amelia","Caleb","Riley",
            "Aria","Carter","Hailey",
            "Ryan","Hannah","Oliver",
            "Evelyn","Daniel","Adalyn",
            "Henry","Ellie","Owen",
            "Nora","Dylan","Grace",
            "Isaac","Anna","Wyatt",
            "Sarah","Andrew","Leah",
            "Josha","Kylie","Eli",
            "Mila","Claire","David",
            "Samuel","Evan","Gavin"};
	string[] aiPlayerCountryCodes = new string[]{"UN","US"};

	// The static singleton instance (read-only).
	public static MultiAIManager Instance { 
		get {
			if( null == _instance ) {
				// A scene instance wins; only a newly created object is kept across scene loads.
				_instance = FindObjectOfType( typeof(MultiAIManager) ) as MultiAIManager;
				
				if( !_instance ) {
					GameObject gameObj = new GameObject();
					gameObj.name = "MultiAIManager";
					_instance = gameObj.AddComponent<MultiAIManager>();
					DontDestroyOnLoad(gameObj);
				}
			}
			
			return _instance;
		}
	}

	public void Initialize () {
		mybeforScore = 0;
        targetNo = 0;
	}

	public void Reset () {
        // targetNo is left as it is, unlike in Initialize.
        mybeforScore = 0;
	}

    public string GetAIPlaterName()
    {
        // Random.Range with integers excludes its upper bound, so every index from zero to the
        // last is possible.
        return aiPlayerNames[UnityEngine.Random.Range(0, aiPlayerNames.Length)];
    }

	public string GetAIPlaterCountryCode()
	{
		return aiPlayerCountryCodes[UnityEngine.Random.Range(0, aiPlayerCountryCodes.Length)];
	}

	public Texture2D GetAIPlaterIcon()
	{
		// AI Player Icon
		Texture2D icon = Common.ResourceLoad("Graphics/Texture/man_icon_red", FileType.prefab, true) as Texture2D;
		
		// The integer range gives 0 to 9, so the path ends in icon_0 through icon_9.
		int picIndex = UnityEngine.Random.Range(0, 10);
		icon = Common.ResourceLoad("Graphics/Texture/GooglePlayerIcon/icon_"+picIndex, FileType.prefab, true) as Texture2D;

		return icon;
  	}
}

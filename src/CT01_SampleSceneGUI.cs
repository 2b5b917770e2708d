/*
 * Draws a clickable grid that spawns one of thirty effect prefabs per click. Unity calls OnGUI for
 * each GUI event. Each call applies the skin and draws the title. It then lays out 30 small blank
 * buttons and prints the hovered button's tooltip along the bottom edge. A button returns true
 * only in the event pass that registers the click, so each click spawns one copy. This class never
 * tracks or removes spawned copies.
 */
using UnityEngine;
[System.Serializable]
public class CT01_SampleSceneGUI : MonoBehaviour {
	/// <summary>
	/// Skin used by every control drawn in OnGUI.
	/// </summary>
	public GUISkin mySkin;
	/// <summary>
	/// Prefab slots are filled in the Inspector, one per button. Buttons are counted row by row
	/// from left to right, so effectNN belongs to the NNth button.
	/// </summary>
	public GameObject effect01, effect02, effect03, effect04, effect05, effect06, effect07, effect08, effect09, effect10;
	public GameObject effect11, effect12, effect13, effect14, effect15, effect16, effect17, effect18, effect19, effect20;
	public GameObject effect21, effect22, effect23, effect24, effect25, effect26, effect27, effect28, effect29, effect30;
	/// <summary>
	/// Buttons sit at x = 10 + 30·column and y = 40 + 30·row, each 20×20 pixels. The seventh column
	/// ends at x = 210, and the fifth row spans y = 160 to 180.
	/// </summary>
	public virtual void OnGUI () {


		// The skin must be set before any control is drawn, because each control takes its style
		// from the skin current when it is called.
		GUI.skin = mySkin;

		GUI.Label(new Rect(70, 10, 100, 20), "FT CartoonEffect Volume01");

//line01
		if (GUI.Button(new Rect(10f, 40f, 20f, 20f), new GUIContent("", "AuraStream --- With 4 color pattern"))) {
			// Ground-hugging effects spawn at y = 0.1, and balls, hits, shots and similar effects
			// at y = 1.5. In every case x and z are zero and the rotation is identity.
			Instantiate (effect01, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}	
		// Each button shows no text. Its name exists only as the tooltip, which the bottom label
		// displays while the cursor is over it.
		if (GUI.Button(new Rect(40f, 40f, 20f, 20f), new GUIContent("", "AuraWave --- With 4 color pattern"))) {
			Instantiate (effect02, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}		
		if (GUI.Button(new Rect(70f, 40f, 20f, 20f), new GUIContent("", "ChargeEnd --- With 4 color pattern"))) {
			Instantiate (effect03, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(100f, 40f, 20f, 20f), new GUIContent("", "Coin"))) {
			Instantiate (effect04, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(130f, 40f, 20f, 20f), new GUIContent("", "DarkBall --- With 4 color pattern"))) {
			Instantiate (effect05, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(160f, 40f, 20f, 20f), new GUIContent("", "DarkDome --- With 4 color pattern"))) {
			Instantiate (effect06, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(190f, 40f, 20f, 20f), new GUIContent("", "Dash01"))) {
			Instantiate (effect07, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}

//line02
		if (GUI.Button(new Rect(10f, 70f, 20f, 20f), new GUIContent("", "EnergyBall --- With 4 color pattern"))) {
			Instantiate (effect08, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(40f, 70f, 20f, 20f), new GUIContent("", "FireCircle --- With 4 color pattern"))) {
			Instantiate (effect09, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(70f, 70f, 20f, 20f), new GUIContent("", "FireCylinder --- With 4 color pattern"))) {
			Instantiate (effect10, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(100f, 70f, 20f, 20f), new GUIContent("", "GroundBurst01 --- With 4 color pattern"))) {
			Instantiate (effect11, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(130f, 70f, 20f, 20f), new GUIContent("", "GroundBurst02 --- With 4 color pattern"))) {
			Instantiate (effect12, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(160f, 70f, 20f, 20f), new GUIContent("", "GroundFire01"))) {
			Instantiate (effect13, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(190f, 70f, 20f, 20f), new GUIContent("", "Guard01 --- With 4 color pattern"))) {
			Instantiate (effect14, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}

//line03
		if (GUI.Button(new Rect(10f, 100f, 20f, 20f), new GUIContent("", "Guard02 --- With 4 color pattern"))) {
			Instantiate (effect15, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}	
		if (GUI.Button(new Rect(40f, 100f, 20f, 20f), new GUIContent("", "Guard03 --- With 4 color pattern"))) {
			Instantiate (effect16, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(70f, 100f, 20f, 20f), new GUIContent("", "Hit01 --- With 4 color pattern"))) {
			Instantiate (effect17, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(100f, 100f, 20f, 20f), new GUIContent("", "Hit02 --- With 4 color pattern"))) {
			Instantiate (effect18, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(130f, 100f, 20f, 20f), new GUIContent("", "Hit03 --- With 4 color pattern"))) {
			Instantiate (effect19, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(160f, 100f, 20f, 20f), new GUIContent("", "Landing01"))) {
			Instantiate (effect20, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(190f, 100f, 20f, 20f), new GUIContent("", "Landing02"))) {
			Instantiate (effect21, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}

//line04
		if (GUI.Button(new Rect(10f, 130f, 20f, 20f), new GUIContent("", "Landing03"))) {
			Instantiate (effect22, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(40f, 130f, 20f, 20f), new GUIContent("", "Lightning01 --- With 4 color pattern"))) {
			Instantiate (effect23, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(70f, 130f, 20f, 20f), new GUIContent("", "MuzzleFlash01 --- With 4 color pattern"))) {
			Instantiate (effect24, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(100f, 130f, 20f, 20f), new GUIContent("", "Shot01 --- With 4 color pattern"))) {
			Instantiate (effect25, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(130f, 130f, 20f, 20f), new GUIContent("", "Shot02 --- With 4 color pattern"))) {
			Instantiate (effect26, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(160f, 130f, 20f, 20f), new GUIContent("", "Sonic01 --- With 4 color pattern"))) {
			Instantiate (effect27, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(190f, 130f, 20f, 20f), new GUIContent("", "StormAura --- With 4 color pattern"))) {
			Instantiate (effect28, new Vector3(0.0f, 0.1f, 0.0f), Quaternion.Euler(0,0,0));
		}


//line05
		if (GUI.Button(new Rect(10f, 160f, 20f, 20f), new GUIContent("", "StormSphere --- With 4 color pattern"))) {
			// The last row holds only two buttons, at x = 10 and x = 40.
			Instantiate (effect29, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		if (GUI.Button(new Rect(40f, 160f, 20f, 20f), new GUIContent("", "TorchFire01"))) {
			Instantiate (effect30, new Vector3(0.0f, 1.5f, 0.0f), Quaternion.Euler(0,0,0));
		}
		// GUI.tooltip is filled by controls already drawn in this pass, so this label must follow
		// every button. Anchored at Screen.height − 30, it stays at the window's bottom edge and
		// is empty when no button is hovered.
		GUI.Label(new Rect(10, Screen.height - 30, 300, 20), GUI.tooltip);
	}//OnGUI

	/// <summary>
	/// Empty, and not a Unity message, so nothing in this class calls it.
	/// </summary>
	public virtual void Main () {
	}
}

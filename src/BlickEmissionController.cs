/*
 * Makes a material's _TintColor pulse back and forth between two colours while blinking is on.
 * BlickStart restarts the pulse from the start colour, and ResetBlick stops it and holds the start
 * colour. It starts blinking on Awake when it has its own MeshRenderer; otherwise a caller must
 * first supply a material through SetMaterial.
 */
using UnityEngine;

public class BlickEmissionController : MonoBehaviour {

	public bool isBlick;

	private Material targetMaterial;
	private Color startColor;
	private Color endColor;
	private float blickSpeed = 25f;
	private bool isForward = true;
	public Color customStartColor = Color.green;
	public Color customEndColor = Color.green;
	
	void Awake () {
		// Green marks a colour as unset, so green itself cannot be chosen as a custom colour.
		if(customStartColor == Color.green){
			startColor = NGUIMath.HexToColor(0x80808080);
		} else {
			startColor = customStartColor;
		}
		if(customEndColor == Color.green){
			endColor = NGUIMath.HexToColor(0xffffff80);
		} else {
			endColor = customEndColor;
		}
		
		if(null != GetComponent<MeshRenderer>()) {
			targetMaterial = GetComponent<MeshRenderer>().material;
			BlickStart();
		}
	}

	public void SetMaterial(Material material){
		targetMaterial = material;
		targetMaterial.SetColor("_TintColor", startColor);
		ResetBlick();
	}

	public void ResetBlick(){
		isBlick = false;
		targetMaterial.SetColor("_TintColor", startColor);
	}
	
	public void BlickStart(){
		isBlick = true;
		isForward = true;
		targetMaterial.SetColor("_TintColor", startColor);
	}

	void Update () {
		if(!isBlick){
			return;
		}

		Color tColor = targetMaterial.GetColor("_TintColor");

		if(isForward){
			// Each frame moves a fraction of deltaTime × 25 toward the target; Lerp clamps at 1,
			// so a frame of 0.04 s or longer reaches it outright.
			tColor = Color.Lerp(tColor, endColor, Time.deltaTime * blickSpeed);
		} else {
			tColor = Color.Lerp(tColor, startColor, Time.deltaTime * blickSpeed);
		}
		targetMaterial.SetColor("_TintColor", tColor);

		if(tColor == endColor){
			isForward = false;
		} else if(tColor == startColor){
			isForward = true;
		}
	}
}

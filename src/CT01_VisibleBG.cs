/*
 * Each mouse click on this object's collider hides or reshows BG, flipping myCheck to its new
 * active state and returning it.
 */
using UnityEngine;
[System.Serializable]
public class CT01_VisibleBG : MonoBehaviour {
	public bool myCheck;
	public GameObject BG;
	public CT01_VisibleBG () {
		this.myCheck = true;
	}
	
	public virtual bool OnMouseDown () {
		if (myCheck) {
			BG.SetActive (false);
			this.myCheck = false;
			return this.myCheck;
		} else {
			if (myCheck == false) {
				BG.SetActive (true);
				this.myCheck = true;
			}
			return this.myCheck;
		}
	}
	
	public virtual void Main () {
	}
}

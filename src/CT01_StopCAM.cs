/*
 * Each mouse click on this object's collider flips myCheck and stops or replays camAnim. True
 * means playing, and the new value is returned.
 */
using UnityEngine;
[System.Serializable]
public class CT01_StopCAM : MonoBehaviour {
	public bool myCheck;
	public Animation camAnim;
	public CT01_StopCAM () {
		this.myCheck = true;
	}
	
	public virtual bool OnMouseDown () {
		if (myCheck) {
			camAnim.GetComponent<Animation> ().Stop ();
			this.myCheck = false;
			return this.myCheck;
		} else {
			if (myCheck == false) {
				camAnim.GetComponent<Animation> ().Play ();
				this.myCheck = true;
			}
			return this.myCheck;
		}
	}
	
	public virtual void Main () {
	}
}

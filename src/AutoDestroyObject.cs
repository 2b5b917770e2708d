/*
 * Destroys its game object delayTime seconds after Start runs.
 */
using UnityEngine;

public class AutoDestroyObject : MonoBehaviour {
	
	public float delayTime;

	void Start (){
		Destroy(gameObject, delayTime);
	}
}

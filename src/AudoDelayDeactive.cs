/*
 * Deactivates its game object lifeTime seconds after Start; Reset restarts that countdown.
 */
using UnityEngine;

public class AudoDelayDeactive : MonoBehaviour {
	
	public float lifeTime;

	void Start (){
		Invoke("OnDeactive", lifeTime);
	}

	public void Reset(){
		CancelInvoke("OnDeactive");
		Invoke("OnDeactive", lifeTime);
	}

	void OnDeactive(){
		gameObject.SetActive(false);
	}
}

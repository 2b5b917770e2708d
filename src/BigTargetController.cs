/*
 * Multi-ring target. Each child point named by its index scores (index + 1) × 10 and is flagged
 * when the index equals criticalIndex. A hit then blinks, plays a sound and reports the target
 * destroyed once, until RecoveryTarget resets the blinks and re-arms it.
 */
using UnityEngine;

public class BigTargetController : MoveTargetController {

	public GameObject[] bigTargetPoints;
	public bool isColliderBlick;
	public BlickEmissionController[] bigTargetEmissions;
	public bool isEnableCollider = true;
	public int criticalIndex = 2;

	void Awake(){
		// Rebuilt from bigTargetPoints; each entry is handed its renderer's material so ResetBlick
		// and BlickStart can act on it.
		bigTargetEmissions = new BlickEmissionController[bigTargetPoints.Length];
		for(int i = 0; i < bigTargetPoints.Length; i++){
			bigTargetEmissions[i] = bigTargetPoints[i].GetComponent<BlickEmissionController>();
			bigTargetEmissions[i].SetMaterial(bigTargetPoints[i].GetComponent<MeshRenderer>().material);
		}

		if(moveLineObject != null){
			moveLineObject.gameObject.SetActive(false);
		}
	}

	protected override void OnTriggerEnterToChild (Collider collider)
	{

	}

	protected override void OnTriggerEnterToChildHitTarget(GameObject targetObject){
		if(!isEnableCollider || !IsAllDestroyTunnel()){
			return;
		}

		// The child's name must parse as an integer index; name 2 gives 30 points and the flag
		// with the default criticalIndex.
		int targetIndex = int.Parse(targetObject.name);
		AddPoint(true, InGameManager.Instance.playerController.playerBall.transform.position, (targetIndex + 1) * 10, targetIndex == criticalIndex);

		// isColliderBlick blinks the hit object's own controller; otherwise the cached one at that
		// index blinks.
		if(isColliderBlick){
			targetObject.GetComponent<BlickEmissionController>().BlickStart();
		} else {
			bigTargetEmissions[targetIndex].BlickStart();
		}

		SoundManager.Instance.PlaySFX("Correct");
		isEnableCollider = false;
		isHitedTarget = true;

		StageController._instance.OnDestoryTarget(gameObject);
	}

	public override void RecoveryTarget(){
		base.RecoveryTarget();
		isEnableCollider = true;

		for(int i = 0; i < bigTargetEmissions.Length; i++){
			bigTargetEmissions[i].ResetBlick();
		}

		isHitedTarget = false;
	}
}

/*
 * Basket target worth a fixed score. The score is read from the name of its Points value, and only
 * the panel at that value's index is shown. A child hit that arrives after all tunnels are gone
 * scores once, plays the effect and sound, and reports the target destroyed; RecoveryTarget
 * re-arms it.
 */
using UnityEngine;

public class BasketTargetController : MoveTargetController {
	
	public GameObject explosionEffect;
	public Points basketPoint;

	public GameObject[] pointPanels;
	public GameObject pointPanel;
	private int addPointValue;
	public bool isEnableCollider = true;
	public Points alretMinPoint = Points.Size;

	void Awake(){
		// Takes the text after the first 'P' in the enum name, so a name like P30 gives 30.
		addPointValue = int.Parse(basketPoint.ToString().Split('P')[1]);

		for(int i = 0; i < pointPanels.Length; i++){
			pointPanels[i].SetActive((int)basketPoint == i);
		}
	}

	/// <summary>
	/// Left empty, so plain child trigger entries do nothing here; scoring comes only through the
	/// hit-target callback.
	/// </summary>
	protected override void OnTriggerEnterToChild (Collider collider)
	{

	}

	protected override void OnTriggerEnterToChildHitTarget(GameObject targetObject){
		if(!isEnableCollider || !IsAllDestroyTunnel()){
			return;
		}
		// The last argument is true when basketPoint's value is at least alretMinPoint's.
		AddPoint(true, InGameManager.Instance.playerController.playerBall.transform.position, addPointValue, (int)basketPoint >= (int)alretMinPoint);

		SoundManager.Instance.PlaySFX("InBasketTarget");
		isEnableCollider = false;
		isHitedTarget = true;
		explosionEffect.SetActive(true);

		StageController._instance.OnDestoryTarget(gameObject);
	}

	public override void RecoveryTarget(){
		base.RecoveryTarget();
		isEnableCollider = true;
		isHitedTarget = false;
		explosionEffect.SetActive(false);
	}

	public override void OnEnableTarget (bool flag)
	{
		base.OnEnableTarget (flag);
		if(null != pointPanel){
		    pointPanel.SetActive(flag);
		}
	}

	void OnDrawGizmos()
	{
		// Repeats Awake's setup whenever gizmos draw, so the panel choice previews in the editor.
		addPointValue = int.Parse(basketPoint.ToString().Split('P')[1]);

		for(int i = 0; i < pointPanels.Length; i++){
			pointPanels[i].SetActive((int)basketPoint == i);
		}
	}
}

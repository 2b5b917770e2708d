/*
 * Adds a decaying random shake to the camera and, after StartFollowCamera, moves it toward a spot
 * above and behind a target while turning it to face the target. ResetFollowCamera ends following
 * and restores the local pose captured on enable.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public float damping;
    public float rotationDamping;
    
    public float height = 5.0f;
    public float distance = 5.0f;
    
    public float shake;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;
    
    private Transform camTransform;
	private Vector3 originalPos;
	private Quaternion originalRot;
	
	private float followTime;
	private bool isFollow;
	
	private Transform lookAtTarget;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = (Transform)GetComponent(typeof(Transform));
        }
    }

    void OnEnable()
    {
		originalPos = camTransform.localPosition;
		originalRot = camTransform.localRotation;
    }

	public void ResetFollowCamera(){
		isFollow = false;
		followTime = 0f;
		lookAtTarget = null;
		camTransform.localPosition = originalPos;
		camTransform.localRotation = originalRot;
	}

	public void StartFollowCamera(float followTime, Transform lookAtTarget){
		isFollow = true;
		// Values up to 0.66 become 0.6 and values above 0.8 become 0.8: 0.5 gives 0.6, 0.7 stays,
		// and 1.2 gives 0.8.
		this.followTime = followTime > 0.66f ? followTime : 0.6f;
		this.followTime = this.followTime > 0.8f ? 0.8f : this.followTime;
        this.lookAtTarget = lookAtTarget;
    }

	void LateUpdate()
	{
        if (shake > 0)
        {
            // Offsets build up over frames and only ResetFollowCamera undoes them; shake 0.025
            // with decreaseFactor 1 lasts about 0.025 s.
            camTransform.localPosition += Random.insideUnitSphere * shakeAmount;
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0.0f;
        }

		if(!isFollow){
			return;
		}

		// Position follows while followTime is positive; rotation keeps turning toward the target
		// for one more second after that.
		if(followTime > 0){
            Vector3 wantedPosition = lookAtTarget.position + new Vector3(0, height, -distance);
            transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);
        }
        if(followTime > -1){
            Quaternion rotation = Quaternion.LookRotation(lookAtTarget.position - transform.position, transform.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
        }

		followTime -= Time.deltaTime;
    }
}

/*
 * Drives one kicked ball. ReadyBall parks it, kinematic, just above the player's shot-ready point.
 * StartFlyBall takes power, spin and the end point from the kick controller and launches the ball
 * with a ballistic velocity. Update then pushes it sideways each frame to curve it until it passes
 * the end point's depth. Any collision ends the curve and damps spin; hits outside the listed
 * layers give the main player a single camera shake and hit effect, which ReadyBall or
 * StopShakeCamera re-arm.
 */
using UnityEngine;

public class BallController : MonoBehaviour {

	public PlayerController playerController;
	public GameObject ballObject;
	public Rigidbody ballRigidbody;
	public GameObject ballTrailObject;
    public GameObject ballHitObject;

    public float disableTailPower;

	private float targetTotalDist;
	private Vector3 endBallPosition;

	public bool isCurved;
	private float curvedValue;
	private float kickPower;

    private bool isShakedCamera;

	void Awake(){
		ballRigidbody = GetComponent<Rigidbody>();
		// Caps spin at 15 radians per second.
		ballRigidbody.maxAngularVelocity = 15f;
		ballTrailObject.SetActive(false);

	    ballHitObject.SetActive(false);
    }

	void Start () {
		ReadyBall();
	}

	public void ReadyBall(){
		// Collider off and kinematic while parked, so the ball rests on the spot without physics;
		// StartFlyBall turns both back.
		GetComponent<SphereCollider>().enabled = false;
		ballRigidbody.isKinematic = true;
		ballTrailObject.SetActive(false);
	    ballHitObject.SetActive(false);
		transform.position = playerController.shotReadyBallPosition.position + new Vector3(0, 0.11f, 0);
        // Re-arms ShakeCamera for the next shot; the camera's shake value itself is left as it is.
        isShakedCamera = false;
	}

	// 킥에서 온 스윙 속도 방향값들로 Ball이 날아가게 하자.
	public void StartFlyBall(SwipeKickTrailController kickCont){
		GetComponent<SphereCollider>().enabled = true;

		// 임시처리
		if(kickCont.ballEndPosition.x == 0 && kickCont.ballEndPosition.y == 0 && kickCont.ballEndPosition.z == 0){
			kickCont.ballEndPosition.x = 0.1f;
			kickCont.ballEndPosition.y = 0.7f;
			kickCont.ballEndPosition.z = 43.7f;
		}

		endBallPosition = kickCont.ballEndPosition;


		// End points beyond -8 on z limit power to between 0.2 and 0.5; otherwise the kick's power
		// is used as is.
		if(endBallPosition.z < -8f){
			kickPower = Mathf.Clamp(kickCont.shotPower, 0.2f, 0.5f);
		} else {
			kickPower = kickCont.shotPower;
		}
		curvedValue = kickCont.spinPower;

		isCurved = true;

		ballRigidbody.isKinematic = false;
		ballTrailObject.SetActive(true);
		targetTotalDist = Vector3.Distance(transform.position, endBallPosition);

		// Power becomes the launch elevation in degrees: 0.5 gives 17.5, 0.02 clamps up to 1, and
		// anything above about 0.91 clamps to 32.
		float tValue = Mathf.Clamp(kickPower * 35f, 1f, 32f);
		// Adds an x push of 0.2 times spin to the ballistic velocity, applied as an instant
		// velocity change at a world point built from spin and power halved; a point away from the
		// centre of mass also spins the ball.
		ballRigidbody.AddForceAtPosition(BallisticVel(endBallPosition, tValue) + new Vector3(curvedValue * 0.2f ,0, 0), new Vector3(curvedValue, kickPower, 0)/2f, ForceMode.VelocityChange);
	}

	// 볼의 가속력
	public Vector3 BallisticVel(Vector3 target, float angle){
		Vector3 dir = target - transform.position;

		float height = dir.y;
	    dir.y = 0f;
		float dist = dir.magnitude;
		float a = angle * Mathf.Deg2Rad;
		dir.y = dist * Mathf.Tan(a);
		dist += (height + 0.5f) / Mathf.Tan(a);
		float velocity = Mathf.Sqrt(dist * Physics.gravity.magnitude / Mathf.Sin(2 * a));

		return velocity * dir.normalized;
	}

	void Update(){
		ballTrailObject.SetActive(ballRigidbody.velocity.magnitude > disableTailPower);

		if(ballRigidbody.isKinematic || !isCurved){
			return;
		}

		// Curves only while the ball is still short of the end point on z; the push is opposite in
		// sign to spin and scales with frame time.
		if(endBallPosition.z > transform.position.z){
			// Lerp clamps its factor at 1, so kicks of 12 or less use a divisor of 1; at 24 with
			// curvedDistanceMulti 2 the divisor is 1.5, which weakens the curve.
			float addMovePower = Mathf.Lerp(InGameManager.Instance.curvedDistanceMulti, 1f, 12f / playerController.kickController.kickToTargetDistance);
			ballRigidbody.AddForce(new Vector3(-curvedValue * Time.deltaTime * 0.35f / addMovePower, 0, 0), ForceMode.VelocityChange);
		}

		Debug.DrawRay(transform.position, ballRigidbody.velocity, Color.red);
	}

	// 골대 충돌시 강제로 속도 떨겅트림
	void OnCollisionEnter(Collision collision) {
		// Any contact keeps 20% of the spin and stops the Update curve, even on the layers that
		// skip the shake.
		ballRigidbody.angularVelocity *= 0.2f;
		isCurved = false;
		if(collision.collider.gameObject.layer == LayerMask.NameToLayer("OutBallCollider") || collision.collider.gameObject.layer == LayerMask.NameToLayer("BallEndPosition")){
			return;
		}
		ShakeCamera();
	}

	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.layer == LayerMask.NameToLayer("AILayer")){
			return;
		}
		ShakeCamera();
	}

	public void ChangeBallTexture(int itemIndex){
		Texture targetItemTexture = Common.ResourceLoad("Graphics/Texture/Items/Ball_" + itemIndex.ToString(),FileType.psd,true) as Texture;
		if(targetItemTexture == null){
			Debug.LogError("Not found texture of ball item : ball_" + itemIndex.ToString());
			return;
		}

		// Skips the assignment when that texture is already on the ball's material.
		if(targetItemTexture == ballObject.GetComponent<MeshRenderer>().material.mainTexture)
			return;

		ballObject.GetComponent<MeshRenderer>().material.mainTexture = targetItemTexture;
	}

	void ShakeCamera(){
        // Shakes at most once per shot; isShakedCamera stays set until ReadyBall or
        // StopShakeCamera clears it.
        if (playerController.isMainPlayer && !isShakedCamera) {
            InGameManager.Instance.mainCamera.gameObject.GetComponent<CameraController>().shake = 0.025f;
            ballHitObject.SetActive(true);
            isShakedCamera = true;
        }
	}

	public void StopShakeCamera(){
		// set fail Camera
		if(playerController.isMainPlayer && isShakedCamera){
            InGameManager.Instance.mainCamera.gameObject.GetComponent<CameraController>().shake = 0f;
            isShakedCamera = false;
        }
	}
}

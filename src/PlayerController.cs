/*
 * Drives one kicker in a match. It dresses the kicker from UserInfo, readies ball and animation
 * for the current target, reacts to swipe kicks, eases the kicker's turn toward the kick and
 * launches the ball. KickReadyPlayer arms kickController.KickBall with StartKick, and StartKick
 * sets the turn angle and a 0.5-second timer. KickBall starts the flight, and Update applies the
 * turn and moves the player along a moving target's path. stageController is cached in Initialize,
 * and Update does nothing past the turn until that has run.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	private StageController stageController;

	public SwipeKickTrailController kickController;
	public PlayerPartsController playerPartController;
	public BallController playerBall;

	public Transform shotReadyBallPosition;
	public Transform goalPosition;
	public GameObject kickerObject;

	/// <summary>
	/// Look-at point used when ResetLookatGoalPosition receives null.
	/// </summary>
	private Vector3 defaultGoalPosition = new Vector3(0f, 0f, 43.87f);
	private Vector3 playerTurnViewPosition;
	public  Animator animator;

	public bool isMainPlayer = true;
	private float kickAngle = 0;
	private bool isKicked = false;
	public bool isTargetLookat = true;
	/// <summary>
	/// -1 means no turn in progress; StartKick sets 0.5 and Update counts it down below zero.
	/// </summary>
	private float currentRotTime = -1f;

	public UserInfo userInfo;
	public int currentScore;
	public int remainBall;

	void Awake()
	{
		// Replaces any inspector-assigned animator with the one on kickerObject.
		animator = kickerObject.GetComponent<Animator>();
	}

	// Use this for initialization
	void Start ()
	{
		kickController.playerController = this;
	}

	public void Initialize(UserInfo userInfo)
	{
		this.userInfo = userInfo;

		// Applies every equipped part before the kick is readied, so the kicker appears dressed
		// from the first frame.
		playerPartController.AllResetPlayerParts (userInfo.equipItemIndexs);

		stageController = InGameManager.Instance.stageController;

		// Needs InGameManager's stageController already set, since KickReadyPlayer dereferences
		// it.
		KickReadyPlayer ();
	}

	public void ResetLookatGoalPosition(Transform lookatPos = null)
	{
		if (null == lookatPos) {
			goalPosition.transform.position = defaultGoalPosition;
		} else {
			goalPosition.transform.position = lookatPos.transform.position;
		}
	}

	public void ResetCurrentData()
	{
		currentScore = 0;
		remainBall = Common.currentStageData.limitBall;
	}

	/// <summary>
	/// Re-arms input and StartKick without resetting the pose or ball, unlike KickReadyPlayer.
	/// </summary>
	public void KickCancel()
	{
		if (null != kickController.lineRenderer) {
			kickController.lineRenderer.gameObject.SetActive (false);
		}

		kickController.isEnableController = true;
		kickController.KickBall = StartKick;
		isKicked = false;
	}
	
	public void KickReadyPlayer()
	{
		isKicked = false;

		// With look-at disabled, only isKicked is reset; camera, ball and animation stay as they
		// were.
		if (false == isTargetLookat)
			return;

		if (isMainPlayer) {
			InGameManager.Instance.mainCamera.gameObject.GetComponent<CameraController> ().ResetFollowCamera ();
		}

		if (null != kickController.lineRenderer) {
			kickController.lineRenderer.gameObject.SetActive (false);
		}
		kickController.KickBall = StartKick;

		kickerObject.transform.localRotation = Quaternion.identity;
		playerBall.transform.rotation = Quaternion.Euler (new Vector3 (60, 0, 0));

		playerBall.ReadyBall ();

		// For a moving target, the run animation follows start and end x: equal gives RunForward,
		// start greater gives RunLeft, otherwise RunRight. Above speed 1.5 the animator plays at
		// half the move speed, so speed 3 gives 1.5.
		if (null != stageController.currentTargetControler && stageController.currentTargetControler.playerMoveSpeed > 0f) {
			Vector3 playerStartPos = stageController.currentTargetControler.playerStartPosition.transform.position;

			if (playerStartPos.x == stageController.currentTargetControler.playerEndPosition.transform.position.x) {
				animator.Play ("RunForward");
			} else if (stageController.currentTargetControler.playerStartPosition.transform.position.x >
				stageController.currentTargetControler.playerEndPosition.transform.position.x) {
				animator.Play ("RunLeft");
			} else {
				animator.Play ("RunRight");
			}

			if (stageController.currentTargetControler.playerMoveSpeed > 1.5f) {
				animator.speed = stageController.currentTargetControler.playerMoveSpeed * 0.5f;
			} else {
				animator.speed = 1f;
			}
			playerBall.transform.LookAt (stageController.currentTargetControler.playerEndPosition.transform);

		} else {
			animator.Play ("Idle", 0);
			animator.speed = 1f;
		}

		currentRotTime = -1f;
	}

	/// <summary>
	/// A shot power below 0.6 picks PowerKick and anything higher picks NormalKick. A moving player
	/// crossfades over 0.5s because it is already in a run state; a standing player uses the
	/// trigger.
	/// </summary>
	public void StartKick()
	{
		if (false == isTargetLookat)
			return;
		
		kickController.isEnableController = false;

		playerTurnViewPosition = (transform.position + kickController.kickDirection);

		if (kickController.shotPower < 0.6f) {
			if (null != stageController.currentTargetControler && stageController.currentTargetControler.playerMoveSpeed > 0f) {
				animator.CrossFade ("PowerKick", 0.5f);
			} else {
				animator.SetTrigger ("PowerKick");
			}
			animator.speed = 1f;

		} else {
			
			if (null != stageController.currentTargetControler && stageController.currentTargetControler.playerMoveSpeed > 0f) {
				animator.CrossFade ("NormalKick", 0.5f);
			} else {
				animator.SetTrigger ("NormalKick");
			}
			animator.speed = 1f;
		}
			
		// playerTurnViewPosition minus position equals kickDirection, so the angle is a third of
		// its atan2 in degrees. Direction (0,1) gives 90/3 = 30; (-1,1) gives 135/3 = 45, negated
		// and halved to -22.5.
		Vector3 direction = playerTurnViewPosition - transform.position;
		kickAngle = (Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg) /3;
		if (kickController.kickDirection.x < 0) {
			kickAngle = -kickAngle * 0.5f;
		}
		currentRotTime = 0.5f;
	}

	public void KickBall()
	{
		if (null != kickController.lineRenderer) {
			kickController.lineRenderer.gameObject.SetActive (false);
		}
		// Only the main player drives the camera and notifies the game manager; other players just
		// launch their ball.
		if (isMainPlayer) {
			InGameManager.Instance.mainCamera.gameObject.GetComponent<CameraController> ().StartFollowCamera (kickController.shotPower, playerBall.gameObject.transform);

			InGameManager.Instance.KickStartBall ();
		}
		playerBall.StartFlyBall (kickController);

		// Set after launch so Update stops moving the player along the target path.
		isKicked = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (isTargetLookat) {
			gameObject.transform.LookAt (goalPosition, Vector3.up);
		}

		if (currentRotTime >= 0f) {
			// t = 1 - currentRotTime/0.5 runs from 0 to 1 as the timer counts down, so the yaw
			// eases from 0 to kickAngle over about half a second.
			kickerObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, Mathf.Lerp(0f, kickAngle, 1f - (currentRotTime / 0.5f)), 0f));
			currentRotTime -= Time.deltaTime;
		}

		if (null == stageController)
			return;

		if (InGameManager.Instance.isEndGame)
		{
			// The listed modes keep the player animating and moving after the game ends; every
			// other mode snaps to Idle and stops here.
			if (Common.gamePlayMode == GamePlayMode.StageUnlimitMode || Common.gamePlayMode == GamePlayMode.DoubleTimeGoalin ||
				Common.gamePlayMode == GamePlayMode.StageBossMission || Common.gamePlayMode == GamePlayMode.StageZeroRange ||
				Common.gamePlayMode == GamePlayMode.StageFeverMode ) {

			} else {
				animator.Play ("Idle", 0);
				animator.speed = 1f;
				return;
			}
		} 

		TargetController target = stageController.currentTargetControler;

		// Moves only before the kick and until the exact end position is reached.
		if (!isKicked && null != target && target.playerMoveSpeed > 0f && transform.position != target.playerEndPosition.transform.position) {
			AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
			// A Defeat_MoveLimit animation freezes the position.
			if (currentState.IsName ("Defeat_MoveLimit")) {
				return;
			}

			float ballSpinRate = 250f;
			float gameSpeed = 1f;
			// Checks InGameManager's main player, not this one. While that kick is in progress,
			// movement slows to 0.7 and ball spin drops from 250 to 175 degrees per unit of speed
			// per second.
			if (false == InGameManager.Instance.playerController.kickController.isEnableController) {
				gameSpeed = 0.7f;
				ballSpinRate = ballSpinRate * gameSpeed;
			}
			transform.position += (target.playerEndPosition.transform.position - transform.position).normalized * 
				target.playerMoveSpeed * Time.deltaTime * gameSpeed;
			playerBall.transform.Rotate (Vector3.right, Time.deltaTime * target.playerMoveSpeed * ballSpinRate);
		}
	}
}

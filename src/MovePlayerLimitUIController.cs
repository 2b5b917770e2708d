/*
 * Drives a shrinking gauge and label that show the player's remaining distance to the target's end
 * point, and calls a callback once the player gets within 0.1 units. Initilaize must run first: it
 * captures the route and the callback, then the reset fills the gauge. A missing target or a
 * negative move speed hides the UI instead.
 */
using UnityEngine;

public class MovePlayerLimitUIController : MonoBehaviour {

	public UILabel moveLimitRemainPlayerLabel;
	public UISprite moveLimitRemainGage;

	Vector3 startPos, endPos;
	public float maxDistance;
	public float currentDistance;

	TargetController targetController;
	PlayerController playerController;

		
	public System.Action CallbackLimitTime;

	public void Initilaize(TargetController targetController, PlayerController playerController, System.Action limitCallback)
	{
		this.targetController = targetController;
		if( null == targetController || targetController.playerMoveSpeed < 0.0f ) {
			gameObject.SetActive( false );
			return;
		}
		startPos = targetController.playerStartPosition.transform.position;
		endPos = targetController.playerEndPosition.transform.position;
		CallbackLimitTime = limitCallback;
		this.playerController = playerController;
		ResetLimitUIController();
	}

	public void ResetLimitUIController()
	{
		if( null == targetController || targetController.playerMoveSpeed < 0.0f ) {
			gameObject.SetActive( false );
			return;
		}
		maxDistance = Vector3.Distance(startPos, endPos);
		currentDistance = Vector3.Distance(startPos, endPos);

		moveLimitRemainPlayerLabel.text = maxDistance.ToString( "0.0" );
		moveLimitRemainGage.width = 800;
		gameObject.SetActive( true );
		moveLimitRemainGage.color = NGUIMath.HexToColor( 0x00dfffff );
	}

	void Update () {

		// Before any reset currentDistance is zero, so nothing runs here; after the callback
		// fires, this return keeps it from firing again.
		if( currentDistance <= 0.1f ) {
			return;
		}
		
		currentDistance = Vector3.Distance(playerController.transform.position, endPos);
		// A ratio of 0.75 gives width 600 and a colour halfway from the middle colour back to the
		// full one; 0.25 gives width 200 and a colour halfway toward the last one.
		float GageRemainSet = currentDistance / maxDistance;
		
		moveLimitRemainPlayerLabel.text = currentDistance.ToString("0.0");
		moveLimitRemainGage.width = (int)( 800f * GageRemainSet);
		if( GageRemainSet > 0.5f ) {
			moveLimitRemainGage.color = Color.Lerp( NGUIMath.HexToColor(0xffae00ff), NGUIMath.HexToColor(0x00dfffff), (GageRemainSet - 0.5f) / 0.5f );
		}
		else {
			moveLimitRemainGage.color = Color.Lerp( NGUIMath.HexToColor(0xffae00ff), NGUIMath.HexToColor(0xff0000ff), (0.5f - GageRemainSet) / 0.5f );
		}
		
		if( currentDistance <= 0.1f ) {
			moveLimitRemainPlayerLabel.text = "0.0";
			moveLimitRemainGage.width = 0;
			CallbackLimitTime();
		}
	}

}

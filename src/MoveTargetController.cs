/*
 * Moves the target's resource object back and forth between two marker transforms, taking moveTime
 * seconds per leg, and keeps a two-point line drawn between the markers. A null start or a
 * non-positive moveTime leaves the object still and the line hidden. Editor gizmo hooks preview
 * the target at the route's midpoint, and they hide the markers and line when moveTime is exactly
 * -1.
 */
using UnityEngine;

public class MoveTargetController : TargetController {

    public Transform startPos;
    public Transform endPos;
    public float moveTime = 5.0f;

	public LineRenderer moveLineObject;

	bool isEndDir;
	private float currentTime = 0.0f;

	protected override void AwakeImpl() 
	{
		// A null start or a moveTime of zero or less leaves the target unmoved and hides the line.
		if( null == startPos || moveTime <= 0.0f ) {
			if( null != moveLineObject ) {
				moveLineObject.gameObject.SetActive( false );
			}
			return;
		}
        targetResourceObject.transform.position = startPos.position;
        isEndDir = true;
    }

	void Update () {

		if( null == startPos || moveTime <= 0.0f || !targetResourceObject.activeInHierarchy ) {
			if( null != moveLineObject ) {
				moveLineObject.gameObject.SetActive( false );
			}
			return;
		}

		if( null != moveLineObject ) {
			moveLineObject.SetPosition( 0, startPos.localPosition );
			moveLineObject.SetPosition( 1, endPos.localPosition );
		}

        Vector3 pos;
        
        if (isEndDir)
        {
            // Vector3.Lerp clamps t to 0..1, so with moveTime 5 the object sits midway at 2.5
            // seconds and rests exactly on the end once the time reaches 5.
            pos = Vector3.Lerp(startPos.localPosition, endPos.localPosition, currentTime / moveTime);
        }
        else
        {
            pos = Vector3.Lerp(endPos.localPosition, startPos.localPosition, currentTime / moveTime);
        }
        
        targetResourceObject.transform.localPosition = pos;
        // Time advances after placement, so the first frame of each leg sits on its starting
        // marker.
        currentTime += Time.deltaTime;
        
        // Exact equality works because the clamped Lerp lands on the end position; the comparison
        // uses local positions, as the Lerp does.
        if (targetResourceObject.transform.localPosition == endPos.localPosition && isEndDir)
        {
            isEndDir = false;
            currentTime = 0;
        }
        else if (targetResourceObject.transform.localPosition == startPos.localPosition && !isEndDir)
        {
           isEndDir = true;
            currentTime = 0;
        }

		if( null != moveLineObject ) {
			moveLineObject.gameObject.SetActive( targetResourceObject.activeInHierarchy );
		}
    }
	
	/// <summary>
	/// Update sets the line's visibility from the target's active state every frame, so this hide
	/// lasts only while the target is inactive.
	/// </summary>
	protected override void OnPostTriggerEnterToChild( Collider collider )
	{
		if( null != moveLineObject ) {
			moveLineObject.gameObject.SetActive( false );
		}
	}

	void OnDrawGizmos()
	{
		if( moveTime == -1.0f && null != startPos ) {
			startPos.gameObject.SetActive( false );
			if( null != endPos ) {
				endPos.gameObject.SetActive( false );
			}
			if( null != moveLineObject ) {
				moveLineObject.gameObject.SetActive( false );
			}
		}
	}

	void OnDrawGizmosSelected()
	{
		base.OnDrawGizmosSelected();
		if( null == startPos || moveTime == -1.0f ) {
			return;
		}

		if( null != moveLineObject ) {
			moveLineObject.gameObject.SetActive( moveTime >= 0.0f );
			moveLineObject.SetPosition( 0, startPos.localPosition );
			moveLineObject.SetPosition( 1, endPos.localPosition );
		}
		startPos.gameObject.SetActive( moveTime >= 0.0f );
		endPos.gameObject.SetActive( moveTime >= 0.0f );

		Vector3 startPosition = startPos.localPosition;
		Vector3 endPosition = endPos.localPosition;
		// A start of (0,0,0) and an end of (4,2,0) place the preview at (2,1,0).
		Vector3 middlePosition = (startPosition + endPosition) / 2.0f;
		targetResourceObject.transform.localPosition = middlePosition;
	}
}

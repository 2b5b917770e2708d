// The game's swipe input on a kicker: what the last swipe asks of the ball.
using System;
using UnityEngine;

public class SwipeKickTrailController : MonoBehaviour
{
    public PlayerController playerController;
    public LineRenderer lineRenderer;
    public bool isEnableController;
    /// <summary>Called when a swipe completes (PlayerController.StartKick).</summary>
    public Action KickBall;

    public Vector3 kickDirection;
    /// <summary>Predicted landing point; zero means not set.</summary>
    public Vector3 ballEndPosition;
    public float kickToTargetDistance;
    /// <summary>About 0.1 to 1.5; lower is a faster ball.</summary>
    public float shotPower = 1f;
    public float spinPower;

    public void KickControllCancel()
    {
        if (lineRenderer != null)
            lineRenderer.gameObject.SetActive(false);
    }
}

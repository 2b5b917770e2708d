// The game's swipe input on a kicker: a press-drag-release on the screen becomes what the kick asks of the ball.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SwipeKickTrailController : MonoBehaviour
{
    public PlayerController playerController;
    public LineRenderer lineRenderer;
    public bool isEnableController;
    /// <summary>Called when a swipe completes (PlayerController.StartKick).</summary>
    public Action KickBall;

    /// <summary>The swipe's direction on the screen.</summary>
    public Vector3 kickDirection;
    /// <summary>Where the release point's camera ray meets the goal plane; zero means not set.</summary>
    public Vector3 ballEndPosition;
    public float kickToTargetDistance;
    /// <summary>0.5 (fastest swipe) to 1.2 (slowest); lower is a faster ball.</summary>
    public float shotPower = 1f;
    /// <summary>From the swipe's bend: positive when it bows to the right, so the ball bows the same way.</summary>
    public float spinPower;

    /// <summary>Swipe speeds in screen heights per second for the slowest and the fastest shot.</summary>
    public float slowSwipeSpeed = 1f;
    public float fastSwipeSpeed = 4f;
    /// <summary>Shorter swipes, in pixels, are dropped.</summary>
    public float minSwipeLength = 40f;

    readonly List<Vector3> points = new List<Vector3>();
    float startTime;

    void Update()
    {
        if (!isEnableController)
        {
            points.Clear();
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            KickControllCancel();
            startTime = Time.unscaledTime;
        }
        else if (points.Count == 0)
        {
            return;
        }
        points.Add(Input.mousePosition);
        if (Input.GetMouseButtonUp(0))
            EndSwipe(Time.unscaledTime - startTime);
        else if (lineRenderer != null)
        {
            lineRenderer.gameObject.SetActive(true);
            lineRenderer.SetPosition(points.Count - 1, Camera.main.ScreenToWorldPoint(Input.mousePosition + Vector3.forward));
        }
    }

    void EndSwipe(float seconds)
    {
        Vector3 from = points[0], swipe = points[points.Count - 1] - from;
        Ray ray = Camera.main.ScreenPointToRay(points[points.Count - 1]);
        float goalZ = playerController.goalPosition.position.z;
        if (swipe.y <= 0f || swipe.magnitude < minSwipeLength || ray.direction.z <= 0f)
        {
            KickControllCancel();
            return;
        }
        Vector3 right = new Vector3(swipe.y, -swipe.x, 0f).normalized;
        float bend = 0f;
        foreach (Vector3 p in points)
        {
            float d = Vector3.Dot(p - from, right);
            if (Mathf.Abs(d) > Mathf.Abs(bend))
                bend = d;
        }
        points.Clear();

        kickDirection = swipe.normalized;
        ballEndPosition = ray.GetPoint((goalZ - ray.origin.z) / ray.direction.z);
        kickToTargetDistance = Vector3.Distance(playerController.playerBall.transform.position, ballEndPosition);
        float speed = swipe.magnitude / Screen.height / Mathf.Max(seconds, 0.01f);
        shotPower = Mathf.Lerp(1.2f, 0.5f, (speed - slowSwipeSpeed) / (fastSwipeSpeed - slowSwipeSpeed));
        spinPower = Mathf.Clamp(bend / swipe.magnitude * 4f, -1.5f, 1.5f);
        KickBall();
    }

    /// <summary>Drops the swipe under way and hides its trail.</summary>
    public void KickControllCancel()
    {
        points.Clear();
        if (lineRenderer != null)
            lineRenderer.gameObject.SetActive(false);
    }
}

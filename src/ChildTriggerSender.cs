// The game's child-trigger relay: a child collider's trigger goes up to the target, keeper or bonus above it.
using UnityEngine;

public class ChildTriggerSender : MonoBehaviour
{
    /// <summary>A target's hit zone: also sends OnTriggerEnterToChildHitTarget with this object.</summary>
    public bool isHitTarget;
    /// <summary>A ring in front of a target: the ball breaks it on the way through.</summary>
    public bool isTunnel;

    void OnTriggerEnter(Collider collider)
    {
        if (isTunnel)
        {
            gameObject.SetActive(false);
            return;
        }
        BallController ball = collider.GetComponent<BallController>();
        for (Transform t = transform.parent; t != null; t = t.parent)
        {
            TargetController target = t.GetComponent<TargetController>();
            if (target != null && ball != null)
                target.hitKicker = ball.playerController;
            t.gameObject.SendMessage("OnTriggerEnterToChild", collider, SendMessageOptions.DontRequireReceiver);
            if (isHitTarget)
                t.gameObject.SendMessage("OnTriggerEnterToChildHitTarget", gameObject, SendMessageOptions.DontRequireReceiver);
            t.gameObject.SendMessage("OnPostTriggerEnterToChild", collider, SendMessageOptions.DontRequireReceiver);
        }
    }
}

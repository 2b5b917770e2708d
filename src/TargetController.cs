// The game's base of every target: its state, the run-up spots and the hooks its kinds override.
using UnityEngine;

public class TargetController : MonoBehaviour
{
    public GameObject targetResourceObject;
    /// <summary>Negative: the player kicks from a fixed spot; positive: run-up speed from start to end.</summary>
    public float playerMoveSpeed = -1f;
    public GameObject playerStartPosition;
    public GameObject playerEndPosition;
    /// <summary>The computer rival's aim point (optional).</summary>
    public GameObject targetCenter;
    /// <summary>Rings in front of the target that the ball must break first (optional).</summary>
    public GameObject[] tunnels;
    public bool isHitedTarget;
    /// <summary>The kicker whose ball last entered this target; a hit scores for that kicker.</summary>
    public PlayerController hitKicker;

    void Awake()
    {
        AwakeImpl();
    }

    protected virtual void AwakeImpl()
    {
    }

    protected virtual void OnTriggerEnterToChild(Collider collider)
    {
    }

    protected virtual void OnTriggerEnterToChildHitTarget(GameObject targetObject)
    {
    }

    protected virtual void OnPostTriggerEnterToChild(Collider collider)
    {
    }

    /// <summary>Before a kick: the target and its rings stand again.</summary>
    public virtual void RecoveryTarget()
    {
        isHitedTarget = false;
        if (tunnels != null)
            foreach (GameObject tunnel in tunnels)
                tunnel.SetActive(true);
        OnEnableTarget(true);
    }

    public virtual void OnEnableTarget(bool flag)
    {
        if (targetResourceObject != null)
            targetResourceObject.SetActive(flag);
    }

    public bool IsEnableTarget()
    {
        return !isHitedTarget && gameObject.activeInHierarchy;
    }

    public bool IsAllDestroyTunnel()
    {
        if (tunnels != null)
            foreach (GameObject tunnel in tunnels)
                if (tunnel.activeSelf)
                    return false;
        return true;
    }

    /// <summary>Adds the points to the score and shows them over the spot that was hit.</summary>
    public void AddPoint(bool isMainPlayer, Vector3 position, int point, bool isCritical)
    {
        InGameManager.Instance.AddScore(isMainPlayer && (hitKicker == null || hitKicker.isMainPlayer), point);
        GameObject popup = NGUITools.AddChild(InGameManager.Instance.uiRoot.gameObject, Common.ResourceLoad("Prefabs/UI/ScorePopup") as GameObject);
        popup.GetComponent<ScorePopupController>().Show(point, position, isCritical ? Color.red : Color.white, isCritical ? "CRITICAL" : "");
    }

    protected void OnDrawGizmosSelected()
    {
    }
}

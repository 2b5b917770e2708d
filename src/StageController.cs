// The game's stage root: its targets, the kick spots and the goalkeepers.
using System.Collections.Generic;
using UnityEngine;

public class StageController : MonoBehaviour
{
    public static StageController _instance;

    public GameObject[] targetObjects;
    public Transform playerPosition;
    public Transform rivalPlayerPosition;
    public GoalKeeperController[] goalKeepers;

    /// <summary>The first target still in play; null when none is left.</summary>
    public TargetController currentTargetControler;
    /// <summary>The ball of the last kick (null before the first).</summary>
    public Transform currentBallPosition;

    readonly List<GameObject> destroyedTargets = new List<GameObject>();

    void Awake()
    {
        _instance = this;
    }

    /// <summary>Before each kick: hit targets leave play, the others are re-armed; in versus play all come back once none is left.</summary>
    public void OnResetTarget()
    {
        if (Common.gamePlayMode >= GamePlayMode.Multi_0 && Common.gamePlayMode <= GamePlayMode.Multi_4 && destroyedTargets.Count >= targetObjects.Length)
        {
            foreach (GameObject target in targetObjects)
                target.SetActive(true);
            destroyedTargets.Clear();
        }
        currentTargetControler = null;
        foreach (GameObject target in targetObjects)
        {
            if (destroyedTargets.Contains(target))
            {
                target.SetActive(false);
                continue;
            }
            TargetController controller = target.GetComponent<TargetController>();
            controller.RecoveryTarget();
            if (currentTargetControler == null)
                currentTargetControler = controller;
        }
    }

    public void OnStartKick(PlayerController kicker)
    {
        currentBallPosition = kicker.playerBall.transform;
    }

    public void OnDestoryTarget(GameObject target)
    {
        if (!destroyedTargets.Contains(target))
            destroyedTargets.Add(target);
    }

    public int GetActiveTargetCount()
    {
        int count = 0;
        foreach (GameObject target in targetObjects)
            if (!destroyedTargets.Contains(target) && target.activeSelf)
                count++;
        return count;
    }

    /// <summary>The run-up start of the current target when it has one, else the stage's kick spot.</summary>
    public Vector3 GetPlayerPosition()
    {
        if (currentTargetControler != null && currentTargetControler.playerMoveSpeed > 0f)
            return currentTargetControler.playerStartPosition.transform.position;
        return playerPosition.position;
    }

    public Vector3 GetRivalPlayerPosition()
    {
        return rivalPlayerPosition.position;
    }

    public void ResetGoalKeeper(Vector3 lookAtPosition)
    {
        foreach (GoalKeeperController keeper in goalKeepers)
            keeper.ResetKeeper(lookAtPosition);
    }
}

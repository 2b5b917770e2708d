/*
 * Bonus target in the stage: when a trigger contact is reported, it grants a reward chosen by
 * type, plays effects, spawns a breaking copy and switches itself off until EnableTarget or
 * ResetTarget re-arms it. Each frame it turns about the vertical axis to face the current ball.
 */
using UnityEngine;

public class GetAddEventTarget : MonoBehaviour 
{
    public AddEventType type;

    public GameObject targetImage;
    
    public int breakTargetCount;

    public bool isTriggerEnable = true;

    void Awake()
    {
        ResetTarget();
    }

    public void EnableTarget(bool isEnable)
    {
        isTriggerEnable = isEnable;
        targetImage.SetActive(isEnable);
    }

    public void ResetTarget()
    {
        isTriggerEnable = true;
        targetImage.SetActive(true);
    }

    /// <summary>
    /// Not a Unity message, so it runs only when called by that name. It is ignored while
    /// isTriggerEnable is false, which the hit itself sets, so a target pays out once per reset.
    /// </summary>
    void OnTriggerEnterToChild(Collider collider)
    {
        if (isTriggerEnable == false)
            return;

        // The amount is the AddEventValue member with the same name as type, so type Gold reads
        // AddEventValue.Gold as an int.
        int addEventValue = (int)Assets.Scripts.Util.EnumUtil<AddEventValue>.Parse(type.ToString());

        switch (type)
        {
            case AddEventType.Gold:
                Common.mainUserInfo.SetUserGold(addEventValue,"InGmaeBonus");                
                break;

            case AddEventType.Dia:
                Common.mainUserInfo.SetUserCash(addEventValue,"InGmaeBonus");
                break;

            case AddEventType.Ball:
                InGameManager.Instance.playerController.remainBall += addEventValue;
                InGameManager.Instance.topInfoController.SetRemainBallCount(InGameManager.Instance.playerController.remainBall);
                break;

            case AddEventType.Time:
                InGameManager.Instance.timmerController.currentRemainTime += addEventValue;
                break;
        }

        InGameManager.Instance.ViewGetBonusAlret(type, addEventValue);
        SoundManager.Instance.PlaySFX("CrashTarget_00");
        SoundManager.Instance.PlaySFX("BonusGetItem");

        GameObject breakTarget = Common.ResourceLoad("Prefabs/Objects/BonusTarget_Break") as GameObject;
        // Spawned as a child, so the debris follows and is cleaned up with the target, and takes
        // the target's scale from it.
        breakTarget = Instantiate(breakTarget, transform.position, transform.rotation, transform);
        breakTarget.transform.Rotate(new Vector3(-90, 0, 0));
        breakTarget.transform.localScale = Vector3.one;

        for (int i = 0; i < breakTarget.transform.childCount; i++)
        {
            Transform child = breakTarget.transform.GetChild(i);
            Rigidbody rigidbody = child.GetComponent<Rigidbody>();
            // Pieces are pushed away from the break centre with the vertical part scaled up and
            // the forward part fixed: a child at local (1, 0.5, 0) gives (-2, -1, 5), then y times
            // 10 and z set to 0.5, so (-2, -10, 0.5).
            Vector3 power = new Vector3(0, 0, 5) + child.transform.localPosition * -2f;
            power.y = power.y * 10f;
            power.z = 0.5f;

            rigidbody.AddForce(power);
            rigidbody.AddRelativeTorque(Random.Range(-50f, 50f), Random.Range(-360f, 360f), Random.Range(-360f, 360f));

        }

        targetImage.SetActive(false);
        isTriggerEnable = false;

        // Counts hits over the object's life; ResetTarget does not clear it.
        breakTargetCount += 1;
    }

    void Update()
    {
        if(InGameManager.Instance.stageController == null || InGameManager.Instance.stageController.currentBallPosition == null)
        {
            return;
        }

        Vector3 target = InGameManager.Instance.stageController.currentBallPosition.position;
        // Levelling the look point to this object's height keeps the rotation to the vertical
        // axis.
        target.y = this.transform.position.y;

        this.transform.LookAt(target, Vector3.up);
    }
}

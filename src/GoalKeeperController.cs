/*
 * Drives the goalkeeper's save: when a ball reaches a child trigger, a dive target is taken from
 * the kick controller's ball end position and shot power, jittered by defenceLevel, and Update
 * then plays a dive animation and eases the move pivot towards that target over moveTotalTime.
 * ResetKeeper returns model, pivot and timer to rest and must run before the next shot, since
 * isRunDefence is only cleared there.
 */
using UnityEngine;

public class GoalKeeperController : MonoBehaviour {
    /// <summary>
    /// Half-width of every random offset below; 0 makes the dive fully predictable.
    /// </summary>
    public float defenceLevel = 0;

    private Animator keeperAnimator;
    private string[] keeperAnimations;

    public GameObject keeperModel;

    public Transform kepperMovePivot;

    bool isRunDefence = false;

    public GameObject[] defenceZones;

    Vector3 deffencePoint = new Vector3();
    float deffenceSpeed;
    float currentTime;
    float moveTotalTime;

    void Awake()
    {
        keeperAnimator = keeperModel.GetComponent<Animator>();
    }

    // Use this for initialization
    void Start () {
	    
	}

    public void ResetKeeper(Vector3 lookAtPosition)
    {
        keeperAnimator.Play("Keeper_Idle");
        keeperAnimator.speed = 1f;
        keeperModel.transform.localPosition = Vector3.zero;
        kepperMovePivot.transform.localPosition = Vector3.zero;
        isRunDefence = false;
        currentTime = 0;
        transform.LookAt(lookAtPosition,Vector3.up);
    }

    private void OnTriggerEnterToChild(Collider collider)
    {
        // One dive per reset: hits are ignored while a dive runs or a delayed start is pending,
        // and only colliders whose name contains Ball count.
        if (isRunDefence == true || IsInvoking("DelayRun") || !collider.name.Contains("Ball")) return;

        deffencePoint = (transform.position + new Vector3(Random.RandomRange(-defenceLevel, defenceLevel), Random.RandomRange(-defenceLevel, defenceLevel), 0f));

        Vector3 defenceCalcVector = (collider.transform.position + new Vector3(Random.RandomRange(-defenceLevel, defenceLevel), Random.RandomRange(-defenceLevel, defenceLevel), 0f));
        // Weaker shots give shorter moves: with defenceLevel 0, shotPower 0.8 gives deffenceSpeed
        // 0.7 and moveTotalTime 1.3, while shotPower 0.2 gives speed 1.3 and a time of 0.7 clamped
        // up to 1.0.
        float defPower = InGameManager.Instance.playerController.kickController.shotPower + Random.RandomRange(-defenceLevel, defenceLevel);
        deffenceSpeed = ((1.5f - defPower));
        moveTotalTime = Mathf.Clamp(2.0f - deffenceSpeed, 1.0f, 2.0f);

        // Above 0.6 the dive starts after defPower times 0.1 seconds (0.08 s at 0.8) and aims at
        // 60% of the ball's end height; otherwise it starts at once, at 60% of the jittered
        // current ball height.
        if (defPower > 0.6f)
        {
            deffencePoint = InGameManager.Instance.playerController.kickController.ballEndPosition;
            deffencePoint.y = deffencePoint.y * 0.6f;

            Invoke("DelayRun",defPower * 0.1f);
        }
        else
        {
            deffencePoint = InGameManager.Instance.playerController.kickController.ballEndPosition;
            deffencePoint.y = defenceCalcVector.y * 0.6f;
            isRunDefence = true;
        }        

        // Keeps the target within 1 unit up and 3 units to either side.
        if (deffencePoint.y > 1.0f)
        {
            deffencePoint.y = 1.0f;
        }

        if (deffencePoint.x > 3.0f)
        {
            deffencePoint.x = 3.0f;
        }
        if (deffencePoint.x < -3.0f)
        {
            deffencePoint.x = -3.0f;
        }
    }

    void DelayRun()
    {        
        isRunDefence = true;        
    }

    // Update is called once per frame
    void Update () {
        // After moveTotalTime the pivot stays where the last frame put it until ResetKeeper.
        if (isRunDefence == false || currentTime > moveTotalTime)
            return;

        Vector3 defencePosition = this.transform.position;

        // The animation is picked only on the first frame. Sideways reach past 0.8 wins first,
        // then height; the branches also reset deffencePoint.y to 0.5 or 0, and a target at
        // exactly x 0 in the low or middle branches starts no dive animation.
        if (currentTime == 0)
        {
            if(deffencePoint.x > 0.8f)
            {
                keeperAnimator.Play("Keeper_Diving_Up_Left");
            }
            else if (deffencePoint.x < -0.8f)
            {
                keeperAnimator.Play("Keeper_Diving_Up_Right");
            }
            else if (deffencePoint.y > 0.8f)
            {
                keeperAnimator.Play("Keeper_Diving_Up");
                deffencePoint.y = 0.5f;
            }
            else if (deffencePoint.y < 0.5f)
            {
                deffencePoint.y = 0.5f;
                if (deffencePoint.x > 0)
                {
                    keeperAnimator.Play("Keeper_Diving_Down_Left");                    
                }
                else if (deffencePoint.x < 0)
                {
                    keeperAnimator.Play("Keeper_Diving_Down_Right");                    
                }
            }
            else
            {
                deffencePoint.y = 0.0f;
                if (deffenceSpeed > 0.9f)
                {
                    keeperAnimator.Play("Keeper_Diving_Up");
                    deffencePoint.y = 0.5f;
                }
                else if (deffencePoint.x > 0)
                {
                    keeperAnimator.Play("Keeper_Diving_Middle_Left");
                }
                else if (deffencePoint.x < 0)
                {
                    keeperAnimator.Play("Keeper_Diving_Middle_Right");                    
                }
            }
            keeperAnimator.speed = Mathf.Clamp(deffenceSpeed * 2.0f, 1.2f,3.0f);
        }

        Vector3 newPosition = transform.position;

        // The start point is the root position, which stays put while only the pivot moves, so the
        // easing keeps one fixed origin; the reach is 1.2 times the target x.
        newPosition.x = EasingCurveCalc.easeOutSine(defencePosition.x,deffencePoint.x * 1.2f, currentTime / moveTotalTime);
        
        // Height rises over the first 40% of moveTotalTime and falls back over the next 40%, 0.52
        // s each for 1.3 s; after that newPosition.y is left at the root height.
        float upTime = 0.4f * moveTotalTime;

        if (currentTime <= upTime)
        {
            newPosition.y = EasingCurveCalc.easeInCubic(transform.position.y, deffencePoint.y, currentTime / upTime);
        }
        else if (currentTime - upTime < upTime)
        {
            newPosition.y = EasingCurveCalc.easeInCubic(deffencePoint.y, transform.position.y, (currentTime - upTime) / upTime);
        }                       
        
        kepperMovePivot.position = newPosition;
        currentTime += Time.deltaTime;
    }
}

// The game's stage clock: counts down while a limit is set and shows the seconds left.
using UnityEngine;

public class TimmerController : MonoBehaviour
{
    public UILabel timmerLabel;
    /// <summary>Goes below 0 when time is up; stays 0 on a stage without a limit.</summary>
    public float currentRemainTime;
    bool isTimed;

    public void Initialize(int limitTime)
    {
        currentRemainTime = limitTime;
        isTimed = limitTime > 0;
        ShowTime();
    }

    void Update()
    {
        if (!isTimed)
            return;
        currentRemainTime -= Time.deltaTime;
        ShowTime();
    }

    void ShowTime()
    {
        if (timmerLabel != null)
            timmerLabel.text = ((int)System.Math.Ceiling(System.Math.Max(0f, currentRemainTime))).ToString();
    }
}

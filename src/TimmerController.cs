// The game's stage clock: counts down while a limit is set and shows the seconds left.
using UnityEngine;

public class TimmerController : MonoBehaviour
{
    public UILabel timmerLabel;
    /// <summary>Goes below 0 when time is up; a stage without a limit never counts down.</summary>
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
        timmerLabel.text = isTimed ? Mathf.CeilToInt(Mathf.Max(0f, currentRemainTime)).ToString() : "-";
    }
}

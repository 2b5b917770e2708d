/*
 * Shows one stage button in an NGUI stage list. Initialize fills the number, background, stars and
 * label colour from values the caller passes in. Reset recomputes the same visuals from
 * Common.mainUserInfo instead, and labels the last stage of each group "FINAL". OnClickedButton
 * hands the stored StageData to whatever callback the owner assigned, so Initialize must run
 * first.
 */
using System;
using UnityEngine;

public class StageButtonController : MonoBehaviour
{
    StageData stageData;
    public Action<StageData> clickedCallFunction;
    public UILabel stageLabel;
    public GameObject[] stars;
    public UISprite stageBG;
    public GameObject currentBG;

    public void Initialize(StageData stageData, bool isCleared, int getStars = 0, bool isCurrentStage = false)
    {
        this.stageData = stageData;
        stageLabel.text = (stageData.index + 1).ToString();
        stageBG.spriteName = isCleared ? "StageIconBG" : "StageIconBG_Gray";
        // This loop only switches stars on, so getStars must not exceed stars.Length, and stars
        // left active from earlier calls stay on.
        for (int i = 0; i < getStars; i++)
        {
            stars[i].SetActive(true);
        }
        currentBG.SetActive(isCurrentStage);

        //Set stage icon color
        if (isCurrentStage)
        {
            stageLabel.color = NGUIMath.HexToColor(0xFFFFFF);
        }
        else if (isCleared)
        {
            stageLabel.color = Color.white;
        }
        else
        {
            stageLabel.color = NGUIMath.HexToColor(0x6F6F6FFF);
        }
    }

    public void Reset()
    {
        // With maxStageCountPerGroup 10, index 9 gives 9 % 10 + 1 = 10, so it shows "FINAL"; so
        // does index 19.
        if (stageData.index % Common.maxStageCountPerGroup + 1 == Common.maxStageCountPerGroup)
        {
            stageLabel.text = "FINAL";
        }
        else
        {
            stageLabel.text = (stageData.index + 1).ToString();
        }

        bool cleared = false;
        // Stages before the player's current index count as cleared.
        if (Common.mainUserInfo.currentStageIndex > stageData.index)
        {
            cleared = true;
        }

        stageBG.spriteName = cleared ? "StageIconBG" : "StageIconBG_Gray";
        // Every star is switched off first so a lower star count from the save data is shown
        // correctly.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(false);
        }

        // The stored count must not exceed stars.Length.
        int numberOfStar = Common.mainUserInfo.stageStars[stageData.index];
        for (int i = 0; i < numberOfStar; i++)
        {
            stars[i].SetActive(true);
        }

        bool isCurrentStage = false;
        if (Common.mainUserInfo.currentStageIndex == stageData.index)
        {
            isCurrentStage = true;
        }
        currentBG.SetActive(isCurrentStage);

        //Set stage icon color
        if (isCurrentStage)
        {
            stageLabel.color = NGUIMath.HexToColor(0xFFFFFF);
        }
        else if (cleared)
        {
            stageLabel.color = Color.white;
        }
        else
        {
            stageLabel.color = NGUIMath.HexToColor(0x6F6F6FFF);
        }
    }

    public void OnClickedButton()
    {
        if (clickedCallFunction != null)
        {
            clickedCallFunction(stageData);
        }
    }
}

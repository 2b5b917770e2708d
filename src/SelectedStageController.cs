/*
 * Fills and opens the panel for a chosen stage: group name, stage number, cleared stars, clear
 * score, ball and time limits, and gold rewards per star. Play stores the stage as current, sets
 * single-stage mode and loads the InGame scene in the background. Close or Escape hides the panel.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Util;

public class SelectedStageController : MonoBehaviour
{
    public GameObject[] clearStars;

    public UILabel groupName;
    public UILabel stageIndexLabel;
    public UIGrid stageInfoGrid;

    public GameObject clearScore;
    public GameObject limitBall;
    public GameObject limitTime;
    public UILabel star0_label;
    public UILabel star1_label;
    public UILabel star2_label;

    private StageData selectedStageData;

    public GameObject firstFlowGuide;

    public void Open(StageData stageData, int cleardStarCount)
    {
        // The guide appears only while the user's current stage index is 0.
        firstFlowGuide.SetActive(Common.mainUserInfo.currentStageIndex == 0);

        selectedStageData = stageData;
        groupName.text = GameDataBase.GetInstance().stageGroupDatase[stageData.group].groupName;
        for( int i = 0; i < clearStars.Length; i++ )
        {
            FMUtil.ResetTweener(clearStars[i], 0f);
            // Shows the first cleardStarCount stars after resetting their tweens.
            clearStars[i].SetActive(i < cleardStarCount);

        }

        // Marks the last stage of a group: with 10 stages per group, index 9 gives 9 + 1 = 10 and
        // shows FINAL, while index 12 gives 3 and shows "13".
        if(stageData.index % Common.maxStageCountPerGroup + 1 == Common.maxStageCountPerGroup)
        {
            stageIndexLabel.text = "FINAL";
        }
        else
        {
            stageIndexLabel.text = (stageData.index + 1).ToString();
        }

        clearScore.transform.Find("Label").GetComponent<UILabel>().text = stageData.score0.ToString("#,##0");
        limitBall.transform.Find("Label").GetComponent<UILabel>().text = stageData.limitBall.ToString();
        // Shows seconds as mm:ss; for example, 125 becomes "02:05".
        limitTime.transform.Find("Label").GetComponent<UILabel>().text = (stageData.limitTime/60).ToString("00") + ":" + (stageData.limitTime % 60).ToString("00");

        // A limit of 0 or less hides that row.
        limitBall.SetActive(stageData.limitBall > 0);
        limitTime.SetActive(stageData.limitTime > 0);
        
        stageInfoGrid.repositionNow = true;

        // A reward already earned shows the "-" text instead of its amount. With "#,###" a zero
        // amount renders as an empty string.
        if (Common.mainUserInfo.stageStars[stageData.index] > 0)
        {
            star0_label.text = stageData.rewardGold0.ToString("-");
        }
        else
        {
            star0_label.text = stageData.rewardGold0.ToString("#,###");
        }

        if (Common.mainUserInfo.stageStars[stageData.index] > 1)
        {
            star1_label.text = stageData.rewardGold1.ToString("-");
        }
        else
        {
            star1_label.text = stageData.rewardGold1.ToString("#,###");
        }

        if (Common.mainUserInfo.stageStars[stageData.index] > 2)
        {
            star2_label.text = stageData.rewardGold2.ToString("-");
        }
        else
        {
            star2_label.text = stageData.rewardGold2.ToString("#,###");
        }

        FMUtil.ResetTweener(gameObject, 0f);
        gameObject.SetActive(true);
    }

    public void OnPlayButton()
    {
        Common.currentStageData = selectedStageData;
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        Common.gamePlayMode = GamePlayMode.Single_Stage;
        GameObject.Find("MainLobbyManager").GetComponent<MainLobbyManager>().loadingUI.SetActive(true);
        AsyncOperation async = Application.LoadLevelAsync("InGame");
        
        // Unity holds async progress at 0.9 while activation is off, so the loop waits for that
        // point, then lets the scene switch.
        async.allowSceneActivation = false;
        while (async.progress < 0.9f) 
        {
            yield return null;
        }
        async.allowSceneActivation = true;
    }

    public void OnCloseButton()
    {
        gameObject.SetActive(false);
    }
    
    void Update()
    {
        // GetKey stays true while the key is held, so closing repeats each frame.
        if (Input.GetKey(KeyCode.Escape))
        {   // Android의 Back Key입니다.
            OnCloseButton();
        }   
    }
}

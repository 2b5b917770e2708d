/*
 * Shows the single-player result panels and pays out the round's rewards. OpenResult picks a path
 * from Common.gamePlayMode and the success flag. Minigame rounds pay gold by score. Won stages
 * award stars and gold, lay out the win panel, and decide on group-unlock dialogs and the
 * next-stage button. Lost stages fill in the continue offer and show the lose panel. All progress
 * lives in Common.mainUserInfo, and OnSuccessResult reads a stage's old star count before
 * overwriting it, so the gold paid depends on which star tiers are new. Ad callbacks and the exit
 * buttons act on the panel afterwards.
 */
using System.Collections;

using UnityEngine;

public class SingleResultController : MonoBehaviour
{
    public GameObject winResultObject;
    public GameObject loseResultObject;
    public GameObject minigameResult;
    public GameObject nextStageButton;
    public UIGrid winResultButtons;
    public GameObject[] successStars;
    public GameObject[] rewardViewADs;
    public UILabel continueCostLabel;
    public PlayerController playerController;
    public UILabel rewardCoinLabel;
    public UILabel miniRewardCoinLabel;
    public UILabel miniScoreLabel;
    public int finalRewardGold;

    public UILabel specialContAddBall;
    public UILabel specialContAddTime;
    public UIGrid specialContGrid;
    public UILabel ad_specialContAddBall;
    public UILabel ad_specialContAddTime;
    public UIGrid ad_specialContGrid;

    public GameObject rewardGroup;
    public GameObject continueGroup;
    public GameObject exitButtonGroup;
    public GameObject nextStageEffect;

    /// <summary>
    /// Any gamePlayMode other than Single_Mini and Single_Stage opens nothing. In minigame mode
    /// isSuccess is ignored.
    /// </summary>
    public void OpenResult(bool isSuccess)
    {
        if (Common.gamePlayMode == GamePlayMode.Single_Mini)
        {
            OnMinigameResult();
        }
        else if (Common.gamePlayMode == GamePlayMode.Single_Stage)
        {
            if (isSuccess)
            {
                OnSuccessResult();
            }
            else
            {
                OnFailResult();
            }
        }
    }

    /// <summary>
    /// Only the stage win and lose panels are hidden here; minigameResult is left as it is.
    /// </summary>
    public void CloseResult()
    {
        winResultObject.SetActive(false);
        loseResultObject.SetActive(false);
    }

    /// <summary>
    /// Expects successStars to hold at least three entries. Stars with index below getStarCount are
    /// shown and play a sound, with a second argument of 0, 0.25 and 0.5 for the first, second and
    /// third star. Stars at or above that index are hidden.
    /// </summary>
    void ResetStars(int getStarCount)
    {
        for (int cnt = 0; cnt < 3; cnt++)
        {
            UIHelper.ResetForwardTweener(successStars[cnt], true);
            successStars[cnt].SetActive(getStarCount > cnt);
            if (getStarCount > cnt)
            {
                SoundManager.Instance.PlaySFX("Result_Star", cnt * 0.25f);
            }
        }
    }

    void OnMinigameResult()
    {
        CytarenSdk.Instance.ShowInterstitial();
        minigameResult.SetActive(true);
        SoundManager.Instance.PlaySFX("Result_Win");

        miniScoreLabel.text = playerController.currentScore.ToString("#,##0");
        // Gold is score times Common.minigameAddGoldValue plus a powerAbility percent bonus,
        // truncated by the int cast. Example: score 120, value 5 gives 600; powerAbility 10 adds
        // 60, for 660.
        finalRewardGold = playerController.currentScore * Common.minigameAddGoldValue;
        finalRewardGold += (int)(finalRewardGold * (Common.mainUserInfo.powerAbility / 100f));

        miniRewardCoinLabel.text = finalRewardGold.ToString("#,##0");
        // The gold is credited at once, before any ad-doubling offer is taken.
        Common.mainUserInfo.SetUserGold(finalRewardGold, "MiniGameStageReward");
        for (int i = 0; i < rewardViewADs.Length; i++)
        {
            // The watch-ad buttons appear only when there is a nonzero reward to double.
            rewardViewADs[i].SetActive(finalRewardGold > 0);
        }
    }

    void OnSuccessResult()
    {
        finalRewardGold = 0;
        // Below score2, the three-star threshold, the continue offer stays on the panel. The three
        // groups are placed at fixed heights to make room for it; the else branch hides the offer
        // and uses a tighter layout.
        if (Common.currentStageData.score2 > playerController.currentScore)
        {
            continueGroup.name = "HelpRestartInfo";

            Vector3 rewardGroupPos = rewardGroup.transform.localPosition;
            rewardGroupPos.y = -722f;
            rewardGroup.transform.localPosition = rewardGroupPos;

            Vector3 continueGroupPos = continueGroup.transform.localPosition;
            continueGroupPos.y = -835f;
            continueGroup.transform.localPosition = continueGroupPos;

            Vector3 exitButtonGroupPos = exitButtonGroup.transform.localPosition;
            exitButtonGroupPos.y = -991f;
            exitButtonGroup.transform.localPosition = exitButtonGroupPos;

            // These Find paths must match the prefab hierarchy. If a child is missing, Find
            // returns null and the GetComponent call throws NullReferenceException.
            continueGroup.transform.Find("HelpRestartButton/ContinueDiaLabel").GetComponent<UILabel>().text = Common.stageContinueCashValue.ToString("#,##0");

            continueGroup.transform.Find("HelpRestartButton/ContinueGrid/PlusBallLabel").GetComponent<UILabel>().text = "+" + Common.stageContinueAddBall.ToString();
            continueGroup.transform.Find("ViewADHelpRestartButton/ContinueGrid/PlusBallLabel").GetComponent<UILabel>().text = "+" + Common.ad_stageContinueAddBall.ToString();
            // Time bonuses are only written for timed stages. The next two lines hide those labels
            // on untimed stages.
            if (Common.currentStageData.limitTime > 0)
            {
                continueGroup.transform.Find("HelpRestartButton/ContinueGrid/ResetTimeLabel").GetComponent<UILabel>().text = "+" + Common.stageContinueAddTime.ToString();
                continueGroup.transform.Find("ViewADHelpRestartButton/ContinueGrid/ResetTimeLabel").GetComponent<UILabel>().text = "+" + Common.ad_stageContinueAddTime.ToString();
            }

            continueGroup.transform.Find("HelpRestartButton/ContinueGrid/ResetTimeLabel").gameObject.SetActive(Common.currentStageData.limitTime > 0);
            continueGroup.transform.Find("ViewADHelpRestartButton/ContinueGrid/ResetTimeLabel").gameObject.SetActive(Common.currentStageData.limitTime > 0);

            // Forces each grid to re-lay out its children after the time label was shown or
            // hidden.
            continueGroup.transform.Find("HelpRestartButton/ContinueGrid").GetComponent<UIGrid>().repositionNow = true;
            continueGroup.transform.Find("ViewADHelpRestartButton/ContinueGrid").GetComponent<UIGrid>().repositionNow = true;
        }
        else
        {
            continueGroup.SetActive(false);

            continueGroup.name = "HelpRestartInfo_Dis";
            Vector3 rewardGroupPos = rewardGroup.transform.localPosition;
            rewardGroupPos.y = -772f;
            rewardGroup.transform.localPosition = rewardGroupPos;

            Vector3 exitButtonGroupPos = exitButtonGroup.transform.localPosition;
            exitButtonGroupPos.y = -940f;
            exitButtonGroup.transform.localPosition = exitButtonGroupPos;
        }

        CytarenSdk.Instance.ShowInterstitial();
        winResultObject.SetActive(true);
        loseResultObject.SetActive(false);

        SoundManager.Instance.PlaySFX("Result_Win");

        // Tiers are score2 for three stars, score1 for two, otherwise one. Gold covers only tiers
        // not earned before. Example: a stage that had 1 star and now reaches score2 pays
        // rewardGold2 plus rewardGold1. A stage already at 3 stars pays nothing here.
        if (Common.currentStageData.score2 <= playerController.currentScore)
        {
            if (Common.mainUserInfo.stageStars[Common.currentStageData.index] < 3)
            {
                finalRewardGold = Common.currentStageData.rewardGold2;
                if (Common.mainUserInfo.stageStars[Common.currentStageData.index] < 2)
                {
                    finalRewardGold += Common.currentStageData.rewardGold1;
                }
                if (Common.mainUserInfo.stageStars[Common.currentStageData.index] < 1)
                {
                    finalRewardGold += Common.currentStageData.rewardGold0;
                }
            }
            // The star count is written only after the old count has been read above. Reversing
            // that order would make every new tier look already earned.
            Common.mainUserInfo.SetUserStar(Common.currentStageData.index, 3);
            ResetStars(3);
        }
        else if (Common.currentStageData.score1 <= playerController.currentScore)
        {
            if (Common.mainUserInfo.stageStars[Common.currentStageData.index] < 2)
            {
                finalRewardGold = Common.currentStageData.rewardGold1;
                if (Common.mainUserInfo.stageStars[Common.currentStageData.index] < 1)
                {
                    finalRewardGold += Common.currentStageData.rewardGold0;
                }
            }
            Common.mainUserInfo.SetUserStar(Common.currentStageData.index, 2);
            ResetStars(2);
        }
        else
        {
            if (Common.mainUserInfo.stageStars[Common.currentStageData.index] < 1)
            {
                finalRewardGold = Common.currentStageData.rewardGold0;
            }
            Common.mainUserInfo.SetUserStar(Common.currentStageData.index, 1);
            ResetStars(1);
        }

        // A replay that earns no new tier falls back to rewardGold0. If rewardGold0 is also 0, the
        // reward stays 0.
        if (finalRewardGold <= 0)
        {
            finalRewardGold += Common.currentStageData.rewardGold0;
        }

        // Applies the same powerAbility percent bonus as the minigame path.
        finalRewardGold += (int)(finalRewardGold * (Common.mainUserInfo.powerAbility / 100f));
        Common.mainUserInfo.SetUserGold(finalRewardGold, "StageReward");

        // A zero reward is shown as a dash; positive amounts get thousands separators.
        rewardCoinLabel.text = finalRewardGold.ToString((finalRewardGold > 0) ? "#,###" : "-");
        for (int i = 0; i < rewardViewADs.Length; i++)
        {
            rewardViewADs[i].SetActive(finalRewardGold > 0);
        }

        // 다음 스테이지 체크
        bool existStageGroupClearCond = false;
        // Index of the last stage in the played stage's group. Example: group 2 with 20 stages per
        // group gives 3 * 20 - 1 = 59.
        int stageGroupLastIndex = (Common.currentStageData.group + 1) * Common.maxStageCountPerGroup - 1;

        // 그룹 클리어 조건 체크
        if (Common.mainUserInfo.stageStars[stageGroupLastIndex] >= 1 && Common.mainUserInfo.currentStageIndex < (GameDataBase.GetInstance().stageDatase.Count - 1) && (Common.mainUserInfo.currentStageIndex / Common.maxStageCountPerGroup) == Common.currentStageData.group) // 해당 그룹의 마지막 스테이지까지 클리어
        {
            // Reached when that last stage has at least one star, the player's progress stage is
            // not the final stage overall, and the progress stage lies in the played group. In
            // that case the plain progress step below is skipped.
            existStageGroupClearCond = true;

            // The group counts as cleared only when its total stars reach the group's
            // clearStarCount.
            if (Common.mainUserInfo.GetGroupStars(Common.currentStageData.group) >= GameDataBase.GetInstance().stageGroupDatase[Common.currentStageData.group].clearStarCount)  // 최소 스타 그룹 수를 충족하였을 경우
            {
                // The group is unlocked only if the progress stage and the played stage share a
                // group and this is not the last group. Otherwise no dialog is shown and the next
                // button is not set.
                if ((Common.mainUserInfo.currentStageIndex / Common.maxStageCountPerGroup) == (Common.currentStageData.index / Common.maxStageCountPerGroup) && Common.currentStageData.group + 1 != GameDataBase.GetInstance().stageGroupDatase.Count) // 최고기록 그룹과 현재 스테이지의 그룹 인덱스가 같으면 그룹 이동
                {
                    string need_text = LocalizationText.GetLocalizeTextByKey(" > Need Star : ");
                    string player_text = LocalizationText.GetLocalizeTextByKey(" > Player Star : ");
                    Debug.Log(GameDataBase.GetInstance().stageGroupDatase[Common.currentStageData.group].groupName + need_text + GameDataBase.GetInstance().stageGroupDatase[Common.currentStageData.group].clearStarCount);
                    Debug.Log(GameDataBase.GetInstance().stageGroupDatase[Common.currentStageData.group].groupName + player_text + Common.mainUserInfo.GetGroupStars(Common.currentStageData.group));
                    string message = string.Format(LocalizationText.GetLocalizeTextByKey("UI_ResertClearStar_Success"), GameDataBase.GetInstance().stageGroupDatase[Common.currentStageData.group + 1].groupName);
                    DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), message, DialogController.DialogType.CONFIRM);
                    // Progress advances only in this unlock branch, after the success dialog is
                    // created.
                    Common.mainUserInfo.ClearStage();
                    nextStageButton.SetActive(true);
                }
            }
            else
            {
                string need_text = LocalizationText.GetLocalizeTextByKey(" > Need Star : ");
                string player_text = LocalizationText.GetLocalizeTextByKey(" > Player Star : ");
                Debug.Log(GameDataBase.GetInstance().stageGroupDatase[Common.currentStageData.group].groupName + need_text + GameDataBase.GetInstance().stageGroupDatase[Common.currentStageData.group].clearStarCount);
                Debug.Log(GameDataBase.GetInstance().stageGroupDatase[Common.currentStageData.group].groupName + player_text + Common.mainUserInfo.GetGroupStars(Common.currentStageData.group));
                // The fail message is given the next group's name, the current group's name and
                // the number of stars still missing.
                string message = string.Format(LocalizationText.GetLocalizeTextByKey("UI_ResertClearStar_Fail"), GameDataBase.GetInstance().stageGroupDatase[Common.currentStageData.group + 1].groupName, GameDataBase.GetInstance().stageGroupDatase[Common.currentStageData.group].groupName, GameDataBase.GetInstance().stageGroupDatase[Common.currentStageData.group].clearStarCount - Common.mainUserInfo.GetGroupStars(Common.currentStageData.group));
                DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), message, DialogController.DialogType.CONFIRM);
                // With too few group stars, the next button shows only when replaying a stage
                // other than the progress stage.
                nextStageButton.SetActive(Common.mainUserInfo.currentStageIndex != Common.currentStageData.index);
            }
        }
        bool lastPlayCkr = false;
        if (!existStageGroupClearCond)
        {
            // Progress advances only when the frontier stage itself is cleared; replays of earlier
            // stages leave it unchanged.
            if (Common.mainUserInfo.currentStageIndex == Common.currentStageData.index)
            {
                Common.mainUserInfo.ClearStage();
                lastPlayCkr = true;
            }

            // On the final stage of the database there is no next stage, so the button is hidden.
            if (Common.currentStageData.index + 1 >= GameDataBase.GetInstance().stageDatase.Count)
            {
                nextStageButton.SetActive(false);
            }
            else
            {
                nextStageButton.SetActive(true);
            }
        }

        // 리뷰 팝업 체크
        bool existTutoCondition = false;
        // Any DialogController present in the scene blocks the review popup, so it does not stack
        // on another dialog.
        DialogController dialog = FindObjectOfType<DialogController>();
        // ReviewPopupShowCount must still be zero or less, and progress must have reached
        // showReviewPopupStageClearIndex.
        if (!existTutoCondition && Prefs.GetInt(PrefsKeys.ReviewPopupShowCount) <= 0 && Common.mainUserInfo.currentStageIndex >= GameDataBase.GetInstance().showReviewPopupStageClearIndex && dialog == null)
        {
            StartCoroutine(OnReviewPopup());
        }

        // Achievements and the leaderboard are updated after stars, gold and progress have been
        // written.
        SocialManager.Instance.UpdateAchievementDatas(SocialAchievementType.Size);
        SocialManager.Instance.UpdateLeaderBoard(GamePlayMode.Single_Stage);
    }

    /// <summary>
    /// Both this method and StartStageClearBonusCoinReward pass DoubleResult as the PlayVideo
    /// callback.
    /// </summary>
    public void OnViewAd()
    {
        CytarenSdk.PlayVideo(DoubleResult);
    }

    public void StartStageClearBonusCoinReward()
    {
        CytarenSdk.PlayVideo(DoubleResult);
    }

    /// <summary>
    /// Hides every watch-ad button once the double reward is requested, so the offer cannot be
    /// taken twice from this panel.
    /// </summary>
    public void DoubleResult()
    {
        InGameManager.Instance.WatchAdForDoubleReward();
        for (int i = 0; i < rewardViewADs.Length; i++)
        {
            rewardViewADs[i].SetActive(false);
        }
    }

    /// <summary>
    /// Fills the same continue offer as the success path, but through fixed label fields instead of
    /// Find lookups.
    /// </summary>
    void OnFailResult()
    {
        continueCostLabel.text = Common.stageContinueCashValue.ToString("#,##0");

        specialContAddBall.text = "+" + Common.stageContinueAddBall.ToString();
        ad_specialContAddBall.text = "+" + Common.ad_stageContinueAddBall.ToString();

        if (Common.currentStageData.limitTime > 0)
        {
            specialContAddTime.text = "+" + Common.stageContinueAddTime.ToString();
            ad_specialContAddTime.text = "+" + Common.ad_stageContinueAddTime.ToString();
        }
        specialContAddTime.gameObject.SetActive(Common.currentStageData.limitTime > 0);
        ad_specialContAddTime.gameObject.SetActive(Common.currentStageData.limitTime > 0);

        specialContGrid.repositionNow = true;
        ad_specialContGrid.repositionNow = true;


        // The win panel is hidden before the interstitial so only the lose panel is left active.
        winResultObject.SetActive(false);
        CytarenSdk.Instance.ShowInterstitial();
        loseResultObject.SetActive(true);

        SoundManager.Instance.PlaySFX("Result_Fail");
    }


    /// <summary>
    /// The show count is raised only after the 1.5 second wait. If the coroutine is stopped first,
    /// the count stays at zero and the popup can come up on a later clear.
    /// </summary>
    IEnumerator OnReviewPopup()
    {
        yield return new WaitForSeconds(1.5f);

        Prefs.SetInt(PrefsKeys.ReviewPopupShowCount, Prefs.GetInt(PrefsKeys.ReviewPopupShowCount) + 1);
        DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_ReviewTitle"), LocalizationText.GetLocalizeTextByKey("UI_ReviewDesc"), DialogController.DialogType.CONFIRM_CANCEL, OnReviewWrite);
    }

    /// <summary>
    /// Confirm callback of the review dialog; opens the market URL from GameDataBase.
    /// </summary>
    public void OnReviewWrite()
    {
        Application.OpenURL(GameDataBase.GetInstance().marketUrl);
    }


    /// <summary>
    /// The lobby menu to jump to is set before exiting, and the loading overlay is turned on first.
    /// GoNewStoreMenu does the same with SHOP.
    /// </summary>
    public void GoNewMultiMenu()
    {
        GameManager.Instance.jumpSelectedLobbyMenuType = MainMenu.MULTI;
        InGameManager.Instance.loadingUI.SetActive(true);
        InGameManager.Instance.OnExitGame();
    }

    public void GoNewStoreMenu()
    {
        GameManager.Instance.jumpSelectedLobbyMenuType = MainMenu.SHOP;
        InGameManager.Instance.loadingUI.SetActive(true);
        InGameManager.Instance.OnExitGame();
    }
}

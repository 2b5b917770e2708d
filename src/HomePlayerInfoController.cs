/*
 * Fills the lobby's player card from Common.mainUserInfo each time it is enabled, and its play
 * button starts the player's current stage in the InGame scene.
 */
using UnityEngine;
using System.Collections;

public class HomePlayerInfoController : MonoBehaviour
{
    public PlayerPartsController playerPartController;

    public UILabel nameLabel;
    public UILabel winLabel;
    public UILabel loseLabel;
    public UILabel currentStageLabel;

    public UITexture flagTexture;

    private int currentStageIndex;

    void OnEnable()
    {
        nameLabel.text = Common.mainUserInfo.userUUID;
        winLabel.text = Common.mainUserInfo.winCount.ToString("#,##0");
        loseLabel.text = Common.mainUserInfo.loseCount.ToString("#,##0");

        // A stage index equal to the stage count means every stage is cleared, so the last one is
        // shown and played: with 20 stages, index 20 shows STAGE 20 and plays index 19.
        if (Common.mainUserInfo.currentStageIndex == GameDataBase.GetInstance().stageDatase.Count)
        {
            currentStageIndex = Common.mainUserInfo.currentStageIndex - 1;
        }
        else
        {
            currentStageIndex = Common.mainUserInfo.currentStageIndex;
        }
        currentStageLabel.text = ("STAGE " + (currentStageIndex + 1));

        flagTexture.mainTexture = Common.ResourceLoad("Graphics/Texture/WorldFlags/" + CountryCodeDatabase.GetNationalFlagName(Common.mainUserInfo.countryCode)) as Texture;

        playerPartController.AllResetPlayerParts(Common.mainUserInfo.equipItemIndexs);
    }

    public void OnPlayButton()
    {
        Common.currentStageData = GameDataBase.GetInstance().stageDatase[currentStageIndex];
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        Common.gamePlayMode = GamePlayMode.Single_Stage;

        // Needs a scene object named exactly MainLobbyManager.
        GameObject.Find("MainLobbyManager").GetComponent<MainLobbyManager>().loadingUI.SetActive(true);
        AsyncOperation async = Application.LoadLevelAsync("InGame");
        async.allowSceneActivation = false;

        // With allowSceneActivation false Unity holds progress at 0.9 until loading finishes, so
        // the loop waits for that and then lets the scene switch.
        while (async.progress < 0.9f)
        {
            yield return null;
        }
        async.allowSceneActivation = true;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void ResetPlayer()
    {
        playerPartController.AllResetPlayerParts(Common.mainUserInfo.equipItemIndexs);
    }
}

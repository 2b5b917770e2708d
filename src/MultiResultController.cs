/*
 * Fills the end-of-match panel with the winner's name, flag and coin amount, or a draw title and
 * refund. It then records the result for the local player, and a win also raises the counter for
 * the current difficulty and updates achievements and the leaderboard. Gold is added whenever the
 * given winner is the main player.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Util;
using UnityEngine;

public class MultiResultController : MonoBehaviour
{
    public UILabel winnerLabel;
    public UILabel coinLabel;
    public UITexture winnerFlagTexture;

    void Awake()
    {
    }

    public void OpenResult(PlayerController winnerPlayerCont, bool isDraw)
    {
        winnerLabel.text = winnerPlayerCont.userInfo.userUUID;

        // The mode's offset from Multi_0 indexes the prize tables: a prize of 1000 at rate 0.1
        // gives a fee of 100 and a reward of 900.
        int idx = (int)Common.gamePlayMode - (int)GamePlayMode.Multi_0;
        int rentalFee = (int)Mathf.Round(Common.multiPrize[idx] * Common.multiPrizeRentalFee[idx]);
        int coin = Common.multiPrize[idx] - rentalFee;

        gameObject.transform.Find("TitleLabel").GetComponent<UILabel>().text = "WINNER";
        if (isDraw == true)
        {
            // On a draw the payout is the betting price instead of the prize after fees.
            coin = NetworkManager.Instance.bettingPrice;
            gameObject.transform.Find("TitleLabel").GetComponent<UILabel>().text = "DRAW";
        }

        coinLabel.text = coin.ToString("#,##0");

        winnerFlagTexture.mainTexture = Common.ResourceLoad("Graphics/Texture/WorldFlags/" + CountryCodeDatabase.GetNationalFlagName(winnerPlayerCont.userInfo.countryCode), FileType.prefab, true) as Texture;

        gameObject.SetActive(true);

        // The result is counted for every match, a draw as no win. Win counters below apply only
        // when the main player won.
        Common.mainUserInfo.MultiPlayResultCount(winnerPlayerCont.isMainPlayer && !isDraw);

        // One of five win counters is raised, picked by the current mode, Multi_0 to Multi_4.
        if (winnerPlayerCont.isMainPlayer == true && !isDraw)
        {
            if (Common.gamePlayMode == GamePlayMode.Multi_0)
            {
                Common.mainUserInfo.multiEasyWinCount++;
            }
            else if (Common.gamePlayMode == GamePlayMode.Multi_1)
            {
                Common.mainUserInfo.multiNormalWinCount++;
            }
            else if (Common.gamePlayMode == GamePlayMode.Multi_2)
            {
                Common.mainUserInfo.multiHardWinCount++;
            }
            else if (Common.gamePlayMode == GamePlayMode.Multi_3)
            {
                Common.mainUserInfo.multiCrazyWinCount++;
            }
            else if (Common.gamePlayMode == GamePlayMode.Multi_4)
            {
                Common.mainUserInfo.multiHellWinCount++;
            }

            SocialManager.Instance.UpdateAchievementDatas(SocialAchievementType.Size);
            SocialManager.Instance.UpdateLeaderBoard(GamePlayMode.Multi_0);
        }

        // Gold is added whenever winnerPlayerCont is the main player, a draw included.
        if (winnerPlayerCont.isMainPlayer)
        {
            Common.mainUserInfo.SetUserGold(coin, GamePlayMode.Multi_0 + "_RewardCoin");
        }

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

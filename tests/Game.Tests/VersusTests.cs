/*
 * Plays versus matches against the computer rival from the MULTI menu to the result, through
 * Player clicks and swipes. Gold is checked against a new user's 3000 at each step: the tier 0
 * stake of 500 leaves when the match loads, and a win, draw or forfeit then settles it. ToMulti
 * and StartMatch set up a match, and PlayToTheEnd aims every ready ball until the clock ends.
 * Other cases cover locked tiers, sign-in, cancelling and network loss.
 */
using UnityEngine;
using Xunit;

// A versus match against the computer rival, from the MULTI menu to the result, and the rules it rests on.
public class VersusTests
{
    static InGameManager M => InGameManager.Instance;
    static UserInfo User => Common.mainUserInfo;
    static string Text(string path) => Player.Find(path).GetComponent<UILabel>().text;

    /// <summary>A user who has reached the given stage, on the MULTI menu.</summary>
    static void ToMulti(int stageIndex)
    {
        TestHost.ToLobby();
        User.currentStageIndex = stageIndex;
        User.SaveData();
        Player.Click("Menu/MULTI");
    }

    /// <summary>Nobody is found, so after the wait a computer rival is made and the match loads.</summary>
    static void StartMatch(int tier)
    {
        // The wait is the AI waiting time plus 4 s, long enough for the rival to be created and
        // the match to load.
        Player.Click("Tiers/" + tier);
        Player.Wait(Common.multiAIWaitingTime + 4f);
    }

    /// <summary>Until the clock ends: each ready ball goes at the live target farthest from the rival's aim.</summary>
    static void PlayToTheEnd()
    {
        // Waits in 0.1 s steps while the kick controller is disabled, and otherwise makes one
        // swipe per ready ball.
        while (!M.isEndGame)
        {
            if (!M.playerController.kickController.isEnableController)
            {
                Player.Wait(0.1f);
                continue;
            }
            Vector3 rivalAim = M.rivalPlayerController.kickController.ballEndPosition, spot = Vector3.zero;
            // far starts at -1 so the first live target is always taken; with no live target, spot
            // stays at the origin.
            float far = -1f;
            foreach (GameObject target in StageController._instance.targetObjects)
            {
                Vector3 center = target.GetComponent<TargetController>().targetCenter.transform.position;
                if (target.GetComponent<TargetController>().IsEnableTarget() && Vector3.Distance(center, rivalAim) > far)
                {
                    far = Vector3.Distance(center, rivalAim);
                    spot = center;
                }
            }
            // Both ends are screen points from the main camera; the swipe starts 5 pixels above
            // the ball.
            Vector3 from = M.mainCamera.WorldToScreenPoint(M.playerController.playerBall.transform.position), to = M.mainCamera.WorldToScreenPoint(spot);
            Player.Swipe(new Vector2(from.x, from.y + 5), new Vector2(to.x, to.y));
        }
    }

    [Fact]
    public void AVersusMatchFromTheMultiMenuToThePaidResult()
    {
        // Stage index 3 opens tier 0; its 500 stake is taken once the match loads (3000 to 2500).
        ToMulti(3);
        Player.Click("Tiers/0");
        Assert.Equal("Player", Text("MatchWaitPanel/P1/Name"));
        Player.Wait(Common.multiAIWaitingTime + 1f);
        string rival = Common.rivalUserInfo.userUUID;
        Assert.Equal(rival, Text("MatchWaitPanel/P2/Name"));
        // Once the rival exists, the Cancel button is gone.
        Assert.Null(Player.Find("MatchWaitPanel/Cancel"));
        Player.Wait(3f);

        Assert.NotNull(Player.Find("Multi_0(Clone)"));
        Assert.Equal(2500, User.gold);
        Assert.Equal(rival, Text("TopInfo/Multi/P2/Name"));
        PlayToTheEnd();
        int mine = M.playerController.currentScore, theirs = M.rivalPlayerController.currentScore;
        // Aiming away from the rival's target lets the player outscore a rival that still scores.
        Assert.True(theirs > 0 && mine > theirs);
        Assert.Equal(theirs.ToString("#,##0"), Text("MultiPreScore/P2_ScoreLabel"));
        Assert.Equal(rival, Text("MultiPreScore/RightAnchor/P2_Name"));

        Player.Wait(3f);
        Assert.Null(Player.Find("MultiPreScore"));
        Assert.Equal("WINNER", Text("MultiResult/TitleLabel"));
        Assert.Equal("Player", Text("MultiResult/WinnerLabel"));
        // A win pays 900 (2500 to 3400) and adds one win, one easy-tier win, the easy-win
        // achievement and the leaderboard score.
        Assert.Equal("900", Text("MultiResult/CoinLabel"));
        Assert.Equal(3400, User.gold);
        Assert.Equal(1, User.winCount);
        Assert.Equal(1, User.multiEasyWinCount);
        Assert.Contains("ach_easy_win", UM_GameServiceManager.Instance.unlockedAchievements);
        Assert.Equal(1, UM_GameServiceManager.Instance.scores["lb_versus_wins"]);

        Player.Click("InfoGroup/GoToLobbyButton");
        Player.Wait(1f);
        Assert.NotNull(Player.Find("Multi/Tiers/0"));
        Assert.Equal("3,400", Text("TopLeftAnchor/Gold"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ALockedTierDoesNothingAndTooLittleGoldLeadsToTheChargeShop()
    {
        // At stage 5 tier 2 is locked and clicking it opens nothing; at stage 7 it asks for 5,000
        // gold, more than the 3000 held, and no bet is placed.
        ToMulti(5);
        Player.Click("Tiers/2");
        Assert.Null(Player.Find("MatchWaitPanel"));
        Assert.Null(Player.Find("Dialog(Clone)"));

        User.currentStageIndex = 7;
        Player.Click("Tiers/2");
        Assert.Equal("You need 5,000 gold to play. Get more?", Text("Dialog(Clone)/ContextLabel"));
        Player.Click("Dialog(Clone)/ConfirmButton");
        Assert.NotNull(Player.Find("ChargeShopPopup"));
        Assert.Null(Player.Find("MatchWaitPanel"));
        Assert.Equal(0, NetworkManager.Instance.bettingPrice);
        Assert.Equal(3000, User.gold);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SignInComesFirstAndTheSearchEndsOnCancelOrALostNetwork()
    {
        ToMulti(3);
        // While disconnected, the first click only signs in; the second starts auto-matching, and
        // Cancel leaves the room with no participants.
        UM_GameServiceManager.Instance.Disconnect();
        Player.Click("Tiers/0");
        Assert.Null(Player.Find("MatchWaitPanel"));
        Assert.Equal(UM_ConnectionState.CONNECTED, UM_GameServiceManager.Instance.ConnectionSate);

        Player.Click("Tiers/0");
        Assert.Equal(GP_RTM_RoomStatus.ROOM_STATUS_AUTO_MATCHING, GooglePlayRTM.Instance.currentRoom.status);
        Player.Click("MatchWaitPanel/Cancel");
        Assert.Null(Player.Find("MatchWaitPanel"));
        Assert.Empty(GooglePlayRTM.Instance.currentRoom.participants);

        Player.Click("Tiers/0");
        // Losing the network during the search ends it with the left-the-match dialog, and no gold
        // is taken.
        EngineHost.Reachability = NetworkReachability.NotReachable;
        Player.Wait(Common.multiAIWaitingTime + 4f);
        Assert.Equal("You left the match.", Text("Dialog(Clone)/ContextLabel"));
        Assert.Null(Player.Find("MatchWaitPanel"));
        Assert.NotNull(Player.Find("Menu/MULTI"));
        Assert.Equal(3000, User.gold);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ADrawPaysBackTheStake()
    {
        ToMulti(3);
        StartMatch(0);
        while (!M.isEndGame)
            Player.Wait(1f);
        // Setting equal scores after the clock ends gives a draw, which pays the 500 stake back:
        // gold returns to 3000 and no win is counted.
        M.rivalPlayerController.currentScore = M.playerController.currentScore;
        Player.Wait(3f);
        Assert.Equal("DRAW", Text("MultiResult/TitleLabel"));
        Assert.Equal("500", Text("MultiResult/CoinLabel"));
        Assert.Equal(3000, User.gold);
        Assert.Equal(0, User.winCount);
        Assert.Equal(0, User.multiEasyWinCount);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LosingTheNetworkOrLeavingMidMatchForfeits()
    {
        ToMulti(3);
        StartMatch(0);
        Player.Wait(10f);
        // Going offline 10 s into a match forfeits: the player has no score, the rival wins, the
        // stake is lost and loseCount becomes 1.
        EngineHost.Reachability = NetworkReachability.NotReachable;
        Player.Wait(4f);
        Assert.Equal("You left the match.", Text("Dialog(Clone)/ContextLabel"));
        Assert.Equal(0, M.playerController.currentScore);
        Assert.Equal(Common.rivalUserInfo.userUUID, Text("MultiResult/WinnerLabel"));
        Assert.Equal(2500, User.gold);
        Assert.Equal(1, User.loseCount);

        EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Player.Click("Dialog(Clone)/ConfirmButton");
        Player.Click("InfoGroup/GoToLobbyButton");
        Player.Wait(1f);
        StartMatch(0);
        Player.Wait(10f);
        // Pausing the app mid-match forfeits the same way and loses another 500 (2500 to 2000).
        EngineHost.Pause(true);
        Player.Wait(4f);
        Assert.Equal(Common.rivalUserInfo.userUUID, Text("MultiResult/WinnerLabel"));
        Assert.Equal(2000, User.gold);
        Assert.Equal(2, User.loseCount);
        Assert.Empty(EngineHost.Errors);
    }
}

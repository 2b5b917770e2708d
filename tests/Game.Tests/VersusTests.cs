using UnityEngine;
using Xunit;

// J7: a versus match against the computer rival, from the MULTI menu to the result, and the rules it rests on.
public class VersusTests
{
    static string Text(string path) => Player.Find(path).GetComponent<UILabel>().text;

    /// <summary>A user who has reached the given stage, on the MULTI menu.</summary>
    static void ToMulti(int stageIndex)
    {
        TestHost.ToLobby();
        Common.mainUserInfo.currentStageIndex = stageIndex;
        Common.mainUserInfo.SaveData();
        Player.Click("Menu/MULTI");
    }

    [Fact]
    public void ALockedTierDoesNothingAndTooLittleGoldLeadsToTheChargeShop()
    {
        ToMulti(5);
        Player.Click("Tiers/2");
        Assert.Null(Player.Find("MatchWaitPanel"));
        Assert.Null(Player.Find("Dialog(Clone)"));

        Common.mainUserInfo.currentStageIndex = 7;
        Player.Click("Tiers/2");
        Assert.Equal("You need 5,000 gold to play. Get more?", Text("Dialog(Clone)/ContextLabel"));
        Player.Click("Dialog(Clone)/ConfirmButton");
        Assert.NotNull(Player.Find("ChargeShopPopup"));
        Assert.Null(Player.Find("MatchWaitPanel"));
        Assert.Equal(0, NetworkManager.Instance.bettingPrice);
        Assert.Equal(3000, Common.mainUserInfo.gold);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SignInComesFirstAndTheSearchEndsOnCancelOrALostNetwork()
    {
        ToMulti(3);
        UM_GameServiceManager.Instance.Disconnect();
        Player.Click("Tiers/0");
        Assert.Null(Player.Find("MatchWaitPanel"));
        Assert.Equal(UM_ConnectionState.CONNECTED, UM_GameServiceManager.Instance.ConnectionSate);

        Player.Click("Tiers/0");
        Assert.Equal("Player", Text("MatchWaitPanel/P1/Name"));
        Assert.Equal(GP_RTM_RoomStatus.ROOM_STATUS_AUTO_MATCHING, GooglePlayRTM.Instance.currentRoom.status);
        Player.Click("MatchWaitPanel/Cancel");
        Assert.Null(Player.Find("MatchWaitPanel"));
        Assert.Empty(GooglePlayRTM.Instance.currentRoom.participants);

        Player.Click("Tiers/0");
        EngineHost.Reachability = NetworkReachability.NotReachable;
        Player.Wait(Common.multiAIWaitingTime + 4f);
        Assert.Equal("You left the match.", Text("Dialog(Clone)/ContextLabel"));
        Assert.Null(Player.Find("MatchWaitPanel"));
        Assert.NotNull(Player.Find("Menu/MULTI"));
        Assert.Equal(3000, Common.mainUserInfo.gold);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void Probe()
    {
        ToMulti(7);
        Common.mainUserInfo.gold = 100000;
        Player.Click("Tiers/" + System.Environment.GetEnvironmentVariable("TIER"));
        Player.Wait(Common.multiAIWaitingTime + 4f);
        var M = InGameManager.Instance;
        var ball = M.rivalPlayerController.playerBall;
        bool flying = false; Vector3 prev = ball.transform.position;
        for (int f = 0; f < 30 * 40; f++)
        {
            Player.Wait(1f / 30);
            Vector3 p = ball.transform.position;
            if (!ball.ballRigidbody.isKinematic && !flying) { flying = true; System.Console.WriteLine("kick power " + M.rivalPlayerController.kickController.shotPower + " spin " + M.rivalPlayerController.kickController.spinPower + " end " + M.rivalPlayerController.kickController.ballEndPosition + " from " + p + " v " + ball.ballRigidbody.velocity); }
            if (flying && prev.z < 43.6f && p.z >= 43.6f) System.Console.WriteLine("  crosses target plane at " + p);
            if (ball.ballRigidbody.isKinematic && flying) { flying = false; System.Console.WriteLine("  reset; last " + prev + " rivalscore " + M.rivalPlayerController.currentScore + " me " + M.playerController.currentScore); }
            prev = p;
        }
    }
}

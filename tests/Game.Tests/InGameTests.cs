/*
 * Each test plays the InGame scene through Player and EngineHost: StartStage jumps straight to a
 * stage with a new user, KickAt swipes the ball toward a world point, and EndWith forces the last
 * ball to end on a chosen score. The tests share static state such as Common and
 * InGameManager.Instance, so each starts with TestHost.Fresh or TestHost.ToLobby and ends by
 * checking that EngineHost logged no errors.
 */
using UnityEngine;
using Xunit;

// A career stage played with swipes, its result and the mini game; then the rules they rest on.
public class InGameTests
{
    static InGameManager M => InGameManager.Instance;
    static UserInfo User => Common.mainUserInfo;
    /// <summary>
    /// Text throws when nothing is found at the path, while Shown reads a null from Player.Find as
    /// absent.
    /// </summary>
    static string Text(string path) => Player.Find(path).GetComponent<UILabel>().text;
    static bool Shown(string path) => Player.Find(path) != null;

    /// <summary>A new user on the given stage, set up as the lobby's Play leaves it; the tutorial skipped.</summary>
    static void StartStage(int index)
    {
        TestHost.Fresh();
        Player.Setup();
        Prefs.Initialize();
        GameDataBase.GetInstance().Initialize();
        GameDataBase.GetInstance().LoadData();
        Common.mainUserInfo = new UserInfo();
        User.LoadData();
        // The user and stage are set by hand, as the lobby would have set them before loading the
        // scene.
        Common.currentStageData = GameDataBase.GetInstance().stageDatase[index];
        EngineHost.LoadScene("InGame");
        Player.Wait(0.5f);
        Player.Click("SkipButton");
        Player.Wait(0.5f);
    }

    /// <summary>
    /// Ring 2, the default, scores 30 when hit.
    /// </summary>
    static Vector3 Ring(int target, int ring = 2) => StageController._instance.targetObjects[target].transform.Find("Resource/" + ring).position;

    /// <summary>Swipes from the ball to where the spot shows on the screen and waits until the next ball is ready.</summary>
    static void KickAt(Vector3 spot)
    {
        Camera cam = M.mainCamera;
        Vector3 from = cam.WorldToScreenPoint(M.playerController.playerBall.transform.position), to = cam.WorldToScreenPoint(spot);
        // The swipe starts 5 pixels above the ball's screen point, and the 4-second wait covers
        // the flight and the next ball.
        Player.Swipe(new Vector2(from.x, from.y + 5), new Vector2(to.x, to.y));
        Player.Wait(4f);
    }

    /// <summary>
    /// Used as a miss: kicks aimed here are expected to add no score.
    /// </summary>
    static readonly Vector3 Wide = new Vector3(9, 1, 43.9f);

    /// <summary>The last ball ends with this score.</summary>
    static void EndWith(int score)
    {
        M.playerController.currentScore = score;
        // With one ball left, the miss ends the stage on exactly the score set here.
        M.playerController.remainBall = 1;
        KickAt(Wide);
    }

    [Fact]
    public void ASwipeAtATargetScoresAndTheStageEndsWhenTheBallsRunOut()
    {
        TestHost.ToLobby();
        Player.Click("Stage1");
        Player.Click("SelectedStage/Play");
        Player.Wait(3f);
        Assert.True(Shown("Tutorial_BasicKick"));
        // The tutorial is up 3 seconds after Play and gone 11 seconds later.
        Player.Wait(11f);
        Assert.False(Shown("Tutorial_BasicKick"));
        int gold = User.gold;

        KickAt(Ring(0));
        // One hit on ring 2 scores 30, uses one of five balls and removes that target.
        Assert.Equal(30, M.playerController.currentScore);
        Assert.Equal("4", Text("Stage/BallLabel"));
        Assert.False(StageController._instance.targetObjects[0].activeSelf);
        for (int i = 0; i < 4; i++)
            KickAt(Wide);

        Assert.Equal("0", Text("Stage/BallLabel"));
        // After four misses, 30 clears stage 1 with one star, pays 100 gold and moves progress
        // from index 0 to 1.
        Assert.True(Shown("SingleResult/WinResult"));
        Assert.True(Shown("WinResult/Stars/Star0") && !Shown("WinResult/Stars/Star1"));
        Assert.Equal("100", Text("RewardGroup/RewardCoinLabel"));
        Assert.Equal(gold + 100, User.gold);
        Assert.Equal(1, User.stageStars[0]);
        Assert.Equal(1, User.currentStageIndex);
        Assert.Empty(EngineHost.Errors);

        // Stage 6: the run-up gauge belongs to its moving target and goes with it.
        StartStage(5);
        Assert.True(Shown("BottomLeftAnchor/MoveLimit"));
        KickAt(Ring(0) + new Vector3(-3, 0, 0)); // where the moving target is when the ball arrives
        Assert.False(StageController._instance.targetObjects[0].activeSelf);
        // The run-up gauge goes with its target, and a later miss does not bring it back.
        Assert.False(Shown("BottomLeftAnchor/MoveLimit"));
        KickAt(Wide);
        Assert.False(Shown("BottomLeftAnchor/MoveLimit"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheResultPaysOnlyTheNewStarTiersAndAFailPaysNothing()
    {
        StartStage(0);
        User.stageStars[0] = 1;
        int gold = User.gold;
        // Holding one star, 45 earns the second and pays only that tier's 200 gold.
        EndWith(45);
        Assert.True(Shown("WinResult/Stars/Star1") && !Shown("WinResult/Stars/Star2"));
        Assert.Equal(2, User.stageStars[0]);
        Assert.Equal(gold + 200, User.gold);

        StartStage(1);
        gold = User.gold;
        // A score of 29 fails stage 2: three more balls are offered and no gold is paid.
        EndWith(29);
        Assert.True(Shown("SingleResult/LoseResult"));
        Assert.Equal("+3", Text("LoseResult/ContinueButton/Grid/AddBall"));
        Assert.Equal(gold, User.gold);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheGroupsLastStageOpensTheNextGroupOnlyWithEnoughStars()
    {
        StartStage(4);
        User.currentStageIndex = 4;
        // Stage index 4 ends Rookie Cup. One star on each earlier stage leaves a shortfall of
        // four, so progress stays at 4.
        User.stageStars[0] = User.stageStars[1] = User.stageStars[2] = User.stageStars[3] = 1;
        EndWith(60);
        Assert.Equal("To open Pro Cup you need 4 more stars in Rookie Cup.", Text("Dialog(Clone)/ContextLabel"));
        Assert.False(Shown("ButtonGrid/NextStageButton"));
        Assert.Equal(4, User.currentStageIndex);

        StartStage(4);
        User.currentStageIndex = 4;
        // Two stars on each earlier stage adds exactly those four, so Pro Cup opens and progress
        // moves to 5.
        User.stageStars[0] = User.stageStars[1] = User.stageStars[2] = User.stageStars[3] = 2;
        EndWith(60);
        Assert.Equal("Pro Cup is open!", Text("Dialog(Clone)/ContextLabel"));
        Assert.True(Shown("ButtonGrid/NextStageButton"));
        Assert.Equal(5, User.currentStageIndex);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AContinueCostsCashAndGivesBallsOrOpensTheChargePopupWhenShort()
    {
        StartStage(0);
        EndWith(0);
        int cash = User.GetUserCash();
        // A paid continue restores three balls, and the 30 from ring 1 shows that play goes on.
        Player.Click("LoseResult/ContinueButton");
        Assert.Equal("Continue with 3 more balls?", Text("Dialog(Clone)/ContextLabel"));
        Player.Click("Dialog(Clone)/ConfirmButton");
        Assert.Equal(cash - Common.stageContinueCashValue, User.GetUserCash());
        Assert.Equal("3", Text("Stage/BallLabel"));
        Assert.False(Shown("SingleResult/LoseResult"));
        KickAt(Ring(1));
        Assert.Equal(30, M.playerController.currentScore);

        StartStage(0);
        // Empties the cash so the continue cannot be paid; confirming then opens the charge popup
        // and gives no balls.
        User.SetUserCash(-User.GetUserCash(), "Test");
        EndWith(0);
        Player.Click("LoseResult/ContinueButton");
        Assert.Equal("Not enough. Go to the shop?", Text("Dialog(Clone)/ContextLabel"));
        Player.Click("Dialog(Clone)/ConfirmButton");
        Assert.True(Shown("UI Root (3D)/ChargePopup"));
        Assert.Equal(0, M.playerController.remainBall);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheDoubleRewardPaysTheComputedBonusOnce()
    {
        StartStage(0);
        // A score of 20 pays 100 gold. The video pays that 100 once more and the label doubles to
        // 200, while a second click finds nothing to press.
        EndWith(20);
        int gold = User.gold;
        Player.Click("RewardGroup/ViewAD");
        Assert.False(Player.Click("RewardGroup/ViewAD"));
        Assert.Equal(gold + 100, User.gold);
        Assert.Equal("200", Text("RewardGroup/RewardCoinLabel"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheStageEndsOnTimeOutAndWhenNoTargetIsLeft()
    {
        StartStage(4);
        // Stage index 4 is timed: it is still running after 55 seconds and lost, with the timer at
        // 0, after 61.
        Player.Wait(55f);
        Assert.False(M.isEndGame);
        Player.Wait(6f);
        Assert.True(Shown("SingleResult/LoseResult"));
        Assert.Equal("0", Text("Timer/TimeLabel"));

        StartStage(0);
        // Kicks 0.75 units beside ring 0 of each target. The two hits score 20 and win with three
        // balls unused, since no target is left.
        KickAt(Ring(0, 0) + new Vector3(-0.75f, 0, 0));
        KickAt(Ring(1, 0) + new Vector3(0.75f, 0, 0));
        Assert.Equal(20, M.playerController.currentScore);
        Assert.Equal(3, M.playerController.remainBall);
        Assert.True(Shown("SingleResult/WinResult"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheMiniGamePaysScoreTimesItsGoldValuePlusThePowerBonus()
    {
        TestHost.ToLobby();
        User.equipItemIndexs[(int)PlayerPartsType.Glasses] = 10;
        Player.Click("LeftAnchor/FreeGold");
        Player.Wait(0.1f);
        // Watching the free-gold video starts a countdown shown as 04:ss or 05:ss, and the
        // mini-game button is offered meanwhile.
        Assert.Matches(@"^0[45]:\d\d$", Text("LeftAnchor/RewardVideoTime"));
        Assert.True(Player.Click("LeftAnchor/MiniGame"));
        Player.Wait(3f);
        int gold = User.gold;
        KickAt(StageController._instance.targetObjects[1].transform.position);

        Assert.Equal(30, M.playerController.currentScore);
        Assert.True(Shown("SingleResult/MiniResult"));
        int reward = 30 * Common.minigameAddGoldValue;
        // A whole percentage is added to the base: with a base of 300 and powerAbility 15, 300 *
        // 15 / 100 = 45, so 345 is paid.
        reward += reward * User.powerAbility / 100;
        Assert.Equal(gold + reward, User.gold);
        Assert.Equal(reward.ToString(), Text("MiniResult/RewardCoinLabel"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheReviewPromptShowsOnceFromItsStageAndConfirmOpensTheStore()
    {
        StartStage(2);
        User.currentStageIndex = 2;
        EndWith(40);
        Player.Wait(2f);
        Assert.Equal("Enjoying the game? Please rate it.", Text("Dialog(Clone)/ContextLabel"));
        Player.Click("Dialog(Clone)/ConfirmButton");
        Assert.Contains(GameDataBase.GetInstance().marketUrl, EngineHost.OpenedUrls);
        Player.Click("WinResult/ButtonGrid/NextStageButton");
        Player.Wait(3f);
        // The next result, with progress now at 4, raises no second prompt, and the shown count
        // stays at 1.
        EndWith(50);
        Player.Wait(2f);
        Assert.Equal(4, User.currentStageIndex);
        Assert.False(Shown("Dialog(Clone)"));
        Assert.Equal(1, Prefs.GetInt(PrefsKeys.ReviewPopupShowCount));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AMovingTargetTurnsBackAtItsEndMarkerUnderAnotherParent()
    {
        TestHost.Fresh();
        var target = new GameObject("Target");
        // Kept inactive until its fields are set, so the mover's start-up code sees them once the
        // object is activated.
        target.SetActive(false);
        target.transform.position = new Vector3(0, 0, 40);
        var resource = new GameObject("Resource");
        resource.transform.SetParent(target.transform, false);
        var path = new GameObject("Path");
        var start = new GameObject("Start");
        start.transform.SetParent(path.transform, false);
        var end = new GameObject("End");
        end.transform.SetParent(path.transform, false);
        end.transform.localPosition = new Vector3(2, 0, 0);
        var mover = target.AddComponent<MoveTargetController>();
        mover.targetResourceObject = resource;
        mover.startPos = start.transform;
        mover.endPos = end.transform;
        mover.moveTime = 1f;
        target.SetActive(true);
        EngineHost.Run(1.5f);
        // The target is at x 0, so local x equals world x. With moveTime 1 and End at x 2, a value
        // between 0.5 and 1.5 at 1.5 s means the resource has turned back.
        Assert.InRange(resource.transform.localPosition.x, 0.5f, 1.5f);
        Assert.Empty(EngineHost.Errors);
    }
}

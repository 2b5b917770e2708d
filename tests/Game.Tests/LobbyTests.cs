/*
 * Each test enters the lobby through TestHost.ToLobby, clicks through it by object path and reads
 * labels back, checking the gold, cash, stars and progress in Common.mainUserInfo and that
 * EngineHost logged no errors. Some steps edit the profile directly and reload the MainLobby level
 * so the lobby rebuilds from it. The support-reward test answers the game's HTTP request from a
 * local HttpListener, and WaitFor lets real time pass for it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The lobby as a player runs it, and the rules it rests on.
public class LobbyTests
{
    /// <summary>
    /// Shared with IntroLobbyTests; throws when no object is found at the path.
    /// </summary>
    public static string Text(string path) => Player.Find(path).GetComponent<UILabel>().text;

    static void Confirm() => Player.Click("Dialog(Clone)/ConfirmButton");

    /// <summary>Runs frames until done holds (a real HTTP answer takes real time).</summary>
    static void WaitFor(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // Each round sleeps 20 ms of real time and runs 0.1 s of game frames. After 10 real
        // seconds it returns without failing, leaving the caller's asserts to report the problem.
        while (!done() && clock.Elapsed.TotalSeconds < 10)
        {
            Thread.Sleep(20);
            Player.Wait(0.1f);
        }
    }

    [Fact]
    public void TheMenusShowThePlayerTheHelpAndTheBackKeyAsksToQuit()
    {
        TestHost.ToLobby();
        Player.Click("Menu/HOME");
        Assert.Equal("STAGE 1", Text("PlayerInfo/Stage"));
        Assert.Equal("0", Text("PlayerInfo/Win"));
        Assert.Equal("0%", Text("AbilityGraph/Power/Label"));
        Player.Click("HelpButton");
        Player.Click("HelpDialog/Next");
        Assert.NotNull(Player.Find("HelpDialog/Page2"));
        // Escape first closes the open help dialog; on the shop it asks to quit.
        Player.Key(KeyCode.Escape);
        Assert.Null(Player.Find("HelpDialog"));
        Player.Click("Menu/SHOP");
        Assert.NotNull(Player.Find("CenterAnchor/Shop"));
        Player.Key(KeyCode.Escape);
        Assert.Equal("Quit the game?", Text("Dialog(Clone)/ContextLabel"));
        Player.Click("Dialog(Clone)/CancelButton");
        Assert.Null(Player.Find("Dialog(Clone)"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void MultiStaysLockedBelowItsStage()
    {
        TestHost.ToLobby();
        Common.mainUserInfo.currentStageIndex = 2;
        Player.Click("Menu/MULTI");
        // At progress index 2 the menu does not open. At 3 it opens with tier 0 unlocked and tier
        // 1 waiting for stage 5.
        Assert.Null(Player.Find("CenterAnchor/Multi"));
        Common.mainUserInfo.currentStageIndex = 3;
        Player.Click("Menu/MULTI");
        Assert.Null(Player.Find("Tiers/0/UnLock"));
        Assert.Equal("Stage 5", Text("Tiers/1/UnLock/UnLockStageLabel"));
        Assert.Equal("500", Text("Tiers/0/EntryFeeLabel"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheStageListShowsProgressAndPlayLoadsTheChosenStage()
    {
        TestHost.ToLobby();
        Common.mainUserInfo.currentStageIndex = 5;
        Common.mainUserInfo.stageStars[0] = 3;
        Common.mainUserInfo.stageStars[1] = 1;
        // Reloading the lobby makes the stage list show the progress edited above.
        Application.LoadLevel("MainLobby");
        Player.Wait(1f);
        Player.Click("Menu/STAGE");
        Assert.Equal(570f, Player.Find("Stage/ScrollView").transform.localPosition.y);
        // Star objects are numbered from 0: Stage1 shows star 2 for its three stars, Stage2 lacks
        // star 1 with its single star, and progress index 5 marks Stage6 as current.
        Assert.NotNull(Player.Find("Stage1/Stars/2"));
        Assert.Null(Player.Find("Stage2/Stars/1"));
        Assert.NotNull(Player.Find("Stage6/Current"));
        Assert.Equal("FINAL", Text("Stage5/Label"));
        // Stage7 lies past the current stage, so clicking it selects nothing.
        Player.Click("Stage7");
        Assert.Null(Player.Find("Stage/SelectedStage"));
        Player.Click("Stage6");
        Assert.Equal("Pro Cup", Text("SelectedStage/GroupName"));
        Assert.Equal("6", Text("SelectedStage/StageIndex"));
        Assert.Equal("70", Text("ClearScore/Label"));
        Assert.Equal("7", Text("LimitBall/Label"));
        Assert.Null(Player.Find("InfoGrid/LimitTime"));
        // OnClick is sent straight to the Play object, and the stage data, play mode and loading
        // screen are checked at once with no wait.
        Player.Find("SelectedStage/Play").SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Assert.Equal(5, Common.currentStageData.index);
        Assert.Equal(GamePlayMode.Single_Stage, Common.gamePlayMode);
        Assert.NotNull(Player.Find("UI Root (3D)/Loading"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheDailyRewardAndTheFreeGoldVideoPay()
    {
        TestHost.ToLobby();
        Player.Click("LeftAnchor/Daily");
        Player.Click("Day1/GetButton");
        // Day 1 pays 100 gold. The free-gold video then adds 60,000 gold and 500 cash, so the
        // label reads 3,000 + 100 + 60,000 = 63,100.
        Assert.Equal(Common.initAddGoldPerUser + 100, Common.mainUserInfo.gold);
        Assert.Equal("You got Gold x 100.", Text("Dialog(Clone)/ContextLabel"));
        Confirm();
        Player.Click("LeftAnchor/FreeGold");
        Assert.Equal(Common.initAddGoldPerUser + 60100, Common.mainUserInfo.gold);
        Assert.Equal(Common.initAddDiaPerUser + 500, Common.mainUserInfo.cash);
        Assert.Equal("63,100", Text("TopLeftAnchor/Gold"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ADailyClaimWaitsForTheNextCalendarDay()
    {
        TestHost.ToLobby();
        Player.Click("LeftAnchor/Daily");
        Player.Click("Day1/GetButton");
        Confirm();
        Assert.NotNull(Player.Find("Day1/Cleard"));
        Assert.Null(Player.Find("Day2/GetButton"));
        Assert.Matches(@"^\d\d:\d\d:\d\d$", Text("DailyPanel/RemainTime"));

        // Moving the last claim back a day and reloading lets Day 2 pay; its 200 plus Day 1's 100
        // gives 300 over the starting gold.
        Common.mainUserInfo.dailyRewardItemDate = DateTime.Now.AddDays(-1);
        Application.LoadLevel("MainLobby");
        Player.Wait(1f);
        Player.Click("LeftAnchor/Daily");
        Player.Click("Day2/GetButton");
        Assert.Equal(Common.initAddGoldPerUser + 300, Common.mainUserInfo.gold);
        Assert.Equal(2, Common.mainUserInfo.dailyRewardItemContCount);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheFreeGoldCooldownCountsDownAndBlocksASecondVideo()
    {
        TestHost.ToLobby();
        Player.Click("LeftAnchor/FreeGold");
        Assert.Null(Player.Find("LeftAnchor/FreeGold"));
        // Once the reward video's countdown has run out, the mini game gives FREE GOLD its place back.
        Common.mainUserInfo.SetShowRewardVideoTime(DateTime.UtcNow.AddMinutes(-GameDataBase.GetInstance().timePerRewardVideo));
        Player.Wait(0.1f);
        Assert.Null(Player.Find("LeftAnchor/MiniGame"));
        string left = Text("FreeGold/Label");
        // With the first countdown run out, FREE GOLD is back with a second countdown that starts
        // at 23:59.
        Assert.Matches(@"^23:59:\d\d$", left);
        // The countdown follows the real clock, so over a second of real time must pass before the
        // label changes.
        Thread.Sleep(1100);
        Player.Wait(0.1f);
        Assert.NotEqual(left, Text("FreeGold/Label"));
        Player.Click("LeftAnchor/FreeGold");
        // The click during that countdown pays nothing, so gold holds only the first video's
        // 60,000.
        Assert.Equal(Common.initAddGoldPerUser + 60000, Common.mainUserInfo.gold);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SettingsToggleSignInAndOutAndKeepTheProfileInTheCloud()
    {
        TestHost.ToLobby();
        Player.Click("TopRightAnchor/Setting");
        // The version label ends with a space after Application.version.
        Assert.Equal("VER." + Application.version + " ", Text("Setting/Version"));
        Player.Click("Setting/SettingBGM");
        Assert.Equal("Music Off", Text("SettingBGM/Label"));
        Assert.False(Prefs.GetBoolean(PrefsKeys.SettingBGM, true));
        Assert.Null(Player.Find("Setting/LastSaveTime"));

        // The profile starts signed in. This click and confirm sign out, so the label then offers
        // Sign in.
        Player.Click("Setting/GoogleLogin");
        Confirm();
        Assert.Equal("Sign in", Text("GoogleLogin/Label"));
        Player.Click("Setting/CloudSave");
        Confirm();
        // Saving while signed out stores nothing and leaves no loading screen up.
        Assert.Empty(UM_GameServiceManager.Instance.savedGames);
        Assert.Null(Player.Find("UI Root (3D)/Loading"));

        Player.Click("Setting/GoogleLogin");
        Assert.Equal("Sign out", Text("GoogleLogin/Label"));
        Player.Click("Setting/CloudSave");
        Confirm();
        Assert.StartsWith("Last save: " + DateTime.Now.ToString("yyyy-MM-dd "), Text("Setting/LastSaveTime"));
        // The load drops the gold earned after the save and brings back 3,000 gold and 30 cash.
        Player.Click("LeftAnchor/FreeGold");
        Player.Click("Setting/CloudLoad");
        Confirm();
        Assert.Equal(Common.initAddGoldPerUser, Common.mainUserInfo.gold);
        Assert.Equal("3,000", Text("TopLeftAnchor/Gold"));
        Assert.Equal("30", Text("TopLeftAnchor/Cash"));
        Assert.Null(Player.Find("UI Root (3D)/Loading"));

        Player.Click("Links/Store");
        Assert.Contains("market://search?q=pub:ExamplePublisher", EngineHost.OpenedUrls);
        Player.Click("Links/MoreGames");
        Assert.Contains("https://example.com/more", EngineHost.OpenedUrls);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ChoosingALanguageRestartsTheGameInThatLanguage()
    {
        TestHost.ToLobby();
        Player.Click("TopRightAnchor/Setting");
        Player.Click("Setting/Language");
        Player.Click("Grid/Korean");
        Player.Wait(8f);
        Player.Click("TopRightAnchor/Setting");
        Assert.Equal("한국어", Text("Setting/Language/Label"));
        Assert.Equal("배경음 켬", Text("SettingBGM/Label"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheSupportRewardPaysWhatTheDataFilesUrlAnswersAndFailsWithNobodyThere()
    {
        TestHost.ToLobby();
        Player.Click("TopRightAnchor/Setting");
        string body = null;
        using (HttpListener listener = new HttpListener())
        {
            // The test expects the support URL from the game's data files to point here. The
            // worker thread answers one request with 250 and keeps its form body.
            listener.Prefixes.Add("http://127.0.0.1:8765/");
            listener.Start();
            Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                body = new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("250"));
                context.Response.Close();
            });
            // Runs while the listener is open. Leaving the using block stops it, so the next
            // request has nobody to answer.
            RequestSupportReward();
        }
        // The posted form is URL-encoded with the device id and the game id.
        Assert.Equal("idx=" + SystemInfo.deviceUniqueIdentifier + "&gameid=1001", body);
        Assert.Equal(Common.initAddDiaPerUser + 250, Common.mainUserInfo.cash);
        Assert.Equal("You got 250 dia.", Text("Dialog(Clone)/ContextLabel"));
        Confirm();

        RequestSupportReward();
        // With no listener the request fails: a no-reward dialog shows and cash is unchanged.
        Assert.Equal("No reward found.", Text("Dialog(Clone)/ContextLabel"));
        Assert.Equal(Common.initAddDiaPerUser + 250, Common.mainUserInfo.cash);
        Assert.Empty(EngineHost.Errors);
    }

    static void RequestSupportReward()
    {
        Player.Click("Setting/Support");
        Confirm();
        // Waits for the result dialog, which appears only once the HTTP answer or failure comes
        // back.
        WaitFor(() => Player.Find("Dialog(Clone)") != null);
    }

    [Fact]
    public void AchievementsAndLeaderboardsFollowProgressAndTheButtonsSignInFirst()
    {
        TestHost.ToLobby();
        for (int i = 0; i < 4; i++)
            Common.mainUserInfo.stageStars[i] = 3;
        Common.mainUserInfo.currentStageIndex = 4;
        Common.mainUserInfo.multiEasyWinCount = 2;
        SocialManager.Instance.UpdateAchievementDatas();
        SocialManager.Instance.UpdateLeaderBoard(GamePlayMode.SinglePlay);
        SocialManager.Instance.UpdateLeaderBoard(GamePlayMode.Multi_0);
        UM_GameServiceManager service = UM_GameServiceManager.Instance;
        // Three stars on each of four stages give 12 for lb_stars, and the two easy multi wins
        // give lb_versus_wins 2.
        Assert.Equal(new[] { "ach_stage_star", "ach_easy_win" }, service.unlockedAchievements);
        Assert.Equal(12, service.scores["lb_stars"]);
        Assert.Equal(2, service.scores["lb_versus_wins"]);

        Player.Click("TopRightAnchor/Setting");
        Player.Click("Setting/GoogleLogin");
        // Signs out first, so the two buttons must sign in before opening their screens.
        Confirm();
        Player.Click("Setting/Close");
        TextWriter console = Console.Out;
        StringWriter shown = new StringWriter();
        // The leaderboard and achievement screens show up as console lines, which are captured
        // here. Console.Out is restored in finally so later tests write normally.
        Console.SetOut(shown);
        try
        {
            Player.Click("LeftAnchor/Leaderboard");
            Player.Click("LeftAnchor/Achievement");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(UM_ConnectionState.CONNECTED, service.ConnectionSate);
        Assert.Contains("Leaderboards UI: [lb_stars = 12, lb_versus_wins = 2]", shown.ToString());
        Assert.Contains("Achievements UI: unlocked [ach_stage_star, ach_easy_win]", shown.ToString());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheSettingsConsentButtonReviewsAnEarlierAgreementAndDisagreeAsksBeforeQuitting()
    {
        TestHost.ToLobby();
        Player.Click("TopRightAnchor/Setting");
        Assert.Null(Player.Find("Setting/GDPR"));
        // The consent button appears only after an earlier agreement, so the pref is set and the
        // lobby reloaded to show it.
        Prefs.SetBoolean(PrefsKeys.isAgreeGDPR, true);
        Application.LoadLevel("MainLobby");
        Player.Wait(1f);
        Player.Click("TopRightAnchor/Setting");
        Player.Click("Setting/GDPR");
        Assert.True(Player.Click("SettingGDPRCheck/Agree"));
        Assert.Null(Player.Find("GDPR/SettingGDPRCheck"));
        Assert.True(Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false));
        Player.Click("Setting/GDPR");
        Assert.True(Player.Click("SettingGDPRCheck/Disagree"));
        Assert.NotNull(Player.Find("GDPR/SettingGDPRAppClose/Quit"));
        Player.Click("SettingGDPRAppClose/Close");
        Assert.Null(Player.Find("GDPR/SettingGDPRAppClose"));
        Assert.NotNull(Player.Find("GDPR/SettingGDPRCheck"));
        // Disagreeing and then closing the quit prompt returns to the consent panel and leaves the
        // earlier agreement in place.
        Assert.True(Prefs.GetBoolean(PrefsKeys.isAgreeGDPR, false));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheDebugButtonsAddMoneyAndClearOrResetTheStages()
    {
        TestHost.ToLobby();
        Player.Click("TopRightAnchor/Setting");
        Assert.Null(Player.Find("Setting/Debug"));
        // The debug group is hidden, so it is switched on by hand to reach its buttons.
        MainLobbyManager._instance.settingContainer.debugButtonGroup.SetActive(true);
        Player.Click("Debug/AddGold");
        Player.Click("Debug/AddCash");
        Assert.Equal(Common.initAddGoldPerUser + 9999999, Common.mainUserInfo.gold);
        Assert.Equal(Common.initAddDiaPerUser + 9999999, Common.mainUserInfo.cash);
        Player.Click("Debug/ClearStage");
        Assert.Equal(1, Common.mainUserInfo.currentStageIndex);
        Assert.Equal(3, Common.mainUserInfo.stageStars[0]);
        // One ClearStage gives stage 1 three stars and moves progress to 1; the label names the
        // next stage, STAGE 2.
        Assert.Equal("STAGE 2\nClear", Text("Debug/StageClearStep"));
        // AllClearStage and then ClearStage leave progress at 10 with three stars on every stage;
        // InitStage sets all of it back to 0.
        Player.Click("Debug/AllClearStage");
        Player.Click("Debug/ClearStage");
        Assert.Equal(10, Common.mainUserInfo.currentStageIndex);
        Assert.All(Common.mainUserInfo.stageStars, stars => Assert.Equal(3, stars));
        Player.Click("Debug/InitStage");
        Assert.Equal(0, Common.mainUserInfo.currentStageIndex);
        Assert.All(Common.mainUserInfo.stageStars, stars => Assert.Equal(0, stars));
        Assert.Equal("STAGE 1\nClear", Text("Debug/StageClearStep"));
        Assert.Empty(EngineHost.Errors);
    }
}

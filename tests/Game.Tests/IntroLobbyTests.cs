/*
 * Both tests start the game with Player.Start on fresh engine state and wait through the intro.
 * The first restarts once with the saved data folder kept, and the second swaps the UI culture and
 * puts it back afterwards.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

// From the intro to the lobby with a new profile, and the Korean privacy step.
public class IntroLobbyTests
{
    [Fact]
    public void ANewPlayerReachesTheLobbyOnTheStageMenuAndASecondRunFindsTheProfile()
    {
        TestHost.ToLobby();
        Assert.NotNull(Player.Find("MainLobbyManager"));
        Assert.Equal("3,000", LobbyTests.Text("TopLeftAnchor/Gold"));
        Assert.Equal("30", LobbyTests.Text("TopLeftAnchor/Cash"));
        Assert.NotNull(Player.Find("CenterAnchor/Stage"));
        Assert.Null(Player.Find("CenterAnchor/Home"));
        Assert.Equal(6, UltimateMobileSettings.Instance.InAppProducts.Count);
        Assert.Empty(EngineHost.Errors);

        Common.mainUserInfo.gold = 4321;
        Common.mainUserInfo.SaveData();
        string dir = Application.persistentDataPath;
        // Reset clears the engine, but the data folder is put back and Prefs.init and the user are
        // cleared, so the restart loads the profile saved with 4,321 gold.
        EngineHost.Reset();
        EngineHost.PersistentDataPath = dir;
        Prefs.init = false;
        Common.mainUserInfo = null;
        Player.Start();
        Player.Wait(8f);
        Assert.Equal("4,321", LobbyTests.Text("TopLeftAnchor/Gold"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OnAKoreanDeviceLoadingWaitsForBothPrivacyBoxes()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
        try
        {
            TestHost.Fresh();
            Player.Start();
            Player.Wait(5f);
            Player.Click("ApplyPrivate/TopBox");
            Player.Wait(3f);
            // Ticking only the top box still holds loading back: no user exists yet.
            Assert.Null(Common.mainUserInfo);
            Player.Click("ApplyPrivate/BottomBox");
            Player.Wait(6f);
            Assert.NotNull(Player.Find("MainLobbyManager"));
            Assert.Equal(Common.initAddGoldPerUser, Common.mainUserInfo.gold);
            Assert.Empty(EngineHost.Errors);
        }
        finally
        {
            // Restored because the culture set above would otherwise stay for the tests that
            // follow.
            CultureInfo.CurrentUICulture = culture;
        }
    }
}

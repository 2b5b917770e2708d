using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts each test on a clean engine with its own empty profile folder.
public static class TestHost
{
    public static void Fresh()
    {
        EngineHost.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        EngineHost.PersistentDataPath = dir;
        Prefs.init = false;
        Common.mainUserInfo = null;
        Common.rivalUserInfo = null;
        Common.currentStageData = null;
        Common.gamePlayMode = GamePlayMode.Career;
        StoreStandIn.TestPaid = false;
    }

    /// <summary>Starts the player as a new user and runs the intro until the lobby is up.</summary>
    public static void ToLobby()
    {
        Fresh();
        Player.Start();
        Player.Wait(8f);
    }
}

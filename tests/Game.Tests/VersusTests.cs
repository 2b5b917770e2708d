using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class VersusTests
{
    readonly ITestOutputHelper output;
    public VersusTests(ITestOutputHelper output) { this.output = output; }

    [Fact]
    public void Scratch()
    {
        TestHost.ToLobby();
        Common.mainUserInfo.currentStageIndex = 7;
        Common.mainUserInfo.SaveData();
        Player.Click("Menu/MULTI");
        output.WriteLine(Player.Screen());
        Player.Click("Tiers/0");
        Player.Wait(1f);
        output.WriteLine(Player.Screen());
        Player.Wait(8f);
        output.WriteLine(Player.Screen());
        output.WriteLine(string.Join("\n", EngineHost.Errors));
    }
}

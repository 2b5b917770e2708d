/*
 * Pins the values that the state routines leave in their fields for given inputs, including a
 * DivideByZeroException from Step03 on a default FillerState.
 */
using System;
using UnityEngine;
using Xunit;

public class StateRoutineTests
{
    [Fact]
    public void RoutinesUpdateTheirFieldsAsWritten()
    {
        TestHost.Fresh();
        var filler = new FillerState { TotalE = 3 };
        filler.Step02();
        Assert.Equal(3, filler.TotalW);
        Assert.Equal(6, filler.TotalX);
        // With TotalE 3, Step02 is expected to leave TotalW 3, TotalX 6 and TotalD 16852.
        Assert.Equal(16852, filler.TotalD);
        Assert.Throws<DivideByZeroException>(() => new FillerState().Step03());
        var grows = new FillerState { TotalP = 2, TotalR = 2 };
        // Step06 and then Step29 act on the same object: TotalE becomes 2 and TotalP 5, then
        // TotalR goes from 2 to 4.
        grows.Step06();
        Assert.Equal(2, grows.TotalE);
        Assert.Equal(5, grows.TotalP);
        grows.Step29();
        Assert.Equal(4, grows.TotalR);

        var buffer = new StateBuffer { Steps = 3, Template = "{0}", caption = "c" };
        buffer.Accumulate();
        Assert.Equal(6, buffer.Tally);
        Assert.Equal(2129d, buffer.limit);

        var routine = new GameObject("Routine").AddComponent<H8DpYEagaK5G2dqh6ICKbjBtL>();
        routine.label = "ab";
        routine.Mana = 3;
        routine.Wave = 3;
        // With label, Mana and Wave set, AdvanceCounters is expected to leave Kills 3, Streak 6
        // and Combo 6.
        routine.AdvanceCounters();
        Assert.Equal(3, routine.Kills);
        Assert.Equal(6, routine.Streak);
        Assert.Equal(6, routine.Combo);
    }
}

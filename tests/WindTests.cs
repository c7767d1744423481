using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job 1: wind and points of sail.
public class WindTests : TestScene
{
    [Fact]
    public void WindTurnsOneStepEitherWayAndTheTableAndArrowFollow()
    {
        GameControllerScript game = Battle().game;
        GameObject arrow = Make("Wind Arrow");
        arrow.AddComponent<RectTransform>();
        Add<WindIndicatorScript>(arrow, w => w.gameController = game);
        Direction[] compass = { Direction.N, Direction.E, Direction.S, Direction.W };
        float[] arrowAngles = { 0f, 270f, 180f, 90f };
        var turns = new HashSet<int>();

        for (int shift = 0; shift < 8; shift++)
        {
            int before = Array.IndexOf(compass, game.currentWindDirection);
            float due = game.nextWindShift;
            RunUntil(() => game.nextWindShift != due);
            Host.Step();

            Assert.True(Time.time > due);
            int now = Array.IndexOf(compass, game.currentWindDirection);
            int turn = (now - before + 4) % 4;
            Assert.Contains(turn, new[] { 1, 3 });
            turns.Add(turn);
            Assert.Equal(sailingPoint.running, game.currentPointsOfSail[compass[now]]);
            Assert.Equal(sailingPoint.beamReach, game.currentPointsOfSail[compass[(now + 1) % 4]]);
            Assert.Equal(sailingPoint.irons, game.currentPointsOfSail[compass[(now + 2) % 4]]);
            Assert.Equal(sailingPoint.beamReach, game.currentPointsOfSail[compass[(now + 3) % 4]]);
            Assert.Equal(arrowAngles[now], arrow.transform.eulerAngles.z, 2);
        }
        Assert.Equal(2, turns.Count);
    }
}

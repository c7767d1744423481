/*
 * Checks the wind and sailing model. The wind shifts one compass step at a time and rebuilds the
 * points-of-sail table. The ship's speed follows its point of sail and reef setting. The rudder
 * and on-screen buttons turn both the ship and the helm wheel image. Compass order N, E, S, W
 * turns directions into indices, so turns and table entries are checked with modular arithmetic.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Wind and points of sail, and sailing the player's ship.
public class SailingTests : TestScene
{
    [Fact]
    public void WindTurnsOneStepEitherWayAndTheTableAndArrowFollow()
    {
        GameControllerScript game = Battle().game;
        GameObject arrow = Make("Wind Arrow");
        arrow.AddComponent<RectTransform>();
        Add<WindIndicatorScript>(arrow, w => w.gameController = game);
        Direction[] compass = { Direction.N, Direction.E, Direction.S, Direction.W };
        // Arrow z angle per compass index; east is 270 because positive z rotation turns
        // counter-clockwise.
        float[] arrowAngles = { 0f, 270f, 180f, 90f };
        var turns = new HashSet<int>();

        for (int shift = 0; shift < 8; shift++)
        {
            int before = Array.IndexOf(compass, game.currentWindDirection);
            float due = game.nextWindShift;
            // Waits until nextWindShift is rescheduled, then one more frame so the arrow has
            // updated.
            RunUntil(() => game.nextWindShift != due);
            Host.Step();

            Assert.True(Time.time > due);
            int now = Array.IndexOf(compass, game.currentWindDirection);
            // Adding 4 keeps the difference positive: 1 is a step clockwise, 3 counter-clockwise;
            // W (3) to N (0) gives (0 - 3 + 4) % 4 = 1.
            int turn = (now - before + 4) % 4;
            Assert.Contains(turn, new[] { 1, 3 });
            turns.Add(turn);
            // The wind's own direction is a run, either side is a beam reach, and the opposite is
            // in irons.
            Assert.Equal(sailingPoint.running, game.currentPointsOfSail[compass[now]]);
            Assert.Equal(sailingPoint.beamReach, game.currentPointsOfSail[compass[(now + 1) % 4]]);
            Assert.Equal(sailingPoint.irons, game.currentPointsOfSail[compass[(now + 2) % 4]]);
            Assert.Equal(sailingPoint.beamReach, game.currentPointsOfSail[compass[(now + 3) % 4]]);
            Assert.Equal(arrowAngles[now], arrow.transform.eulerAngles.z, 2);
        }
        // Eight seeded shifts must include both turn directions.
        Assert.Equal(2, turns.Count);
    }

    [Fact]
    public void SpeedFollowsPointOfSailAndReefStepsStopAtTheEnds()
    {
        BattleScene scene = Battle();
        ShipSpeedController ship = scene.player.GetComponent<ShipSpeedController>();
        TextMeshProUGUI label = Add<TextMeshProUGUI>(Make("Speed Label"));
        Add<SpeedLabelScript>(label.gameObject, l => { l.shipSpeedController = ship; l.speedLabel = label; });
        Button reef = Add<Button>(Make("Reef Button"));
        Button unreef = Add<Button>(Make("Unreef Button"));
        Add<ReefSailsButtonDisableScript>(reef.gameObject, s => { s.button = reef; s.speedController = ship; });
        Add<UnreefSailsButtonDisableScript>(unreef.gameObject, s => { s.button = unreef; s.speedController = ship; });

        // The ship starts on a run northward, covering 0.9 to 1 units in a second and labelled 8
        // knots.
        Host.Run(1f);
        Assert.Equal("8 knots on a run", label.text);
        Assert.InRange(scene.player.transform.position.y, 0.9f, 1f);
        Assert.Equal((true, false), (reef.interactable, unreef.interactable));

        // Each negative Sails pulse reefs one step; the third pulse stays at FullReef.
        ShipSpeedController.reefSettings[] reefs = { ShipSpeedController.reefSettings.HalfReef, ShipSpeedController.reefSettings.FullReef, ShipSpeedController.reefSettings.FullReef };
        foreach (ShipSpeedController.reefSettings expected in reefs)
        {
            Host.SetAxis("Sails", -1f);
            Host.Run(0.1f);
            Host.SetAxis("Sails", 0f);
            Host.Step();
            Assert.Equal(expected, ship.reefSetting);
        }
        Host.Run(0.1f);
        // Full reef drops to 1 knot and shows the third sprite; the reef button disables and
        // unreef enables.
        Assert.Equal("1 knots on a run", label.text);
        Assert.Equal(ship.sprites[2], ship.sprite.sprite);
        Assert.Equal((false, true), (reef.interactable, unreef.interactable));

        // Three LowerSail calls walk back to NoReef.
        ship.LowerSail();
        ship.LowerSail();
        ship.LowerSail();
        Assert.Equal(ShipSpeedController.reefSettings.NoReef, ship.reefSetting);
    }

    [Fact]
    public void RudderAndTurnButtonsTurnTheShipWhichStaysInsideThePlayArea()
    {
        BattleScene scene = Battle();
        ShipSpeedController ship = scene.player.GetComponent<ShipSpeedController>();
        ImageRotateScript wheel = Add<ImageRotateScript>(Make("Wheel"), w => w.speed = 3);
        TurnLeftUIButton left = Add<TurnLeftUIButton>(Make("Turn Left"), b => { b.speedController = ship; b.imageRotate = wheel; });
        Add<TurnRightUIButton>(Make("Turn Right"), b => { b.speedController = ship; b.imageRotate = wheel; });

        // A second of right rudder brings the ship to east, a beam reach, at 0.01 speed.
        Host.SetAxis("Rudder", 1f);
        Host.Run(1f);
        Host.SetAxis("Rudder", 0f);
        Host.Step();
        Assert.Equal(Direction.E, ship.shipDirection);
        Assert.Equal(sailingPoint.beamReach, ship.shipPoint);
        Assert.Equal(0.01f, ship.currentSpeed);

        float heading = scene.player.transform.eulerAngles.z;
        // Half a second of holding left turns the ship 50 degrees and the wheel image to 285
        // (-75); the half second after release adds no turn.
        left.OnPointerDown(null);
        Host.Run(0.5f);
        left.OnPointerUp(null);
        Host.Run(0.5f);
        Assert.Equal((heading + 50f) % 360f, scene.player.transform.eulerAngles.z, 1);
        Assert.Equal(360f - 75f, wheel.transform.eulerAngles.z, 1);

        // At (9,5) facing north, the ship ends a second at y 5.15, held at the play area's edge.
        scene.player.transform.position = new Vector3(9f, 5f, 0f);
        scene.player.transform.rotation = Quaternion.identity;
        Host.Run(1f);
        Assert.Equal(new Vector3(9f, 5.15f, 0f), scene.player.transform.position);
    }
}

/*
 * Tests the player's cannons in a built battle scene, reading the results from the reload sliders,
 * the fire buttons' interactable flags and the balls and effects left in the scene. The first test
 * holds the starboard button for 50 frames with an enemy spawned at (2.5, 0). The second test
 * fires both sides from a stopped ship and follows each ball.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Firing the player's cannons.
public class CannonTests : TestScene
{
    [Fact]
    public void HeldButtonFiresThatSideOnceAReloadAndTheBallDamagesTheShipItTouches()
    {
        BattleScene scene = Battle();
        ShipCannonController cannons = scene.player.GetComponent<ShipCannonController>();
        Button leftButton = Add<Button>(Make("Left Fire Button"));
        Button rightButton = Add<Button>(Make("Right Fire Button"));
        Slider leftSlider = Add<Slider>(Make("Left Reload"));
        Slider rightSlider = Add<Slider>(Make("Right Reload"));
        Add<LeftCannonButtonDisableScript>(leftButton.gameObject, s => { s.button = leftButton; s.cannonController = cannons; });
        Add<RightCannonButtonDisableScript>(rightButton.gameObject, s => { s.button = rightButton; s.cannonController = cannons; });
        Add<LeftCannonIndicatorScript>(leftSlider.gameObject, s => { s.slider = leftSlider; s.shipCannonController = cannons; });
        Add<RightCannonIndicatorScript>(rightSlider.gameObject, s => { s.slider = rightSlider; s.shipCannonController = cannons; });
        ShipHealthController enemy = Spawn(scene.enemy, 2.5f, 0f).GetComponent<ShipHealthController>();
        // Balls are collected by reference, so each distinct ball counts once.
        var shots = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);

        Host.HoldButton("Fire Starboard", true);
        for (int frame = 0; frame < 50; frame++)
        {
            Host.Step();
            // The cast to object skips Object's overloaded ==, under which a ball already
            // destroyed by its hit would equal null and would not be counted.
            if ((object)cannons.shot != null)
            {
                shots.Add(cannons.shot);
            }
        }

        // Fifty frames of a held button give one ball and one hit, and only the right side
        // reloads, with its slider about half full; the unused left side keeps a next fire time of
        // 0.
        Assert.Single(shots);
        Assert.Equal(20f, enemy.currentHP);
        Assert.False(rightButton.interactable);
        Assert.True(leftButton.interactable);
        Assert.InRange(rightSlider.value, 0.4f, 0.6f);
        Assert.Equal(0f, leftSlider.value);
        Assert.Equal(0f, cannons.nextLeftFireTime);

        // Another 1.5 s of holding lets the reload finish, so a second, distinct ball appears.
        Host.Run(1.5f);
        shots.Add(cannons.shot);
        Assert.Equal(2, shots.Count);
    }

    [Fact]
    public void BallSplashesPastItsRangeAndCrashesOnAnObstruction()
    {
        BattleScene scene = Battle();
        scene.player.GetComponent<ShipSpeedController>().speed = 0f;
        CannonballScript ball = scene.cannonball.GetComponent<CannonballScript>();
        ball.splashVFX = Marker("Splash");
        ball.crashVFX = Marker("Crash");
        GameObject rock = Make("Rock", "Obstruction");
        rock.transform.position = new Vector3(-2f, 0f, 0f);
        BattleScene.Circle(rock, 0.3f, false);
        ShipCannonController cannons = scene.player.GetComponent<ShipCannonController>();

        // Half a second after both sides fire, one ball has crashed on the rock at (-2, 0) and one
        // is still flying; by one second the other has splashed past its range.
        cannons.FireRightCannons();
        cannons.FireLeftCannons();
        Host.Run(0.5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Crash"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Ammo"));
        Host.Run(0.5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Splash"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ammo"));
    }
}

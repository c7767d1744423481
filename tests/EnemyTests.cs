/*
 * Runs enemy ships and a harbour turret in a built battle scene and checks their steering,
 * obstruction handling, rolled stats and firing over time. Each test places objects at chosen
 * points, runs frames with Host.Step, Host.Run or RunUntil, and then reads the controllers' public
 * state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Enemy ships, and the harbour turret.
public class EnemyTests : TestScene
{
    [Fact]
    public void EnemyChasesTheNearestPlayerByTheWindAndFiresItsVolleyInRange()
    {
        BattleScene scene = Battle();
        // Both players stand still; the second is at (-9, -5), about 16.8 units from the enemy at
        // (7, 0), and the test expects the first player to be the one chased.
        scene.player.GetComponent<ShipSpeedController>().speed = 0f;
        SecondPlayer(scene, -9f, -5f).GetComponent<ShipSpeedController>().speed = 0f;
        GameObject enemy = Spawn(scene.enemy, 7f, 0f);
        EnemyShipController ship = enemy.GetComponent<EnemyShipController>();
        EnemyCannonScript cannon = enemy.GetComponentInChildren<EnemyCannonScript>();
        Host.Run(1f);

        Assert.Equal(scene.player, ship.player);
        // After one second the enemy has moved 0.3 to 0.4 units west, at half speed on a beam
        // reach, and has not yet fired.
        Assert.InRange(enemy.transform.position.x, 6.6f, 6.7f);
        Assert.Equal(Direction.W, ship.shipDirection);
        Assert.Equal(sailingPoint.beamReach, ship.shipPoint);
        Assert.Equal(ship.speed * 0.5f, ship.currentSpeed);
        Assert.Equal(0f, cannon.nextFireTime);

        // The first volley comes between 3 and 3.35 units from the player, with two balls in
        // flight and the next shot about 3 s away.
        RunUntil(() => cannon.nextFireTime > 0f, 10f);
        Assert.InRange(Vector3.Distance(enemy.transform.position, scene.player.transform.position), 3f, 3.35f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Ammo").Length);
        Assert.InRange(cannon.nextFireTime - Time.time, 2.95f, 3f);

        RunUntil(() => ship.isLinedUp, 10f);
        Assert.True(ship.attacking);
        Assert.True(Vector3.Distance(enemy.transform.position, scene.player.transform.position) < 3f);
        Assert.True(Vector3.Angle(scene.player.transform.up, enemy.transform.up) < 10f || Vector3.Angle(-scene.player.transform.up, enemy.transform.up) < 10f);
    }

    [Fact]
    public void EnemyTurnsAwayFromAnObstructionItsSensorTouchesAndSpinsFreeWhenStuck()
    {
        BattleScene scene = Battle();
        GameObject enemy = Spawn(scene.enemy, 5f, 0f);
        EnemyShipController ship = enemy.GetComponent<EnemyShipController>();
        Host.Step();
        Transform port = enemy.GetComponentsInChildren<EnemyNavigationScript>()[0].transform;
        GameObject rock = Make("Rock", "Obstruction");
        rock.transform.position = port.position;
        BattleScene.Circle(rock, 0.2f, false);

        // With the rock on the port sensor, the heading is expected to drop 2 degrees a frame;
        // adding 360 before % 360 keeps a wrapped value in range, so a heading of 1 gives 359.
        Host.Step();
        float heading = enemy.transform.eulerAngles.z;
        Host.Step();
        Assert.True(ship.isObstructedPort && !ship.isObstructedStarboard);
        Assert.Equal((heading - 2f + 360f) % 360f, enemy.transform.eulerAngles.z, 2);
        Object.Destroy(rock);
        Host.Run(0.1f);
        Assert.False(ship.isObstructedPort);

        // At speed 0 the ship counts as stuck after two seconds and then turns the other way, 2
        // degrees a frame, so 359 wraps to 1.
        ship.speed = 0f;
        Host.Run(2f);
        Assert.True(ship.isStuck);
        heading = enemy.transform.eulerAngles.z;
        Host.Step();
        Assert.Equal((heading + 2f) % 360f, enemy.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void IndividualRollsSetHealthSpeedAndOneReloadForBothCannons()
    {
        BattleScene scene = Battle();
        GameObject enemy = Spawn(scene.enemy, 5f, 0f);
        enemy.GetComponent<EnemyDifficultyAdjustmentController>().enabled = false;
        // A copy of the cannon serves as the second cannon, so the test can check that one reload
        // roll reaches both.
        EnemyCannonScript second = Object.Instantiate(enemy.GetComponentInChildren<EnemyCannonScript>().gameObject, enemy.transform.position, Quaternion.identity).GetComponent<EnemyCannonScript>();
        EnemyIndividualizerScript rolls = Add<EnemyIndividualizerScript>(enemy, r =>
        {
            r.healthController = enemy.GetComponent<ShipHealthController>();
            r.shipController = enemy.GetComponent<EnemyShipController>();
            r.cannonController1 = enemy.GetComponentInChildren<EnemyCannonScript>();
            r.cannonController2 = second;
            (r.healthMin, r.healthMax, r.speedMin, r.speedMax, r.reloadMin, r.reloadMax) = (40f, 50f, 0.02f, 0.03f, 5f, 6f);
            r.individualizeHealth = r.individualizeSpeed = r.individualizeReloadSpeed = true;
        });
        Host.Step();

        Assert.InRange(rolls.healthController.maxHP, 40f, 50f);
        Assert.Equal(rolls.healthController.maxHP, rolls.healthController.currentHP);
        Assert.InRange(rolls.shipController.speed, 0.02f, 0.03f);
        Assert.InRange(second.reloadTime, 5f, 6f);
        Assert.Equal(second.reloadTime, rolls.cannonController1.reloadTime);
    }

    [Fact]
    public void TurretTracksTheFirstEnemyInItsTriggerAndFiresWhenReloaded()
    {
        BattleScene scene = Battle();
        GameObject turret = Make("Turret");
        turret.transform.position = new Vector3(-6f, 0f, 0f);
        // The trigger circle of radius 4 at (-6, 0) holds both enemies: the first is 2 units away
        // at (-8, 0) and the second is 3 units away at (-6, 3).
        BattleScene.Circle(turret, 4f, true);
        GameObject shotSpawn = BattleScene.Make("Turret Gun", parent: turret.transform, y: 0.5f);
        TurretController gun = Add<TurretController>(turret, t =>
        {
            (t.shotSpawn, t.ammo, t.cannonVFX) = (shotSpawn.transform, scene.cannonball, scene.effect);
            (t.reloadTime, t.range, t.turnSpeed) = (1f, 5f, 1f);
        });
        GameObject first = Spawn(scene.enemy, -8f, 0f);
        GameObject second = Spawn(scene.enemy, -6f, 3f);

        Host.Run(0.1f);
        Assert.Equal(first, gun.enemy);
        Assert.True(Vector3.Angle(first.transform.position - turret.transform.position, turret.transform.up) < 5f);
        Assert.Equal(turret, gun.shot.GetComponent<CannonballScript>().parentShip);
        // With a 1 s reload, the next fire time is unchanged half a second later and has advanced
        // by 1 to 1.05 s after another 0.6 s.
        float reloaded = gun.nextFireTime;
        Host.Run(0.5f);
        Assert.Equal(reloaded, gun.nextFireTime);
        Host.Run(0.6f);
        Assert.InRange(gun.nextFireTime, reloaded + 1f, reloaded + 1.05f);

        // Once the first enemy is destroyed, the turret is expected to switch to the second.
        Object.Destroy(first);
        Host.Run(0.1f);
        Assert.Equal(second, gun.enemy);
    }
}

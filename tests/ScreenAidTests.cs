/*
 * Tests the camera follow, the enemy locator arrow and the game panel's fade. The player's speed
 * is zeroed where it must stay where it is placed. The camera's follow target is cleared where the
 * camera must stay at a set position.
 */
using UnityEngine;
using Xunit;

// Camera and screen aids.
public class ScreenAidTests : TestScene
{
    [Fact]
    public void CameraFollowsItsTargetInsideItsBoxAndResets()
    {
        BattleScene scene = Battle();
        scene.player.GetComponent<ShipSpeedController>().speed = 0f;
        Transform camera = Camera.main.transform;

        // Inside its box the camera catches up to the ship within two seconds, keeping z at -10.
        scene.player.transform.position = new Vector3(2f, 1f, 0f);
        Host.Run(2f);
        Assert.InRange(Vector3.Distance(new Vector3(2f, 1f, -10f), camera.position), 0f, 0.05f);
        scene.player.transform.position = new Vector3(9f, 5f, 0f);
        Host.Run(2f);
        // With the ship at (9,5) the camera stops near (3.88, 2.47), the limit of its box.
        Assert.InRange(Vector3.Distance(new Vector3(3.88f, 2.47f, -10f), camera.position), 0f, 0.05f);
        camera.GetComponent<CameraFollowScript>().ResetPosition();
        Assert.Equal(new Vector3(0f, 0f, -10f), camera.position);
    }

    [Fact]
    public void ArrowPointsAtTheNearestEnemyAndShowsOnlyWhenNoneIsOnScreen()
    {
        BattleScene scene = Battle();
        // The camera is held so the enemies at (9,4.5) and (9.4,-5) are both off screen.
        Camera.main.GetComponent<CameraFollowScript>().followTarget = null;
        Camera.main.transform.position = new Vector3(-4.3f, -2.3f, -10f);
        scene.enemyLocator.SetActive(true);
        EnemyLocatorScript arrow = scene.enemyLocator.GetComponent<EnemyLocatorScript>();
        GameObject nearest = Spawn(scene.enemy, 9f, 4.5f);
        Spawn(scene.enemy, 9.4f, -5f);

        Host.Run(1f);
        Assert.True(arrow.image.enabled);
        // The arrow's up vector must point within 5 degrees of the nearer enemy.
        Assert.True(Vector3.Angle(nearest.transform.position - arrow.transform.position, arrow.transform.up) < 5f);
        Spawn(scene.enemy, -3f, -1f);
        Host.Run(0.1f);
        // An enemy at (-3,-1) is on screen, so the arrow hides.
        Assert.False(arrow.image.enabled);

        // With every enemy gone the arrow still updates: none is on screen, so it shows.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Object.Destroy(enemy);
        }
        Host.Run(0.1f);
        Assert.True(arrow.image.enabled);
        // No errors may be logged while the arrow runs with no enemies.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GamePanelFadesWhileAShipSitsBehindIt()
    {
        BattleScene scene = Battle();
        scene.player.GetComponent<ShipSpeedController>().speed = 0f;
        CanvasGroup group = Add<CanvasGroup>(Make("Game Panel"));
        GamePanelTransparencyController fade = Add<GamePanelTransparencyController>(group.gameObject, f => f.panel = group);
        GameObject sensor = Make("Panel Sensor");
        BattleScene.Circle(sensor, 1f, true);
        Add<PanelSensorScript>(sensor, s => s.controller = fade);

        // A ship inside the sensor circle fades the panel to 0.35 alpha; after it leaves, full
        // alpha returns within three seconds.
        Host.Run(0.5f);
        Assert.Equal(0.35f, group.alpha);
        scene.player.transform.position = new Vector3(5f, 0f, 0f);
        Host.Run(3f);
        Assert.Equal(1f, group.alpha);
    }
}

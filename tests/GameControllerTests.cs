using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 7, 8, 9 and 13: the campaign, game over, survival and difficulty.
public class GameControllerTests : TestScene
{
    [Fact]
    public void CampaignStartsPausedSpawnsAtTheMapsPointsAndShowsTheWinPanelForTheNextWave()
    {
        BattleScene scene = BattleScene.Build();
        GameControllerScript game = scene.game;
        Host.Step();
        Assert.True(game.isPaused);
        Assert.Equal(0f, Time.timeScale);
        game.StartWave();
        Assert.Equal(1f, Time.timeScale);

        RunUntil(() => GameObject.FindWithTag("Enemy"), 1f);
        Host.Step();
        GameObject enemy = GameObject.FindWithTag("Enemy");
        Assert.Single(game.maps, map => map.active);
        Assert.Contains(game.spawnPoints, point => point.gameObject.active && Vector3.Distance(point.position, enemy.transform.position) < 0.1f);
        Assert.True(scene.enemyLocator.active);

        enemy.GetComponent<ShipHealthController>().TakeDamage(100f);
        Host.Step();
        float sunkAt = Time.time;
        RunUntil(() => game.winPanel.active, 5f);

        Assert.InRange(Time.time - sunkAt, 1.9f, 2.1f);
        Assert.Equal("Your next commision is to destroy 2 pirate ships. Good luck!", game.winPanelText.text);
        Assert.Equal(1, game.currentWave);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Win", game.musicBox.clip.name);
        Assert.False(scene.enemyLocator.active);

        game.StartWave();
        Assert.False(game.winPanel.active);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, game.enemiesDefeatedThisWave);
    }

    [Fact]
    public void WinningTheTenthWaveShowsTheWinGamePanelAndFireworks()
    {
        GameControllerScript game = Battle().game;
        game.currentWave = 9;
        game.enemiesDefeatedThisWave = 10f;
        Host.Run(4.5f);

        Assert.True(game.isGameWon);
        Assert.False(game.winPanel.active);
        Assert.True(game.winGamePanel.active);
        Assert.False(game.gamePanel.active);
        Assert.True(game.player1 == null);
        FireworksGeneratorScript fireworks = game.winGamePanel.GetComponent<WinGamePanelScript>().fireworksGenerator.GetComponent<FireworksGeneratorScript>();
        Assert.True(fireworks.gameObject.active);
        Assert.True(fireworks.nextFireTime > 0f);
    }

    [Fact]
    public void SurvivalKeepsSpawningUpToMaxEnemiesAndWinsAtTheSurvivalScore()
    {
        GameControllerScript game = Battle().game;
        game.isSurvival = true;
        game.maxEnemies = 2f;
        game.spawnDelay = 5f;
        game.survivalScore = 3;
        game.nextSpawnTime = 0f;

        Host.Run(1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Host.Run(5f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Host.Run(5f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);

        for (int kill = 0; kill < 3; kill++)
        {
            RunUntil(() => GameObject.FindWithTag("Enemy"), 10f);
            Host.Step();
            GameObject.FindWithTag("Enemy").GetComponent<ShipHealthController>().TakeDamage(100f);
            Host.Run(1.1f);
        }
        Assert.Equal(3f, game.enemiesDefeatedThisWave);
        Assert.True(game.isGameWon);
        RunUntil(() => game.winGamePanel.active, 3f);
        Assert.True(game.winGamePanel.active);
    }
}

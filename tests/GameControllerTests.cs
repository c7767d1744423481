/*
 * Drives the game controller through built battle scenes, stepping Host frames and checking wave,
 * pause, win and game-over state. The campaign test starts from a fresh BattleScene.Build so it
 * sees the paused start. The others use Battle, which has already started a wave and pushed
 * nextSpawnTime far off, so each test forces its own enemies or kill counts. Time.timeScale serves
 * as the pause signal throughout: 0 while a panel holds the game and 1 while playing.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The campaign, game over, survival and difficulty.
public class GameControllerTests : TestScene
{
    [Fact]
    public void CampaignStartsPausedSpawnsAtTheMapsPointsAndShowsTheWinPanelForTheNextWave()
    {
        BattleScene scene = BattleScene.Build();
        GameControllerScript game = scene.game;
        // One frame lets the controller's start-up run; before StartWave the game must be paused
        // with timeScale at 0.
        Host.Step();
        Assert.True(game.isPaused);
        Assert.Equal(0f, Time.timeScale);
        game.StartWave();
        Assert.Equal(1f, Time.timeScale);

        RunUntil(() => GameObject.FindWithTag("Enemy"), 1f);
        // One more frame before the lookup, so the spawned enemy is in place when its position is
        // compared.
        Host.Step();
        GameObject enemy = GameObject.FindWithTag("Enemy");
        Assert.Single(game.maps, map => map.active);
        // Exactly one map may be active, and the enemy must sit within 0.1 of an active spawn
        // point.
        Assert.Contains(game.spawnPoints, point => point.gameObject.active && Vector3.Distance(point.position, enemy.transform.position) < 0.1f);
        Assert.True(scene.enemyLocator.active);

        // 100 damage sinks the enemy; the time is sampled after one more frame so the window
        // measures the delay to the win panel.
        enemy.GetComponent<ShipHealthController>().TakeDamage(100f);
        Host.Step();
        float sunkAt = Time.time;
        RunUntil(() => game.winPanel.active, 5f);

        // The win panel appears about two seconds after the sink; the 0.1 s tolerance absorbs
        // frame steps.
        Assert.InRange(Time.time - sunkAt, 1.9f, 2.1f);
        // With currentWave now 1, the message asks for 2 ships; the game is paused again, the win
        // music plays and the enemy locator is hidden.
        Assert.Equal("Your next commision is to destroy 2 pirate ships. Good luck!", game.winPanelText.text);
        Assert.Equal(1, game.currentWave);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Win", game.musicBox.clip.name);
        Assert.False(scene.enemyLocator.active);

        // Starting the next wave closes the panel, resumes time and clears the kill count.
        game.StartWave();
        Assert.False(game.winPanel.active);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, game.enemiesDefeatedThisWave);
    }

    [Fact]
    public void WinningTheTenthWaveShowsTheWinGamePanelAndFireworks()
    {
        GameControllerScript game = Battle().game;
        // Wave 9 with 10 kills already counted is the state this test treats as the tenth wave
        // won; 4.5 s gives the final panel time to open.
        game.currentWave = 9;
        game.enemiesDefeatedThisWave = 10f;
        Host.Run(4.5f);

        Assert.True(game.isGameWon);
        Assert.False(game.winPanel.active);
        Assert.True(game.winGamePanel.active);
        Assert.False(game.gamePanel.active);
        // Player 1's ship is destroyed on the win; Unity's overloaded == reports a destroyed
        // object as null.
        Assert.True(game.player1 == null);
        FireworksGeneratorScript fireworks = game.winGamePanel.GetComponent<WinGamePanelScript>().fireworksGenerator.GetComponent<FireworksGeneratorScript>();
        Assert.True(fireworks.gameObject.active);
        // A positive nextFireTime shows the generator has scheduled a launch.
        Assert.True(fireworks.nextFireTime > 0f);
    }

    [Fact]
    public void SurvivalKeepsSpawningUpToMaxEnemiesAndWinsAtTheSurvivalScore()
    {
        GameControllerScript game = Battle().game;
        // At most 2 enemies at once, one every 5 s, win at 3 kills; nextSpawnTime 0 overrides
        // Battle's 1000 so the first spawn is due at once.
        game.isSurvival = true;
        game.maxEnemies = 2f;
        game.spawnDelay = 5f;
        game.survivalScore = 3;
        game.nextSpawnTime = 0f;

        // Trace: one enemy in the first second, a second one after the 5 s delay, and still two
        // after another 5 s because maxEnemies caps the count.
        Host.Run(1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Host.Run(5f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Host.Run(5f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);

        // Each pass waits up to 10 s for an enemy, sinks it, then runs 1.1 s so the kill is
        // counted before the next search.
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
        // No pirate spawns behind the win panel.
        Host.Run(6f);
        // Six seconds is past the 5 s spawn delay, so a spawn would have come due had the win not
        // stopped spawning.
        Assert.False(GameObject.FindWithTag("Enemy"));
    }

    [Fact]
    public void SoloGameIsOverThreeSecondsAfterPlayerOneSinksAndSurvivalCountsTheSunk()
    {
        GameControllerScript game = Battle().game;
        game.isSurvival = true;
        // Four kills are preset so the game-over text has a survival count to show; the panel
        // script is attached here and reads the panel's own text component.
        game.enemiesDefeatedThisWave = 4f;
        SurvivalGameOverPanelScript panel = Add<SurvivalGameOverPanelScript>(game.gameOverPanel, p =>
        {
            p.gameController = game;
            p.text = game.gameOverPanel.GetComponent<TextMeshProUGUI>();
        });

        game.player1Health.TakeDamage(100f);
        // Game over waits three seconds after the sink: not yet at 2.9 s, shown by 3.1 s.
        Host.Run(2.9f);
        Assert.False(game.gameOverPanel.active);
        Host.Run(0.2f);
        Assert.True(game.gameOverPanel.active);
        Assert.Equal("Lose", game.musicBox.clip.name);
        Assert.True(game.isPaused);
        // The text quotes enemiesDefeatedThisWave, 4 here, while the game pauses and plays the
        // lose music.
        Assert.Equal("You showed a fine spirit and sank 4 pirates before finding a watery grave.", panel.text.text);
    }

    [Fact]
    public void CoopGameIsOverOnlyWhenBothShipsAreSunk()
    {
        BattleScene scene = Battle();
        GameControllerScript game = scene.game;
        // A copy of player 1 at (2,0) with its own health controller, so the controller watches
        // two hulls.
        game.is2Player = true;
        game.player2 = SecondPlayer(scene, 2f, 0f);
        game.player2Health = game.player2.GetComponent<ShipHealthController>();

        game.player1Health.TakeDamage(100f);
        // Four seconds after player 1 sinks there is still no game over, well past the solo delay,
        // because player 2 still floats.
        Host.Run(4f);
        Assert.False(game.gameOverPanel.active);
        game.player2Health.TakeDamage(100f);
        // The second sink starts the same three-second delay.
        Host.Run(3.1f);
        Assert.True(game.gameOverPanel.active);
    }

    [Fact]
    public void EnemiesSpawnedOnEasyOrHardGetThatDifficultysHealthSpeedAndReload()
    {
        BattleScene scene = Battle();
        // Each tuple is a difficulty and its expected hull, speed and reload: easy 20, 0.01, 4 and
        // hard 30, 0.015, 3.
        foreach ((bool easy, float health, float speed, float reload) in new[] { (true, 20f, 0.01f, 4f), (false, 30f, 0.015f, 3f) })
        {
            if (easy)
            {
                scene.game.SetDifficultyEasy();
            }
            else
            {
                scene.game.SetDifficultyHard();
            }
            // Spawned after the difficulty is set and stepped once so its start-up reads the
            // setting; current and max HP must both match.
            GameObject enemy = Spawn(scene.enemy, 5f, 0f);
            Host.Step();
            ShipHealthController hull = enemy.GetComponent<ShipHealthController>();
            Assert.Equal((health, health), (hull.currentHP, hull.maxHP));
            Assert.Equal(speed, enemy.GetComponent<EnemyShipController>().speed);
            Assert.Equal(reload, enemy.GetComponentInChildren<EnemyCannonScript>().reloadTime);
        }
    }
}

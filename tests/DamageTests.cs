/*
 * Damages ships in a built battle scene and checks what follows. The first test covers sprite
 * changes and sinking for the player. The second covers the gold, kill count, labels, coin images
 * and wave counters credited when a second player sinks an enemy. Effect prefabs are replaced by
 * markers, whose copies are counted by tag.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Hull damage and sinking, and the credit for a sunk enemy.
public class DamageTests : TestScene
{
    [Fact]
    public void DamageChangesTheSpriteByThresholdsAndZeroHpSinksTheShipOnce()
    {
        BattleScene scene = Battle();
        ShipHealthController health = scene.player.GetComponent<ShipHealthController>();
        health.explosionVFX = Marker("Explosion");
        scene.player.GetComponent<PlayerDieController>().remainsVFX = Marker("Remains");
        Slider slider = Add<Slider>(Make("Health Slider"));
        Add<HealthIndicatorScript>(slider.gameObject, h => { h.slider = slider; h.shipHealthController = health; });

        // The four hits total 100, and each is expected to show the next sprite in health.sprites,
        // from index 0 to 3; after the last, the slider is at 0 and the ship is dead.
        foreach ((float damage, int sprite) in new[] { (50f, 0), (5f, 1), (25f, 2), (20f, 3) })
        {
            health.TakeDamage(damage);
            Host.Step();
            Assert.Equal(health.sprites[sprite], health.spriteRenderer.sprite);
        }
        Assert.Equal(0f, slider.value);
        Assert.True(health.isDead);
        // The sunk ship is still present 0.2 s after dying and gone by 0.3 s, with one explosion
        // and one remains marker, so the sinking happens once.
        Host.Run(0.2f);
        Assert.True(scene.player);
        Host.Run(0.1f);
        Assert.True(scene.player == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Explosion"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Remains"));
    }

    [Fact]
    public void SunkEnemyCreditsTheShipThatHitItLastOnceAndTheLabelsShowIt()
    {
        BattleScene scene = Battle();
        GameControllerScript game = scene.game;
        GameObject player2 = SecondPlayer(scene, -3f, 0f);
        GameObject enemy = Spawn(scene.enemy, -1f, 0f);
        enemy.GetComponent<EnemyDieScript>().remainsVFX = Marker("Sunken Enemy");
        Host.Step();
        ShipHealthController health = enemy.GetComponent<ShipHealthController>();
        // With 10 HP left, the enemy, 2 units along x from player2, is expected to sink from
        // player2's right-side volley.
        health.currentHP = 10f;
        ShipGoldController gold = player2.GetComponent<ShipGoldController>();
        KillCounterScript kills = player2.GetComponent<KillCounterScript>();
        gold.gold = 75;
        TextMeshProUGUI goldText = Add<TextMeshProUGUI>(Make("Gold Label"));
        Add<GoldLabelScript>(goldText.gameObject, l => l.goldController = gold);
        TextMeshProUGUI scoreText = Add<TextMeshProUGUI>(Make("Score Label"));
        Add<ScoreNumberLabelScript>(scoreText.gameObject, l => l.killCounter = kills);
        GamePanelKillLabelScript killLabel = Widgets(Add<GamePanelKillLabelScript>(Make("Kill Label"), l => l.killsCounter = kills));
        PlayerNameLabelScript nameLabel = Widgets(Add<PlayerNameLabelScript>(Make("Name Label"), l => l.shipHealthController = player2.GetComponent<ShipHealthController>()));
        CoinPanelScript coins = Add<CoinPanelScript>(Make("Coins"), c => c.goldController = gold);
        coins.images = Enumerable.Range(0, 4).Select(i => Add<Image>(Make("Coin"))).ToArray();

        player2.GetComponent<ShipCannonController>().FireRightCannons();
        RunUntil(() => health.isDead, 3f);
        Host.Step();

        // Only player2 is credited: its gold rises from 75 to 100 and it gains one kill, while the
        // first player gets nothing; the next spawn is about 30 s away.
        Assert.Equal(1f, game.enemiesDefeatedThisWave);
        Assert.Equal(100, gold.gold);
        Assert.Equal(1, kills.kills);
        Assert.Equal(0, scene.player.GetComponent<ShipGoldController>().gold);
        Assert.Equal(0, scene.player.GetComponent<KillCounterScript>().kills);
        Assert.Equal(new[] { "sank" }, enemy.GetComponent<Animator>().triggers);
        Assert.Single(GameObject.FindGameObjectsWithTag("Sunken Enemy"));
        Assert.InRange(game.nextSpawnTime - Time.time, 29.9f, 30f);
        Assert.Equal(("100", "1", "1", "Player 2"), (goldText.text, scoreText.text, killLabel.number.text, nameLabel.name.text));
        Assert.All(coins.images, image => Assert.True(image.enabled));

        // A second later the enemy is destroyed and the counters are unchanged, so the credit was
        // given once.
        Host.Run(1f);
        Assert.True(enemy == null);
        Assert.Equal(1f, game.enemiesDefeatedThisWave);
        Assert.Equal(100, gold.gold);
    }
}

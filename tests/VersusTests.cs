/*
 * Runs versus mode end to end with two ships. Each ship's death controller is swapped for a versus
 * ship component worth 50 gold. The start panel then sets the player count, the score target and
 * the names before one ship sinks the other twice. The test checks that the player count stops at
 * 4 and at 2, and that each sink credits a kill and gold to the shooter. It also checks that a
 * sunk ship returns at a spawn point after the delay, and that the second kill ends the match.
 */
using UnityEngine;
using Xunit;

// Versus.
public class VersusTests : TestScene
{
    [Fact]
    public void SunkShipPaysItsLastHitterRespawnsAndTheFirstToTheScoreWins()
    {
        BattleScene scene = Battle();
        GameControllerScript game = scene.game;
        game.isVersus = true;
        GameObject anne = scene.player;
        GameObject mary = SecondPlayer(scene, -2f, 0f);
        foreach (GameObject ship in new[] { anne, mary })
        {
            Object.Destroy(ship.GetComponent<PlayerDieController>());
            // Each sink should pay the shooter this goldValue of 50, which the gold checks below
            // rely on.
            Add<VersusModeShipScript>(ship, v => { v.shipHealthController = ship.GetComponent<ShipHealthController>(); v.goldValue = 50; });
        }
        VersusModeControllerScript versus = Widgets(Add<VersusModeControllerScript>(Make("Versus"), v =>
        {
            v.gameController = game;
            v.spawnDelay = 3;
            v.scoreToPlayTo = 5;
        }));
        VersusStartPanelScript start = Widgets(Add<VersusStartPanelScript>(Make("Versus Start Panel"), p =>
        {
            p.versusModeScript = versus;
            p.player1 = anne;
            p.player2 = mary;
            p.player3 = Add<ShipHealthController>(Make("Player 3")).gameObject;
            p.player4 = Add<ShipHealthController>(Make("Player 4")).gameObject;
        }));
        start.player3.SetActive(false);
        start.player4.SetActive(false);
        // One step lets the new components start before the panel methods are called.
        Host.Step();

        // Two adds take the count from 2 to 4, where the right tick turns non-interactable and the
        // fourth panel shows.
        start.AddPlayer();
        start.AddPlayer();
        Host.Step();
        Assert.False(start.rightPlayerNumberTick.interactable);
        Assert.True(start.player4Panel.active);
        start.RemovePlayer();
        start.RemovePlayer();
        // After three decrements the label reads 2, and InitializeVersusModeScript copies that
        // over the controller's 5.
        start.RemoveScore();
        start.RemoveScore();
        start.RemoveScore();
        Host.Step();
        Assert.False(start.leftPlayerNumberTick.interactable);
        Assert.False(start.player3Panel.active);
        Assert.Equal(("2", "2"), (start.playersNumberLabel.text, start.scoreToPlayLabel.text));
        start.player1Name.text = "Anne";
        start.player2Name.text = "Mary";
        start.InitializeVersusModeScript();
        Assert.Equal(2, versus.scoreToPlayTo);

        ShipHealthController anneHealth = anne.GetComponent<ShipHealthController>();
        for (int round = 1; round <= 2; round++)
        {
            // Anne sits 2 units from Mary with only 10 HP, so one volley of Mary's right cannons
            // is expected to sink her.
            anne.transform.position = mary.transform.position + new Vector3(2f, 0f, 0f);
            anneHealth.currentHP = 10f;
            mary.GetComponent<ShipCannonController>().FireRightCannons();
            RunUntil(() => !anne.active || versus.isGameOver, 2f);
            Host.Step();
            Assert.Equal(round, mary.GetComponent<KillCounterScript>().kills);
            // Gold adds up per sink: 50 after round one, 100 after round two.
            Assert.Equal(50 * round, mary.GetComponent<ShipGoldController>().gold);
            if (round == 1)
            {
                Assert.False(anne.active);
                // 3.1 is just past the spawn delay of 3, so Anne should be back with 100 HP and no
                // gold.
                Host.Run(3.1f);
                Assert.True(anne.active);
                Assert.Equal((100f, false, 0), (anneHealth.currentHP, anneHealth.isDead, anne.GetComponent<ShipGoldController>().gold));
                Assert.Contains(game.spawnPoints, p => Vector3.Distance(p.position, anne.transform.position) < 0.5f);
            }
        }
        // The second kill reaches the target of 2, and the win text uses the name typed into the
        // panel.
        Assert.Equal("Mary wins!", versus.winText.text);
        Assert.True(versus.winVersusPanel.active);
        Assert.Equal(0f, Time.timeScale);
    }
}

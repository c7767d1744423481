/*
 * Covers the port panel. Sailing into the port's trigger opens it and pauses the game. Each
 * upgrade or repair takes gold, changes the ship, and refreshes labels and button states on the
 * next frame. PortPanel builds a closed panel with blank widgets, and AssignShip points it at
 * player 1's controllers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Port and upgrades.
public class PortTests : TestScene
{
    [Fact]
    public void TouchingThePortOpensThePanelAndUpgradesTakeTheirCostUpToMax()
    {
        BattleScene scene = Battle();
        PortPanelScript panel = PortPanel(scene.game);
        panel.AssignShip(scene.player);
        GameObject port = Make("Port");
        port.transform.position = new Vector3(0f, 2f, 0f);
        // The port is a trigger circle at (0,2), which the ship, sailing north, reaches within
        // three seconds.
        BattleScene.Circle(port, 1f, true);
        PortScript portScript = Add<PortScript>(port, p => p.portPanel = panel.gameObject);
        ShipGoldController gold = scene.player.GetComponent<ShipGoldController>();
        ShipCannonController cannons = scene.player.GetComponent<ShipCannonController>();
        ShipHealthController health = scene.player.GetComponent<ShipHealthController>();
        // 120 gold covers the 50-gold range upgrade but not the next one.
        gold.gold = 120;

        RunUntil(() => panel.gameObject.active, 3f);
        Assert.Equal(0f, Time.timeScale);
        Host.Step();
        Assert.Equal(("Gold: 120", "50", "0", "Player 1"), (panel.goldAmountTitle.text, panel.rangeCostLabel.text, panel.rangeLevelLabel.text, panel.panelTitle.text));
        // Repair stays disabled while the ship is undamaged.
        Assert.Equal((true, false), (panel.upgradeRangeButton.interactable, panel.repairButton.interactable));

        panel.UpgradeRange();
        Host.Step();
        // Trace: 120 - 50 = 70 gold, range 5, the next level costs 100, so the button greys out.
        Assert.Equal((70, 5f, "100", "1"), (gold.gold, cannons.range, panel.rangeCostLabel.text, panel.rangeLevelLabel.text));
        // One of the three cannon icons lights per range level.
        Assert.Equal(new[] { Color.yellow, Color.gray, Color.gray }, panel.cannonIcons.Select(i => i.color));
        Assert.False(panel.upgradeRangeButton.interactable);

        gold.gold = 1000;
        panel.UpgradeReload();
        panel.UpgradeArmor();
        panel.UpgradeSpeed();
        // 1000 - 150 = 850 after the other three upgrades; armor raises both max and current HP to
        // 125.
        Assert.Equal((850, 1.6f, 125f, 125f), (gold.gold, cannons.reloadTime, health.maxHP, health.currentHP));
        Assert.Equal(0.025f, scene.player.GetComponent<ShipSpeedController>().speed);
        panel.UpgradeRange();
        panel.UpgradeRange();
        panel.UpgradeRange();
        Host.Step();
        // 850 - 100 - 150 = 600: the third call at level 3 takes nothing and range stays at 7.
        Assert.Equal((600, 7f, "3 (Max)", "N/A"), (gold.gold, cannons.range, panel.rangeLevelLabel.text, panel.rangeCostLabel.text));
        Assert.False(panel.upgradeRangeButton.interactable);

        health.TakeDamage(20f);
        Host.Step();
        // 20 damage prices repair at 200 gold, and repair restores full HP: 600 - 200 = 400.
        Assert.Equal(("200", true), (panel.repairCostLabel.text, panel.repairButton.interactable));
        panel.RepairShip();
        Assert.Equal((400, 125f), (gold.gold, health.currentHP));

        AudioClip chime = new AudioClip();
        panel.playSound(chime);
        // playSound loads the clip into the panel's audio source and plays it.
        Assert.True(panel.audioSource.clip == chime && panel.audioSource.isPlaying);
        portScript.ClosePortPanel();
        // Closing through the port script hides the panel and resumes time.
        Assert.Equal((false, 1f), (panel.gameObject.active, Time.timeScale));
    }

    [Fact]
    public void RepairIsBlockedInSurvival()
    {
        BattleScene scene = Battle();
        scene.game.isSurvival = true;
        PortPanelScript panel = PortPanel(scene.game);
        panel.AssignShip(scene.player);
        // The block panel starts hidden; opening the panel in survival must show it and disable
        // repair despite gold and damage.
        panel.blockRepairPanel.SetActive(false);
        scene.player.GetComponent<ShipGoldController>().gold = 1000;
        scene.player.GetComponent<ShipHealthController>().TakeDamage(10f);

        panel.gameObject.SetActive(true);
        Host.Step();
        Assert.True(panel.blockRepairPanel.active);
        Assert.False(panel.repairButton.interactable);
    }
}

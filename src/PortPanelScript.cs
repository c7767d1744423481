/*
 * Drives the port's upgrade and repair panel for whichever ship AssignShip last bound. Every frame
 * Update redraws the panel from the ship's controllers in a fixed order: icons go gray, labels and
 * costs are rewritten, earned upgrade icons turn yellow, buttons are enabled by level cap and
 * gold, and the repair blocker is shown in survival mode. The button handlers only forward to the
 * ship's controllers, so a purchase shows up in the next frame's redraw. The controller fields
 * must be set before the first Update, either by AssignShip or in the inspector, because every
 * step reads them.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PortPanelScript : MonoBehaviour
{
    public TextMeshProUGUI killsNumber;
    public TextMeshProUGUI rangeLevelLabel;
    public TextMeshProUGUI rangeCostLabel;
    public TextMeshProUGUI reloadLevelLabel;
    public TextMeshProUGUI reloadCostLabel;
    public TextMeshProUGUI armorLevelLabel;
    public TextMeshProUGUI armorCostLabel;
    public TextMeshProUGUI speedLevelLabel;
    public TextMeshProUGUI speedCostLabel;
    public TextMeshProUGUI repairCostLabel;
    public TextMeshProUGUI panelTitle;
    public TextMeshProUGUI goldAmountTitle;

    public Button upgradeRangeButton;
    public Button upgradeReloadButton;
    public Button upgradeArmorButton;
    public Button upgradeSpeedButton;
    public Button repairButton;

    public ShipGoldController shipGold;
    public ShipCannonController shipCannonController;
    public ShipHealthController shipHealthController;
    public ShipSpeedController shipSpeedController;
    public CoinPanelScript coinPanelScript;
    public KillCounterScript killCounter;

    /// <summary>
    /// Each icon row is indexed by an upgrade count that runs from 0 to 3, so every array needs at
    /// least three entries.
    /// </summary>
    public Image[] cannonIcons;
    public Image[] cannonballIcons;
    public Image[] shieldIcons;
    public Image[] wheelIcons;

    public AudioSource audioSource;
    public AudioClip panelSound;
    public GameControllerScript gameController;

    /// <summary>
    /// Overlay that ProcessSurvivalPanel switches on while survival mode is active.
    /// </summary>
    public GameObject blockRepairPanel;

    
    void Start()
    {

    }

    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // ClearIcons must run before UpdateIcons. Graying every icon first lets the yellow pass
        // mark only the earned ones, so icons left yellow by a previously assigned ship go back to
        // gray.
        ClearIcons();
        UpdateLabels();
        UpdateIcons();
        EnableButtons();
        ProcessSurvivalPanel();
    }

    private void ClearIcons()
    {
        foreach (Image icon in cannonIcons)
        {
            icon.color = Color.gray;
        }
        foreach (Image icon in cannonballIcons)
        {
            icon.color = Color.gray;
        }
        foreach (Image icon in shieldIcons)
        {
            icon.color = Color.gray;
        }
        foreach (Image icon in wheelIcons)
        {
            icon.color = Color.gray;
        }
    }

    private void UpdateLabels()
    {
        killsNumber.SetText(killCounter.kills.ToString());
        goldAmountTitle.SetText("Gold: " + shipGold.gold.ToString());

        //Range Label
        if (shipCannonController.rangeUpgradeLevel < 3)
        {
            // The cost array is indexed by the current level, so the label shows the price of the
            // next upgrade. With costs {100, 250, 500} and level 1 it reads 250. The level label
            // shows the count field rather than the level.
            int rangeUpgradeCost = shipCannonController.rangeUpgradeCost[shipCannonController.rangeUpgradeLevel];
            rangeCostLabel.SetText(rangeUpgradeCost.ToString());
            rangeLevelLabel.SetText(shipCannonController.rangeUpgradeCount.ToString());
        }
        else
        {
            // At level 3 the cost array has no next entry to read, so fixed text is shown instead.
            rangeLevelLabel.SetText("3 (Max)");
            rangeCostLabel.SetText("N/A");
        }
        //Reload Label
        if (shipCannonController.reloadUpgradeLevel < 3)
        {
            int reloadUpgradeCost = shipCannonController.reloadUpgradeCost[shipCannonController.reloadUpgradeLevel];
            reloadCostLabel.SetText(reloadUpgradeCost.ToString());
            reloadLevelLabel.SetText(shipCannonController.reloadUpgradeCount.ToString());
        }
        else
        {
            reloadLevelLabel.SetText("3 (Max)");
            reloadCostLabel.SetText("N/A");
        }
        //Health Label
        if (shipHealthController.healthUpgradeLevel < 3)
        {
            int healthUpgradeCost = shipHealthController.healthUpgradeCost[shipHealthController.healthUpgradeLevel];
            armorCostLabel.SetText(healthUpgradeCost.ToString());
            armorLevelLabel.SetText(shipHealthController.healthUpgradeCount.ToString());
        }
        else
        {
            armorLevelLabel.SetText("3 (Max)");
            armorCostLabel.SetText("N/A");
        }
        //Speed Label
        if (shipSpeedController.speedUpgradeLevel < 3)
        {
            int speedUpgradeCost = shipSpeedController.speedUpgradeCost[shipSpeedController.speedUpgradeLevel];
            speedCostLabel.SetText(speedUpgradeCost.ToString());
            speedLevelLabel.SetText(shipSpeedController.speedUpgradeCount.ToString());
        }
        else
        {
            speedLevelLabel.SetText("3 (Max)");
            speedCostLabel.SetText("N/A");
        }
        //Repair
        repairCostLabel.SetText(shipHealthController.repairCost.ToString());
    }

    private void UpdateIcons()
    {
        // The count indexes the icon array directly, so a count of 2 lights icons 0 and 1.
        for (int i = 0; i < shipCannonController.rangeUpgradeCount; i++)
        {
            cannonIcons[i].color = Color.yellow;
        }
        for (int i = 0; i < shipCannonController.reloadUpgradeCount; i++)
        {
            cannonballIcons[i].color = Color.yellow;
        }
        for (int i = 0; i < shipHealthController.healthUpgradeCount; i++)
        {
            shieldIcons[i].color = Color.yellow;
        }
        for (int i = 0; i < shipSpeedController.speedUpgradeCount; i++)
        {
            wheelIcons[i].color = Color.yellow;
        }
    }

    private void EnableButtons()
    {
        //Enable Armor Button
        if (shipHealthController.healthUpgradeCount < 3)
        {
            if (shipGold.gold >= shipHealthController.healthUpgradeCost[shipHealthController.healthUpgradeLevel])
            {
                upgradeArmorButton.interactable = true;
            }
            else
            {
                upgradeArmorButton.interactable = false;
            }
        }
        else
        {
            upgradeArmorButton.interactable = false;
        }
        //Enable Range Button
        if (shipCannonController.rangeUpgradeCount < 3)
        {
            if (shipGold.gold >= shipCannonController.rangeUpgradeCost[shipCannonController.rangeUpgradeLevel])
            {
                upgradeRangeButton.interactable = true;
            }
            else
            {
                upgradeRangeButton.interactable = false;
            }
        }
        else
        {
            upgradeRangeButton.interactable = false;
        }
        //Enable Reload Button
        if (shipCannonController.reloadUpgradeCount < 3)
        {
            if (shipGold.gold >= shipCannonController.reloadUpgradeCost[shipCannonController.reloadUpgradeLevel])
            {
                upgradeReloadButton.interactable = true;
            }
            else
            {
                upgradeReloadButton.interactable = false;
            }
        }
        else
        {
            upgradeReloadButton.interactable = false;
        }
        //Enable Speed Button
        if (shipSpeedController.speedUpgradeCount < 3)
        {
            if (shipGold.gold >= shipSpeedController.speedUpgradeCost[shipSpeedController.speedUpgradeLevel])
            {
                upgradeSpeedButton.interactable = true;
            }
            else
            {
                upgradeSpeedButton.interactable = false;
            }
        }
        else
        {
            upgradeSpeedButton.interactable = false;
        }
        //Enable Repair Button
        if (shipHealthController.repairCost > 0)
        {
            if (shipGold.gold >= shipHealthController.repairCost && gameController.isSurvival == false)
            {
                repairButton.interactable = true;
            }
            else
            {
                repairButton.interactable = false;
            }
        }
        else
        {
            repairButton.interactable = false;
        }
    }

    /// <summary>
    /// Rebinds the panel to a ship by fetching its controllers from the given object. The kill
    /// counter and the coin panel's gold source are switched as well, so every label follows the
    /// new ship.
    /// </summary>
    public void AssignShip(GameObject ship)
    {
        shipGold = ship.GetComponent<ShipGoldController>();
        shipCannonController = ship.GetComponent<ShipCannonController>();
        shipHealthController = ship.GetComponent<ShipHealthController>();
        shipSpeedController = ship.GetComponent<ShipSpeedController>();
        panelTitle.SetText(shipHealthController.shipName);

        coinPanelScript.goldController = ship.GetComponent<ShipGoldController>();
        killCounter = ship.GetComponent<KillCounterScript>();
    }

    /// <summary>
    /// Replaces the source's clip, so a sound that is still playing is cut off and the new one
    /// starts.
    /// </summary>
    public void playSound(AudioClip sound)
    {
        audioSource.clip = sound;
        audioSource.Play();
    }

    /// <summary>
    /// Only ever turns the repair blocker on. Outside survival mode it returns without changing the
    /// blocker's state.
    /// </summary>
    public void ProcessSurvivalPanel()
    {
        if (gameController.isSurvival == true)
        {
            blockRepairPanel.SetActive(true);

        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// The upgrade and repair handlers forward straight to the ship's controllers. They rely on
    /// EnableButtons to disable the button when gold is short or the stat is maxed.
    /// </summary>
    public void UpgradeRange()
    {
        shipCannonController.upgradeRange();
    }

    public void UpgradeReload()
    {
        shipCannonController.upgradeReload();
    }

    public void UpgradeArmor()
    {
        shipHealthController.upgradeHealth();
    }

    public void UpgradeSpeed()
    {
        shipSpeedController.UpgradeSpeed();
    }

    public void RepairShip()
    {
        shipHealthController.RepairShip();
    }



}

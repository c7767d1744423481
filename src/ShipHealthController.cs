/*
 * Tracks a ship's hit points, shows a damage sprite for the current HP band, and spawns one
 * explosion when HP first reaches zero. It also prices and applies repairs and armor upgrades.
 * Update refreshes the sprite, death state and repair cost every frame, so the cost on the port
 * panel follows damage as it happens.
 */
using UnityEngine;

public class ShipHealthController : MonoBehaviour
{
    public string shipName;
    public Sprite[] sprites;
    public SpriteRenderer spriteRenderer;
    public ShipGoldController goldController;

    public float currentHP;
    public float maxHP;
    public bool isDead;
    public GameObject explosionVFX;
    public int[] healthUpgradeCost;
    public int[] healthUpgrade;
    public int healthUpgradeLevel;
    public int healthUpgradeCount;
    public float repairCost;

    void Start()
    {
        goldController = GetComponent<ShipGoldController>();
        // The upgrade level starts at zero whatever the inspector holds.
        healthUpgradeLevel = 0;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateSprite();
        CheckHP();
        SetRepairCost();
    }

    public void TakeDamage(float damage)
    {
        currentHP -= damage;

    }

    public void UpdateSprite()
    {
        // Later checks override earlier ones, so at 20 of 100 HP the sprite ends on sprites[2]. At
        // exactly half HP the first two checks both fail and the previous sprite stays.
        if (currentHP > (0.5*maxHP))
        {
            spriteRenderer.sprite = sprites[0];
        }
        if (currentHP < (0.5 * maxHP))
        {
            spriteRenderer.sprite = sprites[1];
        }
        if (currentHP < (0.25 * maxHP))
        {
            spriteRenderer.sprite = sprites[2];
        }
        if (currentHP < (0) || currentHP == 0)
        {
            spriteRenderer.sprite = sprites[3];
        }
    }

    public void CheckHP()
    {
        // isDead latches, so the explosion spawns only once no matter how long HP stays at or
        // below zero.
        if (currentHP < 0 && isDead == false || currentHP == 0 && isDead == false)
        {
            isDead = true;
            Instantiate(explosionVFX, new Vector3(transform.position.x, transform.position.y, transform.position.z - 1), transform.rotation);
        }
    }

    public void upgradeHealth()
    {
        if (healthUpgradeLevel < 3)
        {
            goldController.LoseGold(healthUpgradeCost[healthUpgradeLevel]);
            maxHP = healthUpgrade[healthUpgradeLevel];
            // An armor upgrade also heals the ship fully to the new maximum.
            currentHP = maxHP;
            healthUpgradeLevel++;
            healthUpgradeCount++;
        }
    }

    private void SetRepairCost()
    {
        // For example, maxHP 100 and currentHP 62.5 give a cost of 375.
        repairCost = (maxHP - currentHP) * 10;
    }

    public void RepairShip()
    {
        // The float cost is truncated to an int before it is paid.
        goldController.LoseGold((int)repairCost);
        currentHP = maxHP;
    }

    public void RepairShipFree()
    {
        currentHP = maxHP;
    }

    public void SetName(string name)
    {
        shipName = name;
    }
}

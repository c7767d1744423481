/*
 * Fires a ship's two broadsides and sells range and reload upgrades. Each frame Update first
 * recomputes whether each side has reloaded, then fires any side whose input button is held and
 * whose reload time has passed. Firing spawns a muzzle effect and a projectile that carries the
 * current range and the firing ship. It then pushes that side's next fire time forward by
 * reloadTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipCannonController : MonoBehaviour
{
    public Transform rightShotSpawn;
    public Transform leftShotSpawn;
    public GameObject ammo;
    public GameObject shot;
    public GameObject cannonVFX;
    public ShipGoldController goldController;
    public float reloadTime;
    public float nextRightFireTime;
    public float nextLeftFireTime;
    public float range;
    public int rangeUpgradeLevel;
    public int rangeUpgradeCount;
    public int reloadUpgradeLevel;
    public int reloadUpgradeCount;
    public float[] rangeUpgrade;
    public int[] rangeUpgradeCost;
    public float[] reloadUpgrade;
    public int[] reloadUpgradeCost;

    public string firePortInput;
    public string fireSBInput;

    /// <summary>
    /// These flags are written every frame from the fire times for UI scripts such as the right
    /// cannon button disabler. Firing rechecks the time itself rather than reading them.
    /// </summary>
    public bool leftCannonArmed;
    public bool rightCannonArmed;

    void Start()
    {
        goldController = GetComponent<ShipGoldController>();
    }

    void Update()
    {
        if (Time.time > nextRightFireTime)
        {
            rightCannonArmed = true;
        }
        else
        {
            rightCannonArmed = false;
        }
        if (Time.time > nextLeftFireTime)
        {
            leftCannonArmed = true;
        }
        else
        {
            leftCannonArmed = false;
        }


        if (Input.GetButton(fireSBInput) && Time.time > nextRightFireTime)
        {
            FireRightCannons();
        }
        if (Input.GetButton(firePortInput) && Time.time > nextLeftFireTime)
        {
            FireLeftCannons();
        }
    }

    public void FireRightCannons()
    {
        // The effect is placed one unit lower in z than the spawn point, while the projectile uses
        // the spawn point unchanged.
        Instantiate(cannonVFX, new Vector3(rightShotSpawn.position.x, rightShotSpawn.position.y, rightShotSpawn.position.z - 1), rightShotSpawn.rotation);
        shot = Instantiate(ammo, rightShotSpawn.position, rightShotSpawn.rotation);
        shot.GetComponent<CannonballScript>().range = this.range;
        shot.GetComponent<CannonballScript>().parentShip = this.gameObject;
        // With reloadTime 2 and a shot at time 10, this side can fire again only after time 12.
        nextRightFireTime = Time.time + reloadTime;
    }

    public void FireLeftCannons()
    {
        Instantiate(cannonVFX, new Vector3(leftShotSpawn.position.x, leftShotSpawn.position.y, leftShotSpawn.position.z - 1), leftShotSpawn.rotation);
        shot = Instantiate(ammo, leftShotSpawn.position, leftShotSpawn.rotation);
        shot.GetComponent<CannonballScript>().range = this.range;
        shot.GetComponent<CannonballScript>().parentShip = this.gameObject;
        nextLeftFireTime = Time.time + reloadTime;
    }


    /// <summary>
    /// Spends the cost for the current level and applies that level's range, so each array needs
    /// three entries. At level 3 nothing happens. Gold is not checked here.
    /// </summary>
    public void upgradeRange()
    {
        if (rangeUpgradeLevel < 3)
        {
            goldController.LoseGold(rangeUpgradeCost[rangeUpgradeLevel]);
            range = rangeUpgrade[rangeUpgradeLevel];
            rangeUpgradeLevel++;
            rangeUpgradeCount++;

        }
    }

    /// <summary>
    /// A new reload time applies only to later shots. A fire time that is already scheduled is not
    /// recomputed.
    /// </summary>
    public void upgradeReload()
    {
        if (reloadUpgradeLevel < 3)
        {
            goldController.LoseGold(reloadUpgradeCost[reloadUpgradeLevel]);
            reloadTime = reloadUpgrade[reloadUpgradeLevel];
            reloadUpgradeLevel++;
            reloadUpgradeCount++;
        }
    }

    
}

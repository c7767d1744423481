using UnityEngine;

/// <summary>
/// Handles one ship's death in versus mode: pays the last attacker gold, adds a kill to it and
/// leaves remains behind.
/// </summary>
public class VersusModeShipScript : MonoBehaviour
{
    // Player information
    public ShipHealthController shipHealthController;
    ShipGoldController playerGold;

    // Controllers
    public VersusModeControllerScript versusController;

    // VFX and Audio
    public GameObject lastHitBy;
    public GameObject remainsVFX;

    // Bool to figure out when to drop VFX and pay players
    public bool isCalled;

    // Rewards
    public int goldValue;

    // Waiting
    public int spawnDelay;

    public GameObject player;



    // Start is called before the first frame update
    void Start()
    {
        lastHitBy = null;
        isCalled =  false;
        player = this.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // The gold target follows lastHitBy each frame, so the payout goes to whoever hit last
        // before death.
        if (lastHitBy != null)
        {
            playerGold = lastHitBy.GetComponent<ShipGoldController>();
        }
        
        // isCalled makes the payout run once per death until the respawn clears it.
        if (shipHealthController.isDead && !isCalled)
        {
            isCalled = true;
            if (playerGold != null)
            {
                playerGold.AddGold(goldValue);
            }

            // A killer without KillCounterScript still gets gold but no kill.
            if (lastHitBy != null && lastHitBy.GetComponent<KillCounterScript>() != null)
            {
                lastHitBy.GetComponent<KillCounterScript>().addKill();
            }

            if (remainsVFX != null)
            {
                Instantiate(remainsVFX, transform.position, transform.rotation);
            }
        }
        

    }
    
}

/*
 * Gives each enemy ship random stats within inspector ranges when it starts. Each stat has its own
 * toggle, and the stats are applied in the order health, reload, speed.
 */
using UnityEngine;

public class EnemyIndividualizerScript : MonoBehaviour
{
    public ShipHealthController healthController;
    public EnemyCannonScript cannonController1;
    public EnemyCannonScript cannonController2;
    public EnemyShipController shipController;

    public float healthMin;
    public float healthMax;

    public float speedMin;
    public float speedMax;

    public float reloadMin;
    public float reloadMax;

    public bool individualizeSpeed;
    public bool individualizeHealth;
    public bool individualizeReloadSpeed;
    // Start is called before the first frame update
    void Start()
    {
        if (individualizeHealth){
            IndividualizeHealth();
        }
        if (individualizeReloadSpeed){
            IndividualizeReloadSpeed();
        }
        if (individualizeSpeed){
            IndividualizeSpeed();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void IndividualizeSpeed(){
        // Float Random.Range includes both ends: speedMin 1 and speedMax 2 give any speed from 1
        // to 2.
        shipController.speed = UnityEngine.Random.Range(speedMin, speedMax);
    }

    void IndividualizeHealth(){
        float rand = UnityEngine.Random.Range(healthMin, healthMax);
        healthController.maxHP = rand;
        // Both HP values get the same roll so the ship starts at full health.
        healthController.currentHP = rand;
    }

    
    void IndividualizeReloadSpeed(){
        float rand = UnityEngine.Random.Range(reloadMin, reloadMax);
        // Both cannons share one roll, so they reload in step. Both must be assigned when this
        // toggle is on.
        cannonController1.reloadTime = rand;
        cannonController2.reloadTime = rand;
    }
}

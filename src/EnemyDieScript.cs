/*
 * Handles an enemy ship's sinking once. Each frame it watches the health flag. On death it plays
 * the sank trigger, counts the defeat for the wave, pays and credits the last hitter, leaves
 * remains and resets the spawn delay.
 */
using UnityEngine;

public class EnemyDieScript : MonoBehaviour
{
    public ShipHealthController shipHealthController;
    private ShipGoldController playerGold;

    public GameControllerScript gameController;

    public GameObject lastHitBy;

    public GameObject remainsVFX;

    public bool isCalled;

    public int goldValue;

    public Animator animator;

    public bool destroyOnDeath;

    // Start is called before the first frame update
    void Start()
    {
        gameController = GameObject.FindGameObjectWithTag("Game Controller").GetComponent<GameControllerScript>();

        // Credit defaults to the Player-tagged object, and CannonballScript overwrites lastHitBy
        // on each hit.
        lastHitBy = GameObject.FindGameObjectWithTag("Player");

        isCalled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (lastHitBy != null){
            // This is only reassigned while lastHitBy exists. A hitter without a
            // ShipGoldController yields null, so it gets no gold.
            playerGold = lastHitBy.GetComponent<ShipGoldController>();
        }

        if (shipHealthController.isDead && !isCalled){
            // Set first so later frames skip this block even though isDead stays true.
            isCalled = true;
            animator.SetTrigger("sank");
            gameController.enemiesDefeatedThisWave += 1;
            if (playerGold != null){
            playerGold.AddGold(goldValue);
            }
            if (lastHitBy != null && lastHitBy.GetComponent<KillCounterScript>() != null){
                lastHitBy.GetComponent<KillCounterScript>().addKill();
            } 
            if (remainsVFX != null){
                Instantiate(remainsVFX, transform.position, transform.rotation);
            }
            if (gameController != null){
                gameController.ResetSpawnDelay();
            }
            if (destroyOnDeath){
                // The object is removed one second later, which gives the sank animation time to
                // play.
                Destroy(gameObject, 1);
            }
        }
    }
}

/*
 * Applies difficulty presets to one enemy ship in both Awake and Start, and keeps cannon reload
 * pinned to the preset every frame. Awake runs before any Start, so health and speed are in place
 * early. Start repeats the same work after gathering cannons from this object and its children.
 * Because Update rewrites reloadTime every frame under easy or hard, reload values set by other
 * scripts do not last under those difficulties.
 */
using UnityEngine;

/// <summary>
/// Sets enemy health, speed and cannon reload from the game's difficulty. Other difficulty values
/// leave health, speed and reload as set in the inspector.
/// </summary>
public class EnemyDifficultyAdjustmentController : MonoBehaviour
{

    public ShipHealthController healthController;

    public float easyHealth;
    public float hardHealth;

    public float easySpeed;
    public float hardSpeed;

    public float easyCannonReload;
    public float hardCannonReload;

    public GameControllerScript gameController;

    public EnemyShipController shipController;

    public EnemyCannonScript[] cannons;
    // Start is called before the first frame update
    void Start()
    {
        gameController = GameObject.FindGameObjectWithTag("Game Controller").GetComponent<GameControllerScript>();

        // GetComponentsInChildren also includes a cannon on this object itself and, by default,
        // skips inactive children.
        cannons = gameObject.GetComponentsInChildren<EnemyCannonScript>();
        
        if (gameController){
            if (gameController.difficulty == Difficulty.easy){
                // currentHP and maxHP are set together so the ship starts at full health. Example:
                // with easyHealth 40, both become 40.
                healthController.currentHP = easyHealth;
                healthController.maxHP = easyHealth;
                shipController.speed = easySpeed;
                foreach (EnemyCannonScript cannon in cannons)
                {
                    cannon.reloadTime = easyCannonReload; 
                }
            }
            if (gameController.difficulty == Difficulty.hard){
                healthController.currentHP = hardHealth;
                healthController.maxHP = hardHealth;
                shipController.speed = hardSpeed;
                foreach (EnemyCannonScript cannon in cannons)
                {
                    cannon.reloadTime = hardCannonReload; 
                }
            }
        }
        
    }

    void Awake()
    {
        // At this point cannons still holds the array assigned in the inspector, because Start
        // fills it later from the children.
        gameController = GameObject.FindGameObjectWithTag("Game Controller").GetComponent<GameControllerScript>();
        
        if (gameController){
            if (gameController.difficulty == Difficulty.easy){
                healthController.currentHP = easyHealth;
                healthController.maxHP = easyHealth;
                shipController.speed = easySpeed;
                foreach (EnemyCannonScript cannon in cannons)
                {
                    cannon.reloadTime = easyCannonReload; 
                }
            }
            if (gameController.difficulty == Difficulty.hard){
                healthController.currentHP = hardHealth;
                healthController.maxHP = hardHealth;
                shipController.speed = hardSpeed;
                foreach (EnemyCannonScript cannon in cannons)
                {
                    cannon.reloadTime = hardCannonReload; 
                }
            }
        }   
    }



    // Update is called once per frame
    void Update()
    {

        // Only reload is reapplied here, so health and speed can change freely after spawn.
        if (gameController){
            if (gameController.difficulty == Difficulty.easy){
                foreach (EnemyCannonScript cannon in cannons)
                {
                    cannon.reloadTime = easyCannonReload; 
                }
            }
          
            if (gameController.difficulty == Difficulty.hard){
                foreach (EnemyCannonScript cannon in cannons)
                {
                    cannon.reloadTime = hardCannonReload; 
                }
            }
        
        }
    }
}

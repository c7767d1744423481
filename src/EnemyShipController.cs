/*
 * Steers and moves an enemy ship each physics step. FixedUpdate picks one behaviour in fixed
 * priority: a sunk ship does nothing, a ship flagged stuck by StuckFixer spins, and a ship with a
 * blocked sensor turns. A ship within followRangeMax circles for a broadside, and a more distant
 * one turns toward the nearest player. Each moving branch ends in ProcessForwardMovement, which
 * maps heading to a compass direction, looks up its point of sail in the game controller to set
 * speed, then moves and clamps the ship. EnemyNavigationScript supplies the sensor flags.
 */
using UnityEngine;
using System.Linq;
using System;




public class EnemyShipController : MonoBehaviour
{
    //ship speed and turn speed.
    public float followRangeMin;
    public float followRangeMax;
    public float currentSpeed;
    public float speed;
    public float turnSpeed;
    public float evasiveAngle;
    public float screenFixNudgeFactor;

    public float straightenUpMargin;
    public float turnDirection;
    public float stuckMargin;
    public GameObject player;

    public Transform northMarker;

    public GameControllerScript gameController;

    public Direction shipDirection;
    public sailingPoint shipPoint; 

    public bool isObstructedBoth;

    public bool isObstructedPort;
    public bool isObstructedStarboard;

    public ShipHealthController shipHealthController;

    public float randomSpeedMin;
    public float randomSpeedMax;   

    public Rigidbody2D body;

    public Transform leftShotSpawn;
    public Transform rightShotSpawn;
//detect when the ship is ready to fire.

    public bool attacking;
    public bool hasEvasiveDirection;
    public bool isLinedUp;
    public bool isStuck;
    private Vector3 lastPosition;
    private Vector3 currentPosition;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        transform.up = player.transform.position - transform.position;
        gameController = GameObject.FindGameObjectWithTag("Game Controller").GetComponent<GameControllerScript>();
        northMarker = GameObject.FindGameObjectWithTag("North Marker").GetComponent<Transform>();
        lastPosition = transform.position;
        // StuckFixer first runs two seconds in, then every seven seconds, so once isStuck is set
        // it holds for a whole seven-second window.
        InvokeRepeating("StuckFixer", 2.0f, 7.0f);
    }

    void FixedUpdate(){

        northMarker = GameObject.FindGameObjectWithTag("North Marker").GetComponent<Transform>();
        gameController = GameObject.FindGameObjectWithTag("Game Controller").GetComponent<GameControllerScript>();
        // This needs at least one Player-tagged object, since Min on an empty array throws.
        player = GetNearestPlayer();
        float distToPlayer = Vector3.Distance(transform.position, player.transform.position);
        

        if (shipHealthController.isDead){
            return; //No need to do anything past this point if the ship has sunk.
        }
        if (isStuck){
            transform.Rotate(new Vector3(0, 0, 1), evasiveAngle);
            ProcessForwardMovement();
            return;
        }

        if (isObstructedPort || isObstructedStarboard){
            EvasiveRotate();
            ProcessForwardMovement();
            return;
        }

        // At exactly followRangeMax neither range branch runs, so the ship neither turns nor moves
        // for that step.
        if (distToPlayer < followRangeMax){
            RotateForBroadside();
            ProcessForwardMovement();
            return;
        }

        if (distToPlayer > followRangeMax){
            attacking = false;
            isLinedUp = false;
            RotateTowardsPlayer();
            ProcessForwardMovement();
            return;
        }       
    }

    void ProcessForwardMovement(){
        DetermineDirection();
        DetermineSpeed(); 
        Move();    
    }

   

    void RotateTowardsPlayer(){
        Vector3 target = player.transform.position - transform.position;
        transform.up = Vector3.Slerp(transform.up, target, turnSpeed);
    }

    void RotateAwayFromPlayer(){
        Vector3 target = player.transform.position + transform.position;
        transform.up = Vector3.Slerp(transform.up, target, turnSpeed);
    }

    void RotateForBroadside(){
        if (!attacking){
            attacking = true;
            AdjustDirection();
        }



        // Lined up means the ship's heading is within straightenUpMargin degrees of the player's
        // heading or its reverse. The ship then holds course instead of turning.
        if (Vector3.Angle(player.transform.up, transform.up) < straightenUpMargin || Vector3.Angle(-player.transform.up, transform.up) < straightenUpMargin){
            isLinedUp = true;
            return;
        }

        // isLinedUp stays true until the player leaves range, so after the first alignment every
        // later drift re-picks the turn direction.
        if (isLinedUp){
            AdjustDirection();
        }

        // turnDirection flips the rotation axis: 1 turns counterclockwise and -1 clockwise, by
        // evasiveAngle degrees each step.
        transform.Rotate(new Vector3(0, 0, turnDirection), evasiveAngle);       
    }

  

    void AdjustDirection(){
      // Headings within 120 degrees of each other count as the same way, and headings within 120
      // degrees of opposite count as opposing. Between 60 and 120 degrees apart both tests pass
      // and the second block wins. Example: headings 90 degrees apart use the opposing rule.
      if (Vector3.Angle(player.transform.up, transform.up) < 120){
            if (Vector3.SignedAngle(transform.right, player.transform.right, Vector3.forward) < 0){
                turnDirection = -1.0f;
                }              
            else{
                turnDirection = 1.0f;
                }
            }


        if (Vector3.Angle(-player.transform.up, transform.up) < 120){
            if (Vector3.SignedAngle(transform.right, player.transform.right, Vector3.forward) < 0){
                turnDirection = 1.0f;
                }              
            else{
                turnDirection = -1.0f;
                }
        }

        
    }

    void DetermineDirection()
    {
        //Determine the direction the ship is facing.
        float directionAngle = Vector3.SignedAngle(transform.right, northMarker.right, Vector3.forward);
        
        // Bands are open. Exactly ±45 and ±135 match none, so the last direction is kept.
        if(directionAngle > -45.0f && directionAngle < 45.0f) {
            shipDirection = Direction.N;
        }
        else if(directionAngle > 45.0f && directionAngle < 135.0f){
            shipDirection = Direction.E;
        }
        else if((directionAngle > 135.0f && directionAngle <= 180.0f) || (directionAngle > -180.0f && directionAngle < -135.0f)){
            shipDirection = Direction.S;
        }
        else if(directionAngle > -135.0f && directionAngle < -45.0f){
            shipDirection = Direction.W;
        }

    }

    void DetermineSpeed()
    {
        // The dictionary is keyed by direction, and the stored value is cast to sailingPoint.
        // Example: speed 2 on a beam reach gives 1 per step. Any point of sail outside these three
        // cases keeps the previous currentSpeed.
        shipPoint = (sailingPoint)gameController.currentPointsOfSail[shipDirection];
        switch (shipPoint)
        {
            case sailingPoint.running:
                currentSpeed = speed;
                break;
            case sailingPoint.beamReach:
                currentSpeed = speed * .5f;
                break;
            case sailingPoint.irons:
                currentSpeed = speed * .25f;
                break;
        }

    }

    void Move(){
        // The ship moves along its own up axis by currentSpeed world units per physics step, with
        // no time scaling.
        transform.Translate(new Vector3(0, 1, 0) * currentSpeed, Space.Self);

        

        // Keeps the ship inside a fixed rectangle and at z 0. The next line zeroes x and y
        // rotation so turning stays in the 2D plane.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -10f, 9.5f), Mathf.Clamp(transform.position.y, -5.25f, 5.15f), 0);
        transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z);
    }

    void EvasiveRotate(){
        float directionOfRotation = -1;
        // Port blocked alone rotates with direction -1, and starboard blocked alone with 1. When
        // both are blocked, the player's position decides.
        if (isObstructedPort && !isObstructedStarboard){
            directionOfRotation = -1;
        }
        if (isObstructedStarboard && !isObstructedPort){
            directionOfRotation = 1;
        }
        if (isObstructedPort && isObstructedStarboard){
            directionOfRotation = FigureFullyObstructedRotation();
        }
        transform.Rotate(new Vector3(0, 0, directionOfRotation), evasiveAngle);
    }

    void BringShipToScreenSpace()
    {
    }

    GameObject GetNearestPlayer(){
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        float[] playerDistances = new float[players.Length];

        for (int i = 0; i < players.Length; i++){
            playerDistances[i] = Vector3.Distance(players[i].transform.position, transform.position);
        }

        var min = playerDistances.Min();
        var index = System.Array.IndexOf(playerDistances, min);
        return players[index];
    }

    float FigureFullyObstructedRotation()
    {
        // Returns -1 only when the player is above the ship with a different x. Every other case,
        // including equal coordinates, returns 1.
        if (player.transform.position.x < transform.position.x){
            if (player.transform.position.y > transform.position.y){
                //player is up and to the left of enemy
                return -1;
            }
        }
        if (player.transform.position.x < transform.position.x){
            if (player.transform.position.y < transform.position.y){
                //player is down and to to the left
                return 1;
            }
        }
        if (player.transform.position.x > transform.position.x){
            if (player.transform.position.y > transform.position.y){
                //player is up and to the right
                return -1;
            }
        }
        if (player.transform.position.x > transform.position.x){
            if (player.transform.position.y < transform.position.y){
                //player is down and to the right
                return 1;
            }
        }

        return 1;
    }

    void StuckFixer()
    {
        currentPosition = transform.position;

        // Compares against the position from the previous check, so a ship that moved less than
        // stuckMargin over the interval is marked stuck. Example: with stuckMargin 0.5, a move of
        // 0.3 sets isStuck.
        if (Vector3.Distance(lastPosition, currentPosition) < stuckMargin){
            isStuck = true;
        }
        else{
            isStuck = false;
        }

        lastPosition = transform.position;
    }
}

/*
 * Moves and steers a ship and manages its sail reefing and speed upgrades. Each physics step finds
 * the compass sector the ship faces relative to the north marker and looks up that sector's point
 * of sail in the game controller. It turns that and the reef setting into a speed, applies rudder
 * input, moves the ship forward and clamps it inside the play area. Each frame reads the sail axis
 * to step the reef setting and shows the matching sail sprite. Start finds the game controller and
 * north marker by tag, so both tagged objects must exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipSpeedController : MonoBehaviour
{
    public Direction shipDirection;
    public sailingPoint shipPoint;
    public float speed;
    public float rotateSpeed;
    public float currentSpeed;
    public Transform northMarker;

    public GameControllerScript gameController;
    public ShipGoldController goldController;

    public int[] speedUpgradeCost;
    public float[] speedUpgrade;
    public int speedUpgradeLevel;
    public int speedUpgradeCount;

    public enum reefSettings {NoReef, HalfReef, FullReef };
    public reefSettings reefSetting;
    public SpriteRenderer sprite;
    public Sprite[] sprites;

    public string rudderInputControlName;
    public string sailInputControlName;
    /// <summary>
    /// Makes the sail axis act on the press, not the hold: one reef step per press, and no more
    /// until the axis returns to zero.
    /// </summary>
    public bool isSailAxisInUse;


    void Start()
    {
        this.gameController = GameObject.FindGameObjectWithTag("Game Controller").GetComponent<GameControllerScript>();
        this.northMarker = GameObject.FindGameObjectWithTag("North Marker").GetComponent<Transform>();
        goldController = GetComponent<ShipGoldController>();
        // Every ship starts with full sail regardless of the inspector value.
        reefSetting = reefSettings.NoReef;
    }

    void Update()
    {
        SetReef();
        UpdateSprite();
    }

    private void FixedUpdate()
    {
        DetermineDirection();
        DetermineSpeed();
        Move();
    }

    private void DetermineDirection()
    {
        // The angle is measured against the north marker's right axis. The four 90-degree sectors
        // leave the exact boundaries (±45 and ±135) unmatched, and there the previous heading
        // stays.
        var directionAngle = Vector3.SignedAngle(transform.right, northMarker.right, Vector3.forward);
        if (directionAngle > -45 && directionAngle < 45)
        {
            shipDirection = Direction.N;
        }
        else if (directionAngle > 45 && directionAngle < 135)
        {
            shipDirection = Direction.E;
        }
        else if ((directionAngle > 135 && directionAngle <= 180) || (directionAngle > -180 && directionAngle < -135))
        {
            shipDirection = Direction.S;
        }
        else if (directionAngle > -135 && directionAngle < -45)
        {
            shipDirection = Direction.W;
        }
    }

    private void DetermineSpeed()
    {
        // currentPointsOfSail is indexed by heading, and its value is cast to a point of sail.
        this.shipPoint = (sailingPoint)this.gameController.currentPointsOfSail[this.shipDirection];

        // The base speed comes from the point of sail and is then scaled by reef. With speed 0.04
        // on a beam reach and half reef, 0.04 * 0.5 * 0.5 gives 0.01.
        switch (shipPoint)
        {
            case sailingPoint.running:
                this.currentSpeed = this.speed;
                break;

            case sailingPoint.beamReach:
                this.currentSpeed = (this.speed * .5f);
                break;

            case sailingPoint.irons:
                this.currentSpeed = (this.speed * .25f);
                break;
        }

        switch (reefSetting)
        {
            case reefSettings.NoReef:
                currentSpeed = currentSpeed;
                break;

            case reefSettings.HalfReef:
                currentSpeed = currentSpeed * .5f;
                break;

            case reefSettings.FullReef:
                currentSpeed = currentSpeed * .15f;
                break;
        }
    }

    private void Move()
    {
        if (Input.GetAxis(rudderInputControlName) != 0)
        {
            float moveAxis = Input.GetAxis(rudderInputControlName);
            // The sign of the rudder axis picks the turn direction, and each turn is rotateSpeed
            // degrees per physics step.
            transform.Rotate(-Vector3.forward * moveAxis, rotateSpeed);
        }

        // The ship moves along its own up axis by currentSpeed units per physics step.
        transform.Translate(new Vector3(0, 1, 0) * this.currentSpeed, Space.Self);
        // Keeps the ship inside x -10 to 9.5 and y -5.25 to 5.15, and pins z to 0.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -10f, 9.5f), Mathf.Clamp(transform.position.y, -5.25f, 5.15f), 0);
    }

    private void SetReef()
    {
        // Exactly 1 lowers the sail and -1 raises it. Any other nonzero value marks the axis in
        // use without changing the reef.
        float moveAxis = Input.GetAxisRaw(sailInputControlName);
        if (moveAxis != 0 && isSailAxisInUse == false)
        {
            isSailAxisInUse = true;
            if (moveAxis == 1)
            {
                LowerSail();
            }
            if (moveAxis == -1)
            {
                RaiseSail();
            }
        }
        if (moveAxis == 0)
        {
            isSailAxisInUse = false;
        }
    }

    /// <summary>
    /// RaiseSail adds one step of reef toward FullReef and LowerSail removes one toward NoReef.
    /// Both stop at the ends.
    /// </summary>
    public void RaiseSail()
    {
        switch (reefSetting)
        {
            case reefSettings.NoReef:
                reefSetting = reefSettings.HalfReef;

                break;

            case reefSettings.HalfReef:
                reefSetting = reefSettings.FullReef;
                break;

            case reefSettings.FullReef:
                break;
        }
    }

    public void LowerSail()
    {
        switch (reefSetting)
        {
            case reefSettings.NoReef:
                break;

            case reefSettings.HalfReef:
                reefSetting = reefSettings.NoReef;
                break;

            case reefSettings.FullReef:
                reefSetting = reefSettings.HalfReef;
                break;
        }
    }

    private void UpdateSprite()
    {
        switch (reefSetting)
        {
            case reefSettings.NoReef:
                // The sprites array needs one entry per reef setting, three in all.
                sprite.sprite = sprites[0];
                break;

            case reefSettings.HalfReef:
                sprite.sprite = sprites[1];
                break;

            case reefSettings.FullReef:
                sprite.sprite = sprites[2];
                break;
        }
    }

    /// <summary>
    /// Like the cannon upgrades, this spends the cost for the current level and sets speed from
    /// that level's entry. Gold is not checked, and nothing happens at level 3.
    /// </summary>
    public void UpgradeSpeed()
    {
        if (speedUpgradeLevel < 3)
        {
            goldController.LoseGold(speedUpgradeCost[speedUpgradeLevel]);
            speed = speedUpgrade[speedUpgradeLevel];
            speedUpgradeLevel++;
            speedUpgradeCount++;
        }
    }

    /// <summary>
    /// The on-screen turn buttons call these once per frame while held. Each call turns the ship
    /// rotateSpeed degrees.
    /// </summary>
    public void TurnLeft()
    {
        transform.Rotate(Vector3.forward * 1, rotateSpeed);
    }

    public void TurnRight()
    {
        transform.Rotate(-Vector3.forward * 1, rotateSpeed);
    }


}

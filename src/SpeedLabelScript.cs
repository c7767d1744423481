/*
 * Shows the ship's current speed in knots together with its point of sail, rebuilt every frame.
 */
using TMPro;
using UnityEngine;

public class SpeedLabelScript : MonoBehaviour
{
    public ShipSpeedController shipSpeedController;
    public TextMeshProUGUI speedLabel;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        SetSpeedLabel();
    }

    private void SetSpeedLabel()
    {
        // The per-step speed is scaled by 400 and truncated, so 0.0537 reads as 21 knots.
        int roundSpeed = (int)(shipSpeedController.currentSpeed * 400);
        // A point of sail that matches no case leaves the suffix empty.
        string pointFormat = string.Empty;
        switch (shipSpeedController.shipPoint)
        {
            case sailingPoint.beamReach:
                pointFormat = "on a reach";
                break;

            case sailingPoint.running:
                pointFormat = "on a run";
                break;

            case sailingPoint.irons:
                pointFormat = "in irons";
                break;
        }

        speedLabel.SetText(roundSpeed.ToString() + " knots " + pointFormat);
    }
}

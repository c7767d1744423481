/*
 * Disables the unreef button when the sails are already at NoReef, where LowerSail has nothing
 * left to do, and enables it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnreefSailsButtonDisableScript : MonoBehaviour
{
    public Button button;
    public ShipSpeedController speedController;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (speedController.reefSetting == ShipSpeedController.reefSettings.NoReef)
        {
            button.interactable = false;
        }
        else
        {
            button.interactable = true;
        }
    }
}

/*
 * Disables the reef button once the sails are at FullReef, the last step RaiseSail can reach, and
 * enables it at every other setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReefSailsButtonDisableScript : MonoBehaviour
{
    public Button button;
    public ShipSpeedController speedController;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (speedController.reefSetting == ShipSpeedController.reefSettings.FullReef)
        {
            button.interactable = false;
        }
        else
        {
            button.interactable = true;
        }
    }
}

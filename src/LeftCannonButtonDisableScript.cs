using UnityEngine;
using UnityEngine.UI;

// The buttons for cannon fire on the game UI
public class LeftCannonButtonDisableScript : MonoBehaviour
{
    public Button button;
    public ShipCannonController cannonController;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // checks the ship's cannon controller's armed state - once this is true the
        // button press registers.  It will check for intput even if it looks inactive
        // so this prevents cannons from firing when they should be reloading
        if (!cannonController.leftCannonArmed)
        {
            // The button's state follows the armed flag every frame.
            button.interactable = false;   
        } else
        {
            button.interactable = true;
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

// Reload indicator on the game UI
public class LeftCannonIndicatorScript : MonoBehaviour
{
    // ship's cannon script containing reload time
    public ShipCannonController shipCannonController;
    // Unity's default slider
    public Slider slider;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {        
        // The reload time is read each frame, so a changed reload time takes effect immediately.
        // only update the UI if the cannons are reloading
        if (Time.time < shipCannonController.nextLeftFireTime)
        {
            // sets the slider value according to the time remaining on the ship's cannon's reload timer
            slider.value = (shipCannonController.nextLeftFireTime - Time.time) / shipCannonController.reloadTime;
        }
    }
}

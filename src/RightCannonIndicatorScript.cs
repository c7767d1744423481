using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the remaining right-hand reload as a fraction of reloadTime, going from 1 down to 0.
/// </summary>
public class RightCannonIndicatorScript : MonoBehaviour
{
    public ShipCannonController shipCannonController;
    public Slider slider;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Once the cannon is ready the slider is no longer written, so it keeps its last value.
        if (Time.time < shipCannonController.nextRightFireTime)
        {
            slider.value = (shipCannonController.nextRightFireTime - Time.time) / shipCannonController.reloadTime;
        }
    }
}

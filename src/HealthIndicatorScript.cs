using UnityEngine;
using UnityEngine.UI;

// Health indicator for the game UI
public class HealthIndicatorScript : MonoBehaviour
{
    public ShipHealthController shipHealthController;
    public Slider slider;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Compare the current health with the max health and sets
        // the slider accordingly.
        slider.value = shipHealthController.currentHP / shipHealthController.maxHP;
    }
}

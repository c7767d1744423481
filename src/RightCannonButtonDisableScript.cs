using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the right-hand armed flag onto the fire button each frame.
/// </summary>
public class RightCannonButtonDisableScript : MonoBehaviour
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
        if (cannonController.rightCannonArmed == false)
        {
            button.interactable = false;
        }
        else
        {
            button.interactable = true;
        }

    }
}

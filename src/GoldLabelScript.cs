using TMPro;
using UnityEngine;

// Simple script to show the gold on the game UI
public class GoldLabelScript : MonoBehaviour
{
    // the gold manager for a specific ship
    public ShipGoldController goldController;        
    public TextMeshProUGUI text;

    // Start is called before the first frame update
    void Start()
    {
        // The component on this object replaces any text reference set in the inspector.
        text = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        // Sets the gold text on the game UI according to the gold controller's
        // balance method.
        text.SetText(goldController.CheckBalance().ToString());
    }
}

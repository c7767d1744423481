using TMPro;
using UnityEngine;

// Gets the player name from the ship (if the player is player1, player2 etc)
// and sets it as the prefix of the kills and gold.  Allows you to know what
// player gets the gold in a two player game.
public class PlayerNameLabelScript : MonoBehaviour
{
    // the ship's health controller, used to get the ship name
    public ShipHealthController shipHealthController;        
    public TextMeshProUGUI name;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // on updating the ship name text
        name.SetText(shipHealthController.shipName);
    }
}

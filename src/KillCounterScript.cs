using UnityEngine;

// Simple script to track the number of enemies a particular player has sunk
public class KillCounterScript : MonoBehaviour
{
    public int kills;
    public GameControllerScript gameController;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Adds one sunk enemy to this player's count
    public void addKill()
    {
        // Kill counts are reset to zero by GameControllerScript.ResetPlayerPosition.
        kills += 1;
    }
}

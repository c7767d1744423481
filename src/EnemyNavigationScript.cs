/*
 * Sits on a sensor collider of an enemy ship. It turns trigger contacts with Obstruction-tagged
 * objects into the controller's port or starboard blocked flag, chosen by this object's own tag.
 */
using UnityEngine;

public class EnemyNavigationScript : MonoBehaviour
{
    public EnemyShipController shipController;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision){
        if (collision.gameObject.CompareTag("Obstruction") && CompareTag("Port Sensor"))
        {
            shipController.isObstructedPort = true;
        }
         if (collision.gameObject.CompareTag("Obstruction") && CompareTag("Starboard Sensor"))
        {
            shipController.isObstructedStarboard = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision){
        // The flags are plain bools, not counts, so leaving one obstruction clears the flag even
        // if another still overlaps the sensor.
        if (collision.gameObject.CompareTag("Obstruction") && CompareTag("Port Sensor"))
        {
            shipController.isObstructedPort = false;
        }
         if (collision.gameObject.CompareTag("Obstruction") && CompareTag("Starboard Sensor"))
        {
            shipController.isObstructedStarboard = false;
        }
    }

    
}

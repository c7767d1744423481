/*
 * Sets the panel's transparency flag from 2D trigger contacts with objects tagged Player or Enemy
 * that are not tagged Ammo: a stay sets it and an exit clears it. Each OnTriggerStay2D call adds
 * one to counter, which CounterReset zeroes every three seconds, so FixedUpdate forces obstruction
 * once a window passes ten stay calls and clears it after a reset.
 */
using UnityEngine;

// Checks whether ships are behind the game UI
public class PanelSensorScript : MonoBehaviour
{
    public GamePanelTransparencyController controller;
    public float waitDelay;
    public float counter;

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("CounterReset", 0f, 3f);
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        if (counter > 10f)
        {
            controller.isObstructing = true;
        }

        if (counter == 0f)
        {
            controller.isObstructing = false;
        }        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {        
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if ((!collision.gameObject.CompareTag("Ammo") && collision.gameObject.CompareTag("Player")) ||
            (!collision.gameObject.CompareTag("Ammo") && collision.gameObject.CompareTag("Enemy")))
        {
            controller.isObstructing = true;
            counter += 1f;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if ((!collision.gameObject.CompareTag("Ammo") && collision.gameObject.CompareTag("Player")) ||
            (!collision.gameObject.CompareTag("Ammo") && collision.gameObject.CompareTag("Enemy")))
        {
            controller.isObstructing = false;
        }
    }

    private void CounterReset()
    {
        counter = 0;
    }
}

/*
 * Launches a random firework prefab at a random x across the screen width, then waits a random
 * delay before launching the next one.
 */
using UnityEngine;

public class FireworksGeneratorScript : MonoBehaviour
{
    public GameObject[] fireworks;
    public float delayMin;
    public float delayMax;
    public float xMin;
    public float xMax;
    public float y;

    public GameControllerScript gameController;

    public float nextFireTime;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        FireFireworks();
    }

void FireFireworks()
    {
        if (Time.time > nextFireTime)
        {
            // The x range is recomputed each launch from the game controller, replacing the
            // inspector values. Example: screenWidth 18 gives x from -9 to 9.
            xMin = gameController.screenWidth * .5f * -1;
            xMax = gameController.screenWidth * .5f;
            // The int Random.Range excludes its upper bound, so every valid index in fireworks can
            // be chosen.
            Instantiate(fireworks[UnityEngine.Random.Range(0, fireworks.Length)], new Vector3(UnityEngine.Random.Range(xMin, xMax), y, -2), Quaternion.identity);
            nextFireTime = Time.time + UnityEngine.Random.Range(delayMin, delayMax);
        }
       
    }
}

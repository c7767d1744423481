using UnityEngine;

// Controls the vfx on player death and destroys the ship.
public class PlayerDieController : MonoBehaviour
{
    public GameObject remainsVFX;

    public ShipHealthController shipHealthController;
    public bool isCalled;

    // Start is called before the first frame update
    void Start()
    {
        isCalled = false;
    }

    // Update is called once per frame
    void Update()
    {
        CheckIsDead();
    }

    // Checks whether the ship's health controller has flagged the ship as dead
    // if so - run kill ship animation and remove the ship.
    private void CheckIsDead()
    {
        // Because this function is called repeatedly with Update(), the isDead
        // flag check needs to be called once and then abandoned 
        if (shipHealthController.isDead && !isCalled)
        {
            // The flag is set first so later frames skip this even while isDead stays true.
            isCalled = true;

            Instantiate(remainsVFX, transform.position, transform.rotation);           

            // Delay destroy so vfx can complete
            Destroy(gameObject, 0.25f);
        }
    }
}

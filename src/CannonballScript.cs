/*
 * Runs a fired cannonball from launch to removal. On spawn it plays a sound. On entering a ship it
 * damages that ship, records who hit it and destroys itself. On hitting an obstruction it breaks
 * apart, and once it strays past range from its firing object it splashes out. EnemyCannonScript
 * sets range and parentShip right after Instantiate, so both are in place before the first Update.
 */
using UnityEngine;

public class CannonballScript : MonoBehaviour
{

    public float damage;
    public float range; //no range if 0
    public GameObject explosionVFX;
    public GameObject splashVFX;
    public GameObject crashVFX;
    public GameObject soundGenerator;

    public GameObject parentShip;


    // Start is called before the first frame update
    void Start()
    {
        Instantiate(soundGenerator, new Vector3(transform.position.x, transform.position.y, (transform.position.z - 1)), transform.rotation);
    }

    // Update is called once per frame
    void Update()
    {
        if (range > 0 && parentShip != null){
            CheckRange();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        // Any Enemy- or Player-tagged object hit must carry a ShipHealthController, because its
        // GetComponent result is used without a check. The two kill-credit components below are
        // optional and are set only when present.
        if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Player"))
        {
            Instantiate(explosionVFX, new Vector3(transform.position.x, transform.position.y, (transform.position.z - 1)), transform.rotation);
            other.gameObject.GetComponent<ShipHealthController>().TakeDamage(damage);
            if (other.gameObject.GetComponent<EnemyDieScript>() != null)
            {
                other.gameObject.GetComponent<EnemyDieScript>().lastHitBy = parentShip;
            }
            if (other.gameObject.GetComponent<VersusModeShipScript>() != null)
            {
                other.gameObject.GetComponent<VersusModeShipScript>().lastHitBy = parentShip;
            }
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
     
        if (collision.gameObject.CompareTag("Obstruction")){
            if (crashVFX != null){
                // The crash effect is placed at the first contact point, two units lower on z than
                // the ball.
                Instantiate(crashVFX, new Vector3(collision.contacts[0].point.x, collision.contacts[0].point.y, (transform.position.z - 2)), transform.rotation);
            }
            Destroy(gameObject);
        }
    }

    void CheckRange()
    {
        // Distance is measured to the firing object's current position, not the launch point, so a
        // moving shooter changes where the ball runs out. Example: with range 5, a ball 5.2 away
        // splashes and is destroyed.
        if (Vector3.Distance(transform.position, parentShip.transform.position) > range)
        {
            if (splashVFX != null){
                Instantiate(splashVFX, new Vector3(transform.position.x, transform.position.y, (transform.position.z - 1)), transform.rotation);
            }
            Destroy(gameObject);
        }
    }
}

/*
 * Fires a volley from every spawn point while a Player-tagged collider stays inside this object's
 * trigger and its own ship is alive, paced by a reload timer. Each ball gets this cannon's range
 * and this object as parentShip, which CannonballScript uses for its range check and kill credit.
 */
using UnityEngine;

public class EnemyCannonScript : MonoBehaviour
{
    public Transform[] shotSpawns;
    public ShipHealthController shipHealthController;
    public GameObject ammo;
    public GameObject shot;
    public GameObject cannonVFX;

    public float reloadTime;
    public float nextFireTime;
    public float range;
    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && !shipHealthController.isDead)
        {
            Fire();
        }
    }

    void Fire()
    {
        // The comparison is strict: with reloadTime 2, a volley at time 10 allows the next one
        // only after 12. All spawns fire in the same call.
        if (Time.time > nextFireTime)
        {
            foreach (Transform shotSpawn in shotSpawns)
            {
                Instantiate(cannonVFX, new Vector3(shotSpawn.position.x, shotSpawn.position.y, (shotSpawn.position.z - 1)), shotSpawn.rotation);
                shot = Instantiate(ammo, shotSpawn.position, shotSpawn.rotation);
                shot.GetComponent<CannonballScript>().range = range;
                shot.GetComponent<CannonballScript>().parentShip = gameObject;
                nextFireTime = Time.time + reloadTime;
            }
            
        }
    }
}

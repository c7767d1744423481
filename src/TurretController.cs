/*
 * Aims a turret at an enemy inside its trigger and fires at it on a reload timer. The trigger
 * callbacks pick and drop the target. Update first turns toward the target, then fires if one is
 * still held and the reload time has passed.
 */
using UnityEngine;

public class TurretController : MonoBehaviour
{
    public bool isTrackingEnemy;
    public Transform shotSpawn;
    public GameObject enemy;
    public GameObject ammo;
    public GameObject cannonVFX;
    public GameObject shot;
    public float reloadTime;
    public float nextFireTime;
    public float range;
    public float turnSpeed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        TrackEnemy();
        Fire();
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // Locks onto the first Enemy-tagged collider found while the turret is free. It keeps that
        // target until it leaves the trigger or is destroyed, even if other enemies are closer.
        if (collision.gameObject.CompareTag("Enemy") && isTrackingEnemy == false)
        {
            isTrackingEnemy = true;
            enemy = collision.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == enemy)
        {
            isTrackingEnemy = false;
            enemy = null;
        }
    }

    private void TrackEnemy()
    {
        if (enemy != null)
        {
            Vector3 targetDir = enemy.transform.position - transform.position;
            // Slerp by turnSpeed closes a fixed fraction of the remaining angle each frame, so 0.1
            // closes a tenth of the gap.
            transform.up = Vector3.Slerp(transform.up, targetDir, turnSpeed);
            return;

        }
        else
        {
            // A destroyed target compares equal to null, so clearing the flag here lets the turret
            // pick a new target on the next trigger stay.
            isTrackingEnemy = false;
            return;
        }


    }

    private void Fire()
    {
        if (isTrackingEnemy == true && Time.time > nextFireTime)
        {
            Instantiate(cannonVFX, new Vector3(shotSpawn.position.x, shotSpawn.position.y, shotSpawn.position.z - 1), shotSpawn.rotation);
            shot = Instantiate(ammo, shotSpawn.position, shotSpawn.rotation);
            shot.GetComponent<CannonballScript>().range = this.range;
            shot.GetComponent<CannonballScript>().parentShip = this.gameObject;
            nextFireTime = Time.time + reloadTime;
        }
        else
        {
            return;
        }
    }
}

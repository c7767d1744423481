/*
 * Drives a pointer toward enemies. Each frame it finds the nearest Enemy-tagged object, turns
 * toward it, then shows its sprite only while no enemy is visible. The turn uses the position
 * found in the same frame. The position field persists between frames, so the pointer still has a
 * target after all enemies are gone.
 */
using UnityEngine;
using System.Linq;

public class EnemyLocatorScript : MonoBehaviour
{
    

    private bool activated;
    public float turnSpeed;

    public SpriteRenderer image;

    private Vector3 nearestEnemyPosition;

    private bool anyEnemyVisible;

        // Start is called before the first frame update
    void Start()
    {
        activated = false;
        anyEnemyVisible = false;
    }

    // Update is called once per frame
    void Update()
    {
        nearestEnemyPosition = LocateClosestEnemy();
        RotateTowardsEnemy();
        ActivateOrDeactivate();
    }

    void ActivateOrDeactivate(){
        anyEnemyVisible = false;
        if (GameObject.FindGameObjectWithTag ("Enemy")){
                    GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
                    foreach (GameObject enemy in enemies){
                       // Renderer.isVisible is true if any camera renders the object, editor scene
                       // views included. Each enemy needs a Renderer on itself or a child.
                       if (enemy.GetComponentInChildren<Renderer>().isVisible){
                        anyEnemyVisible = true;
                       }
                    }
                }

        // A single visible enemy hides the sprite; it shows only when none are on screen.
        if (anyEnemyVisible){
            activated = false;
        }
        else {
            activated = true;
        }

        if (!activated)
        {
            image.enabled = false;
        }
        else
        {
            image.enabled = true;
        }
    }

    Vector3 LocateClosestEnemy()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        // With no enemy left the arrow keeps its last target.
        if (enemies.Length == 0)
        {
            return nearestEnemyPosition;
        }
        float[] enemyDistances = new float[enemies.Length];

        for (int i = 0; i < enemies.Length; i++){
            // Distances are measured from the pointer's own position.
            enemyDistances[i] = Vector3.Distance(enemies[i].transform.position, transform.position);
        }

        // On ties, IndexOf picks the first one found.
        var min = enemyDistances.Min();
        var index = System.Array.IndexOf(enemyDistances, min);
        return enemies[index].transform.position;
    }

     void RotateTowardsEnemy()
    {
        Vector3 target = nearestEnemyPosition - transform.position;
        // turnSpeed is a Slerp fraction applied each frame: 0 never turns and 1 snaps at once.
        // Because it is applied per frame, the turn rate depends on frame rate.
        transform.up = Vector3.Slerp(transform.up, target, turnSpeed);
    }
}

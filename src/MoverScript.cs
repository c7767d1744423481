using UnityEngine;

// Simple automatic forward movement script - makes the cannonball look like its moving at speed
public class MoverScript : MonoBehaviour
{
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        // Moves speed units per physics step along local up. This is frame-rate independent but is
        // not multiplied by the fixed timestep.
        transform.Translate(Vector3.up * speed, Space.Self);
    }
}

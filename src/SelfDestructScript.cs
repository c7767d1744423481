using UnityEngine;

/// <summary>
/// Destroys its own GameObject lifetime seconds after it starts.
/// </summary>
public class SelfDestructScript : MonoBehaviour
{
    public float lifetime;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject, lifetime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

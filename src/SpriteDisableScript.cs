using UnityEngine;

/// <summary>
/// Destroys only the SpriteRenderer component after lifetime seconds, so the GameObject stays.
/// </summary>
public class SpriteDisableScript : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public float lifetime;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(spriteRenderer, lifetime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

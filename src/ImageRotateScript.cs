using UnityEngine;

// Simple script to rotate an image
public class ImageRotateScript : MonoBehaviour
{
    public int speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void rotateLeft()
    {
        // rotate the transform counter-clockwise
        transform.Rotate(new Vector3(0f, 0f, 1f) * speed);
    }

    public void rotateRight()
    {
        // rotate the transform clockwise
        transform.Rotate(new Vector3(0f, 0f, -1f) * speed);
    }
}

using UnityEngine;
using UnityEngine.UI;

// Rotates the wheel to pass the loading time
public class LoadingWheelRotateScript : MonoBehaviour
{
    public Image image;
    public float delay;
    public float waitTime;
    public int direction;
    private RectTransform rtransform;

    // Start is called before the first frame update
    void Start()
    {
        rtransform = gameObject.GetComponent<RectTransform>();
        // The integer Range gives whole seconds from 0 to 5. A 0 flips direction on the next
        // frame.
        delay = Random.Range(0, 6);
        waitTime = Time.time + delay;
        direction = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // rotates the image
        rtransform.Rotate(new Vector3(0f, 0f, 0.5f * direction));

        // changes the rotation direction repeatedly
        if (Time.time > waitTime)
        {
            delay = Random.Range(0, 6);
            waitTime = Time.time + delay;
            // Alternates between 1 and -1.
            direction *= -1;
        }
    }
}

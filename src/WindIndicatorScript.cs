/*
 * Turns this UI element each frame to show the game controller's current wind direction. It
 * rotates only about the z axis. North is 0 degrees and south 180; east is -90 (clockwise) and
 * west 90. Only the four cardinal directions are handled, so a diagonal wind leaves the last
 * rotation in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindIndicatorScript : MonoBehaviour
{
    public Image image;
    public GameControllerScript gameController;
    public RectTransform rectTransform;
    
    // Start is called before the first frame update
    void Start()
    {
        // Cached once here and reused by every rotation update.
        rectTransform = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        SetIndicatorRotation();
    }

    private void SetIndicatorRotation()
    {
        // The four separate checks match at most one value.
        if(gameController.currentWindDirection == Direction.N)
        {
            rectTransform.rotation = Quaternion.Euler(0, 0, 0);
        }
        if (gameController.currentWindDirection == Direction.S)
        {
            rectTransform.rotation = Quaternion.Euler(0, 0, 180);
        }
        if (gameController.currentWindDirection == Direction.E)
        {
            rectTransform.rotation = Quaternion.Euler(0, 0, -90);
        }
        if (gameController.currentWindDirection == Direction.W)
        {
            rectTransform.rotation = Quaternion.Euler(0, 0, 90);
        }
    }
}

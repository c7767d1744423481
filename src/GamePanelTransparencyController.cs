using UnityEngine;

// Makes the game UI more transparent when they are impeding the view
public class GamePanelTransparencyController : MonoBehaviour
{
    public bool isObstructing;
    public CanvasGroup panel;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (isObstructing)
        {
            // At 0.35 alpha, ships behind the panel stay visible.
            panel.alpha = 0.35f;
        } else
        {
            panel.alpha = 1f;
        }
    }
}

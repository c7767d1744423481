using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Calls TogglePause on start so the game sits paused behind the start panel.
/// </summary>
public class StartPanelScript : MonoBehaviour

{
    public GameControllerScript gameController;

    // Start is called before the first frame update
    void Start()
    {
        gameController.TogglePause();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

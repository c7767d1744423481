using UnityEngine;
using TMPro;

/// <summary>
/// Writes the final message once, when the panel first starts. Later changes to the count are not
/// shown.
/// </summary>
public class SurvivalGameOverPanelScript : MonoBehaviour
{
    public GameControllerScript gameController;
    public TextMeshProUGUI text;

    // Start is called before the first frame update
    void Start()
    {
        text.SetText("You showed a fine spirit and sank " + gameController.enemiesDefeatedThisWave.ToString() + " pirates before finding a watery grave.");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;

/// <summary>
/// Turns on the fireworks when the win panel first becomes active.
/// </summary>
public class WinGamePanelScript : MonoBehaviour
{
    public GameObject fireworksGenerator;
    // Start is called before the first frame update
    void Start()
    {
        // The fireworks object may be left unassigned.
        if (fireworksGenerator)
        {
            fireworksGenerator.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}

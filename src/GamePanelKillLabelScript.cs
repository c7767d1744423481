using UnityEngine;
using TMPro;

public class GamePanelKillLabelScript : MonoBehaviour
{
    public KillCounterScript killsCounter;
    public TextMeshProUGUI number;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Unity's null check fails once the counter's object is destroyed, and the label then
        // keeps its last value.
        if (killsCounter)
        {
            number.SetText(killsCounter.kills.ToString());
        }
    }
}

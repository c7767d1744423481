using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the kill count from the assigned counter every frame.
/// </summary>
public class ScoreNumberLabelScript : MonoBehaviour
{
    public KillCounterScript killCounter;
    public TextMeshProUGUI text;

    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        text.SetText(killCounter.kills.ToString());
    }
}

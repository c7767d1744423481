using TMPro;
using UnityEngine;

// Sets and cycles "wacky" random loading screen text
public class LoadingScreenScript : MonoBehaviour
{
    public float delay;
    public float waitTime;
    public int index;
    public int newIndex;
    public TextMeshProUGUI loadingText;
    string[] sayings =  { "Swabbing the deck...", "Hoisting the mainsail...", "Holystoning the midships...",
                        "Shivering timbers...", "Dyeing beard blue...", "Loading the cannons...", "Chopping potatoes...", 
                        "Singing chanteys...", "Hiding treasure...", "Marking \"X\"s on maps...", "Plotting revenge...", 
                        "Patching pirate flag...", "Donning eyepatches...", "Training parrots...", "Carving peg-legs...",
                        "Pining for the fjords...", "Listening anxiously for clocks...", "Sharpening prosthetic hooks...",
                        "Cursing Peter Pan..."};

    // Start is called before the first frame update
    void Start()
    {
        // The first saying changes after delay seconds. Until then, the text shows whatever
        // loadingText started with.
        waitTime = Time.time + delay;
        // The integer Range excludes its maximum, so any index from 0 to Length - 1 can come up.
        index = Random.Range(0, sayings.Length);
    }

    // Update is called once per frame
    void Update()
    {       

        if (Time.time > waitTime)
        {
            newIndex = Random.Range(0, sayings.Length);
            // Re-rolls so the same saying is never shown twice in a row.
            while (newIndex == index)
            {
                newIndex = Random.Range(0, sayings.Length);
            }
            loadingText.SetText(sayings[newIndex]);            
            index = newIndex;
            waitTime = Time.time + delay;
        }
    }
}

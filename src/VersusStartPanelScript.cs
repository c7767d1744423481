/*
 * Drives the versus setup panel. Its tick buttons call AddPlayer, RemovePlayer, AddScore and
 * RemoveScore to change the player count and the kill target. Every frame it refreshes the labels,
 * turns the player-count buttons on or off, and shows one name panel for each enabled player.
 * InitializeVersusModeScript then activates that many ship objects and gives all four ships the
 * typed names. It also hands the kill target to VersusModeControllerScript, whose per-frame score
 * check compares each ship's kills against it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class VersusStartPanelScript : MonoBehaviour
{
    // Panel buttons and texts
    public Button leftPlayerNumberTick;
    public Button rightPlayerNumberTick;
    public Button leftScoreTick;
    public Button rightScoreTick;
    /// <summary>
    /// Both labels are rewritten every frame from the two play option fields.
    /// </summary>
    public TextMeshProUGUI playersNumberLabel;
    public TextMeshProUGUI scoreToPlayLabel;
    public TMP_InputField player1Name;
    public TMP_InputField player2Name;
    public TMP_InputField player3Name;
    public TMP_InputField player4Name;
    public GameObject player1Panel;
    public GameObject player2Panel;
    public GameObject player3Panel;
    public GameObject player4Panel;

    // Controller script
    public VersusModeControllerScript versusModeScript;

    // Players in game
    public GameObject player1;
    public GameObject player2;
    public GameObject player3;
    public GameObject player4;

    // Play options
    public int scoreToPlay = 5;
    /// <summary>
    /// Starts at 2, the lowest count the player-count buttons allow.
    /// </summary>
    public int playersEnabled = 2;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        UpdateButtons();
        UpdatePanels();
    }
    
    // Update the buttons on the start panel
    private void UpdateButtons()
    {
        // Disabling the left button at 2 and the right button at 4 is what keeps button-driven
        // changes to playersEnabled within 2 to 4.
        if (playersEnabled == 2) { leftPlayerNumberTick.interactable = false; } else { leftPlayerNumberTick.interactable = true; }
        if (playersEnabled == 4) { rightPlayerNumberTick.interactable = false; } else { rightPlayerNumberTick.interactable = true; }
        // Refreshed every frame, so a button press shows up in the next frame without extra calls.
        playersNumberLabel.SetText(playersEnabled.ToString());
        scoreToPlayLabel.SetText(scoreToPlay.ToString());
    }

    // Enable or disable panels
    private void UpdatePanels()
    {
        // A count outside 2 to 4 matches no case and leaves the panels as they were.
        switch (playersEnabled)
        {
            case 2:
                player1Panel.SetActive(true);
                player2Panel.SetActive(true);
                player3Panel.SetActive(false);
                player4Panel.SetActive(false);
                break;
            case 3:
                player1Panel.SetActive(true);
                player2Panel.SetActive(true);
                player3Panel.SetActive(true);
                player4Panel.SetActive(false);
                break;
            case 4:
                player1Panel.SetActive(true);
                player2Panel.SetActive(true);
                player3Panel.SetActive(true);
                player4Panel.SetActive(true);
                break;
        }

    }

    // Buttons to change player and score information
    public void AddPlayer()
    {
        // Range is enforced only by the button states set in UpdateButtons.
        playersEnabled++;
    }

    public void RemovePlayer()
    {
        playersEnabled--;
    }

    public void AddScore()
    {
        // The kill target changes by one per press; VersusModeControllerScript compares kills
        // against it with exact equality.
        scoreToPlay++;
    }

    public void RemoveScore()
    {
        scoreToPlay--;
    }

    // Initialize player info and the controller script
    public void InitializeVersusModeScript()
    {
        // Ships are only activated here, never deactivated, so ships beyond the count keep
        // whatever active state they already had.
        switch (playersEnabled)
        {
            case 2:
                player1.SetActive(true);
                player2.SetActive(true);
                break;
            case 3:
                player1.SetActive(true);
                player2.SetActive(true);
                player3.SetActive(true);
                break;
            case 4:
                player1.SetActive(true);
                player2.SetActive(true);
                player3.SetActive(true);
                player4.SetActive(true);
                break;
        }
        // All four names are written whatever the count, so all four player objects and input
        // fields must be assigned.
        player1.GetComponent<ShipHealthController>().shipName = player1Name.text;
        player2.GetComponent<ShipHealthController>().shipName = player2Name.text;
        player3.GetComponent<ShipHealthController>().shipName = player3Name.text;
        player4.GetComponent<ShipHealthController>().shipName = player4Name.text;
        // The controller reads this target in every frame's score check.
        versusModeScript.scoreToPlayTo = scoreToPlay;
    }
}

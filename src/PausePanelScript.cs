/*
 * Drives the two-player HUD and pause flow: each frame it shows each player's HUD or dead panel
 * depending on whether that player object exists and is active, then polls input. Escape closes an
 * open port panel and unpauses through the game controller's TogglePause, or otherwise opens the
 * pause menu by setting timeScale to 0 directly. Each player's pause button opens the shared port
 * panel for that player's ship.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// 2 player pause panel script
public class PausePanelScript : MonoBehaviour
{
    public GameObject pausePanel;
    public GameObject portPanel;
    public GameObject player1;
    public GameObject player2;
    public GameObject player1Panel;
    public GameObject panelSensor;
    public GameObject player2Panel;
    public GameObject player1DeadPanel;
    public GameObject player2DeadPanel;
    public string player1PauseInput;
    public string player2PauseInput;
    public GameControllerScript gameController;
    public AudioClip portSound;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        UpdatePanels();

        // Keyboard support for pause and port
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (portPanel.active)
            {
                portPanel.SetActive(false);
                // TogglePause reads timeScale, which opening the port set to 0, so this call
                // resumes time.
                gameController.TogglePause();
            }
            else if (!portPanel.active) { 
                pausePanel.SetActive(true);
                Time.timeScale = 0f;
            }          
        }

        // Controller support for port
        if (Input.GetButton(player1PauseInput) && player1 != null && player1.active == true)
        {
            // GetButton is true on every frame the button is held, so the port panel is reassigned
            // on each of those frames; with both buttons held, player2's assignment runs last.
            portPanel.GetComponent<AudioSource>().clip = portSound;
            portPanel.SetActive(true);
            portPanel.GetComponent<PortPanelScript>().AssignShip(player1);
            Time.timeScale = 0f;
        }
        
        if (Input.GetButton(player2PauseInput) && player2 != null && player2.active == true)
        {
            portPanel.GetComponent<AudioSource>().clip = portSound;
            portPanel.SetActive(true);
            portPanel.GetComponent<PortPanelScript>().AssignShip(player2);
            Time.timeScale = 0f;
        }        
    }

    public void Resume()
    {
        pausePanel.SetActive(false);
        Time.timeScale = 1f;
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name); // Reloads the current scene (Starts from beginning of scene)
    }

    public void CleanRestart()
    {
        Scene currentScene = SceneManager.GetActiveScene();
        SceneManager.UnloadScene(currentScene.name);
        SceneManager.LoadScene(currentScene.name);
    }

    public void Quit()
    {
        Application.Quit();
    }

    // Checks the player states (loaded or not)
    private void UpdatePanels()
    {
        // The two checks per player are complementary, so after each call exactly one of that
        // player's HUD and dead panel is active.
        if (player2 != null && player2.active == true)
        {
            player2Panel.SetActive(true);
            player2DeadPanel.SetActive(false);
        }
        
        if (player2 == null || player2.active == false)
        {
            player2Panel.SetActive(false);
            player2DeadPanel.SetActive(true);
        }

        if (player1 != null && player1.active == true)
        {
            player1Panel.SetActive(true);
            player1DeadPanel.SetActive(false);
        }

        if (player1 == null || player1.active == false)
        {
            player1Panel.SetActive(false);
            player1DeadPanel.SetActive(true);
        }
    }

    public void QuitToMainMenu()
    {
        SceneManager.LoadSceneAsync(0);
    }

    public void LoadLevel(int level)
    {
        SceneManager.LoadSceneAsync(level);
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// 1 player pause panel script
public class PausePanelScript1Player : MonoBehaviour
{
    public GameObject pausePanel;
    public GameObject portPanel;
    public GameObject player1;
    public GameObject player1Panel;
    public GameObject player1PanelSensor;
    public GameObject player1DeadPanel;
    public GameControllerScript gameController;
    public string player1PauseInput;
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
            // Escape closes the port panel and unpauses if it is open. Otherwise it opens the
            // pause menu.
            if (portPanel.active)
            {
                portPanel.SetActive(false);
                gameController.TogglePause();
            }
            else if (!portPanel.active) { 
                pausePanel.SetActive(true);
                // The scale is set directly, so the game controller's isPaused is not updated.
                Time.timeScale = 0f;
            }          
        }

        // Controller support for port
        if (Input.GetButton(player1PauseInput) && player1 != null && player1.active == true)
        {
            portPanel.GetComponent<AudioSource>().clip = portSound;
            portPanel.SetActive(true);
            portPanel.GetComponent<PortPanelScript>().AssignShip(player1);
            Time.timeScale = 0f;
        }
    }

    // Same player port and pause -  prevents port from being accessed while this player is dead
    public void showPortPanel()
    {
        // Port is refused while the ship is destroyed or inactive.
        if (player1 != null && player1.active == true)
        {
            portPanel.GetComponent<AudioSource>().clip = portSound;
            portPanel.SetActive(true);
            portPanel.GetComponent<PortPanelScript>().AssignShip(player1);
            Time.timeScale = 0f;
        }
    }

    public void showPausePanel()
    {
        // The same port-or-pause logic as the Escape key, for an on-screen button.
        if (portPanel.active)
        {
            portPanel.SetActive(false);
            gameController.TogglePause();
        }
        else if (!portPanel.active)
        {
            pausePanel.SetActive(true);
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
        // Reloading by name restarts the whole scene, including wave and wind state.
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

    // Determines whether the player is in a paused or dead state
    private void UpdatePanels()
    {
        // The panel sensor is disabled while dead, so a missing ship cannot keep the panel faded.
        if (player1 != null && player1.active == true)
        {
            player1Panel.SetActive(true);
            player1PanelSensor.SetActive(true);
            player1DeadPanel.SetActive(false);
        }

        if (player1 == null || player1.active == false)
        {
            player1Panel.SetActive(false);
            player1PanelSensor.SetActive(false);
            player1DeadPanel.SetActive(true);
        }
    }

    public void QuitToMainMenu()
    {
        // Build index 0 is the main menu.
        SceneManager.LoadSceneAsync(0);
    }

    public void LoadLevel(int number)
    {
        SceneManager.LoadSceneAsync(number);
    }
}

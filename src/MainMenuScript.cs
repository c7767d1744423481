using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Main menu functions
public class MainMenuScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Takes a build index, not a scene name.
    /// </summary>
    public void LoadScene(int i)
    {
        SceneManager.LoadSceneAsync(i); // Asynchronously loads the scene at the given build index
    }

    public void Quit()
    {
        // This has no effect in the editor.
        Application.Quit();
    }
}

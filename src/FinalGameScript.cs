using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalGameScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LoadScene(int number)
    {
        // Takes a build index. The scene activates on its own when loading finishes.
        SceneManager.LoadSceneAsync(number);
    }
}

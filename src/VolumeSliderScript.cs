using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Handlers for UI sliders: one sets a single source's volume, the other sets the global listener
/// volume.
/// </summary>
public class VolumeSliderScript : MonoBehaviour
{
    public AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void setVolumeLevel(float volume)
    {
        audio.volume = volume;
    }

    public void setOverallVolumeLevel(float volume)
    {
        // Scales every sound heard by the listener at once.
        AudioListener.volume = volume;
    }
}

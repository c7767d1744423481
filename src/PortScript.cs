/*
 * Opens the port panel and freezes game time when an object tagged Player enters this trigger.
 * ClosePortPanel hides the panel and restores normal time.
 */
using UnityEngine;
using UnityEngine.UI;

public class PortScript : MonoBehaviour
{
    public GameObject portPanel;
    public GameObject player;
    public Vector3 leavePortPosition;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            OpenPortPanel();
        }
    }

    public void OpenPortPanel()
    {
        portPanel.SetActive(true);
        // With timeScale at 0, FixedUpdate stops, so ship movement halts while Update keeps
        // redrawing the panel.
        Time.timeScale = 0;
    }

    public void ClosePortPanel()
    {
        portPanel.SetActive(false);
        Time.timeScale = 1;
    }



}

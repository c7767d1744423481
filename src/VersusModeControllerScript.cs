/*
 * Runs a versus match by polling every frame until the game ends. It first scans active objects
 * tagged Player: a dead ship whose VersusModeShipScript has already handed out its kill reward
 * gets a coroutine. The coroutine hides the ship, waits spawnDelay seconds, moves it to a random
 * spawn point with fresh state and shows it again. It then checks each ship's kill count against
 * scoreToPlayTo. The first ship to match sets isGameOver, shows its name on the win panel and
 * pauses through the game controller. Spawn points are copied from the game controller once, at
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class VersusModeControllerScript : MonoBehaviour
{
    //Player information
    public int playersEnabled;
    public GameObject player1;
    public GameObject player2;
    public GameObject player3;
    public GameObject player4;
    public GameObject winVersusPanel;
    public TextMeshProUGUI winText;
    public int player1Score;
    public int player2Score;
    public int player3Score;
    public int player4Score;
    public int scoreToPlayTo;
    public int spawnDelay;

    //Controller information
    public Transform[] spawnPoints;
    public GameControllerScript gameController;

    //Gameover bool
    public bool isGameOver;

    // Start is called before the first frame update
    void Start()
    {
        // The game controller must have filled its spawnPoints before this runs, since
        // GetRandomSpawnPoint indexes this array.
        spawnPoints = gameController.spawnPoints;
        isGameOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Once a winner is found, no more respawns or score checks happen.
        if (isGameOver)
        {
            return;
        }
        CheckHP();
        CheckScore();
    }

    private void CheckScore()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            // Exact equality: a ship wins in the frame its kill count reaches the target, e.g. the
            // fifth kill when the target is 5.
            if (player.GetComponent<KillCounterScript>().kills == scoreToPlayTo)
            {
                isGameOver = true;
                ShowWinScreen(player);
                gameController.TogglePause();
            }
        }
        
    }

    private void ShowWinScreen(GameObject player)
    {
        winText.SetText(player.GetComponent<ShipHealthController>().shipName + " wins!");
        winVersusPanel.SetActive(true);
    }

    public Vector3 GetRandomSpawnPoint()
    {
        // The integer Random.Range excludes its upper bound, so with 4 points the index is 0 to 3.
        // An empty array cannot yield an index.
        return spawnPoints[Random.Range(0, spawnPoints.Length)].position;
    }

    private void CheckHP()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            // isCalled is set by VersusModeShipScript only after it has paid gold and a kill to
            // the last attacker, so the respawn waits for that payout.
            if (player.GetComponent<ShipHealthController>().isDead && player.GetComponent<VersusModeShipScript>().isCalled && !isGameOver)
            {
                // The coroutine runs up to its first yield at once, so the ship is deactivated in
                // this call. FindGameObjectsWithTag returns only active objects, so later frames
                // don't start a second coroutine for it.
                StartCoroutine(ProcessPlayerLoss(player, spawnDelay));
            }
        }
    }

    void ResetPlayer(GameObject player)
    {
        player.transform.position = GetRandomSpawnPoint();
        player.GetComponent<ShipHealthController>().RepairShipFree();
        player.GetComponent<ShipGoldController>().gold = 0;
        player.GetComponent<ShipSpeedController>().reefSetting = ShipSpeedController.reefSettings.NoReef;
        player.transform.up -= new Vector3(0, 0, 0);
        // Both flags are cleared last, which lets VersusModeShipScript handle this ship's next
        // death and reward again.
        player.GetComponent<ShipHealthController>().isDead = false;
        player.GetComponent<VersusModeShipScript>().isCalled = false;
    }

    /// <summary>
    /// The spawnDelay parameter, in seconds, hides the field of the same name.
    /// </summary>
    public IEnumerator ProcessPlayerLoss(GameObject player, int spawnDelay)
    {
        player.SetActive(false);
        yield return new WaitForSeconds(spawnDelay);
        ResetPlayer(player);
        player.SetActive(true);

    }
}

/*
 * Runs one match: each frame it checks for a loss, rebuilds the sailing-point table from the wind
 * direction, turns the wind at random intervals and measures the camera view. It then either
 * spawns enemies continuously and checks a survival score, or spawns them in wave-sized batches
 * and checks for the last wave. Wave progress rests on enemiesDefeatedThisWave, which this class
 * only reads and resets. Reaching a wave's target starts a delayed coroutine that advances
 * currentWave and pauses behind the win panel, and StartWave unpauses. Pause state lives in
 * Time.timeScale, which TogglePause flips, and Start ends paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

// Main control script for the game.
// This script controls wind direction and speed, spawning enemies, pausing, loading maps
// and checking for a player loss / win condition.
public class GameControllerScript : MonoBehaviour
{
    public float windSpeed;
    public Direction currentWindDirection;
    /// <summary>
    /// Maps each heading to its sailingPoint for the current wind; CalculateWindConditions rebuilds
    /// it every frame, so readers see a shift one frame late at most.
    /// </summary>
    public Hashtable currentPointsOfSail;
    /// <summary>
    /// Time.time after which Update calls ShiftWind; Start leaves it unset, so with a zero value
    /// the first shift happens on the first frame.
    /// </summary>
    public float nextWindShift;
    public float windShiftMinDelay;
    public float windShiftMaxDelay;
    public float screenHeight;
    public float screenWidth;
    public float currentEnemies;
    /// <summary>
    /// The three wave tables are indexed by currentWave and each hold ten entries, for waves 0 to
    /// 9; for example index 3 needs 4 kills, allows 3 enemies on screen and waits 15 seconds
    /// between spawns.
    /// </summary>
    public float[] enemiesToDefeatPerWave = { 1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f };
    public float[] maxEnemiesPerWave = { 1f, 2f, 3f, 3f, 3f, 3f, 4f, 4f, 5f, 5f };
    public float[] spawnDelayPerWave = { 30f, 30f, 20f, 15f, 15f, 15f, 15f, 10f, 10f, 10f };
    /// <summary>
    /// In wave mode both are overwritten from the tables every frame; in survival mode this class
    /// never writes them, so their inspector values apply.
    /// </summary>
    public float maxEnemies;
    public float spawnDelay;
    /// <summary>
    /// Set to 0 when a wave is won so the next wave's first enemy can appear as soon as time runs
    /// again.
    /// </summary>
    public float nextSpawnTime;
    /// <summary>
    /// Caps a wave's spawns at its kill target, so a wave never spawns more ships than it asks the
    /// player to sink.
    /// </summary>
    public float enemiesSpawnedThisWave;
    public GameObject latestSpawnedEnemy;
    public GameObject winPanel;
    public GameObject gameOverPanel;
    public GameObject gamePanel;
    public TextMeshProUGUI winPanelText;
    public GameObject[] enemies;
    public Transform[] spawnPoints;
    public Transform lastSpawnPosition;
    /// <summary>
    /// Zero-based wave index; after the tenth wave it reaches 10, which CheckForWin treats as the
    /// game being won.
    /// </summary>
    public int currentWave;
    /// <summary>
    /// This class only reads and resets it; in survival mode it is compared against survivalScore.
    /// </summary>
    public float enemiesDefeatedThisWave;
    public AudioSource musicBox;
    public AudioClip winMusic;
    public AudioClip loseMusic;
    public AudioClip[] bgMusic;
    public bool isVersus;
    public bool is2Player;
    /// <summary>
    /// Blocks spawning and a second wave-win trigger from the moment a wave's target is reached
    /// until StartWave clears it.
    /// </summary>
    public bool isWaveWon;
    public bool isGameOver;
    public bool pickRandomMap;
    public bool isGameWon;
    public bool isPaused;
    public bool isSurvival;
    public GameObject[] maps;
    public ShipHealthController player1Health;
    public ShipHealthController player2Health;
    public GameObject player1;
    public GameObject player2;
    public GameObject bigEnemy;
    public Transform startPosition;
    public Transform startPositionPlayer2;
    /// <summary>
    /// Chance of a big enemy from wave index 2 on: the roll is an integer from 0 to 100, so a value
    /// of 20 hits on 0 to 19, which is 20 values out of 101.
    /// </summary>
    public int bigEnemyChance;
    public GameObject winGamePanel;
    public Difficulty difficulty;
    public CameraFollowScript camera;
    public GameObject enemyLocator;
    public int survivalScore;

    void Start()
    {
        difficulty = Difficulty.hard;

        isGameWon = false;

        // Set up wind conditions
        currentPointsOfSail = new Hashtable
        {
            { Direction.N, sailingPoint.running },
            { Direction.E, sailingPoint.beamReach },
            { Direction.W, sailingPoint.beamReach },
            { Direction.S, sailingPoint.irons }
        };

        // Start positions are copied from where the players stand in the scene, so later resets
        // return them there.
        startPosition.position = player1.transform.position;
        startPosition.rotation = player1.transform.rotation;

        if (player2)
        {
            startPositionPlayer2.position = player2.transform.position;
            startPositionPlayer2.rotation = player2.transform.rotation;
        }

        // Also zeroes kill counters and recentres the camera; it must run after the start
        // positions are captured.
        ResetPlayerPosition();

        // Set up map
        LoadRandomMap();        

        // Set up spawn conditions
        enemiesSpawnedThisWave = 0f;

        // Set wind to a known state
        currentWindDirection = Direction.N;
        // timeScale is forced to 1 first so the toggle below always lands on paused, even if a
        // previous scene left time stopped.
        Time.timeScale = 1f;
        TogglePause();
    }

    void Awake()
    {
    }

    void Update()
    {
        // Loss is checked first; the wind table is rebuilt from the current direction before a
        // possible shift, so a shift shows up in currentPointsOfSail one frame later.
        CheckForGameOver();
        // Update wind conditions
        CalculateWindConditions();

        if (Time.time > nextWindShift)
        {
            ShiftWind();
        }

        UpdateBoundary();

        if (isSurvival)
        {
            SpawnEnemiesContinuous();
            CheckForWinSurvival();
        } else
        {
            CheckForWin();
            SpawnEnemiesInWaves();
        }

        
    }

    /// <summary>
    /// Clears and refills the table so each heading has one entry; without Clear, Hashtable.Add
    /// would throw on the repeated key. The wind's own heading is running, the opposite is irons
    /// and both sides are beam reach, e.g. wind E gives E running, N and S beam reach, W irons.
    /// </summary>
    private void CalculateWindConditions() 
    {
        switch (currentWindDirection)
        {
            case Direction.N:
                currentPointsOfSail.Clear();
                currentPointsOfSail.Add(Direction.N, sailingPoint.running);
                currentPointsOfSail.Add(Direction.E, sailingPoint.beamReach);
                currentPointsOfSail.Add(Direction.W, sailingPoint.beamReach);
                currentPointsOfSail.Add(Direction.S, sailingPoint.irons);
                break;
            case Direction.S:
                currentPointsOfSail.Clear();
                currentPointsOfSail.Add(Direction.S, sailingPoint.running);
                currentPointsOfSail.Add(Direction.E, sailingPoint.beamReach);
                currentPointsOfSail.Add(Direction.W, sailingPoint.beamReach);
                currentPointsOfSail.Add(Direction.N, sailingPoint.irons);                
                break;
            case Direction.E:
                currentPointsOfSail.Clear();
                currentPointsOfSail.Add(Direction.E, sailingPoint.running);
                currentPointsOfSail.Add(Direction.N, sailingPoint.beamReach);
                currentPointsOfSail.Add(Direction.S, sailingPoint.beamReach);
                currentPointsOfSail.Add(Direction.W, sailingPoint.irons);                
                break;                                   
            case Direction.W:
                currentPointsOfSail.Clear();
                currentPointsOfSail.Add(Direction.W, sailingPoint.running);
                currentPointsOfSail.Add(Direction.N, sailingPoint.beamReach);
                currentPointsOfSail.Add(Direction.S, sailingPoint.beamReach);
                currentPointsOfSail.Add(Direction.E, sailingPoint.irons);                
                break;
        }          
    }

    private void ShiftWind()
    {
        // Integer Range excludes 101, so the roll is 0 to 100: 51 to 100 turns clockwise (50 of
        // 101 values) and 0 to 50 turns counter-clockwise (51 of 101).
        float rand = Random.Range(0, 101);
        if (rand > 50f)
        {
            ShiftWindUp();
        }
        else
        {
            ShiftWindDown();
        }
        
        // Time.time is scaled and stands still while timeScale is 0, so pauses lengthen the real
        // wait between shifts.
        nextWindShift = Time.time + Random.Range(windShiftMinDelay, windShiftMaxDelay);
    }

    private void ShiftWindUp()
    {
        switch (currentWindDirection)
        {
            case Direction.N:
                currentWindDirection = Direction.E;
                break;
            case Direction.E:
                currentWindDirection = Direction.S;
                break;
            case Direction.S:
                currentWindDirection = Direction.W;
                break;
            case Direction.W:
                currentWindDirection = Direction.N;
                break;
        }
    }

    private void ShiftWindDown()
    {
        switch (currentWindDirection)
        {
            case Direction.N:
                currentWindDirection = Direction.W;
                break;
            case Direction.W:
                currentWindDirection = Direction.S;
                break;
            case Direction.S:
                currentWindDirection = Direction.E;
                break;
            case Direction.E:
                currentWindDirection = Direction.N;
                break;
        }
    }

    private void UpdateBoundary()
    {
        // orthographicSize is half the view height, so size 5 at a 16:9 aspect gives a height of
        // 10 and a width of about 17.8 world units.
        screenHeight = Camera.main.orthographicSize * 2f;
        screenWidth = screenHeight * Camera.main.aspect;
    }

    public void TogglePause()
    {
        // Decides from Time.timeScale rather than isPaused; the pause panels set timeScale
        // directly, and isPaused only follows changes made here.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1f;
            isPaused = false;
        }
        else
        {
            Time.timeScale = 0f;
            isPaused = true;
        }
    }

    private void SpawnEnemiesContinuous()
    {
        // Once the game is won, no more spawns happen.
        if (isGameWon) return;

        if (GameObject.FindWithTag("Enemy"))
        {
            currentEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
        } else
        {
            currentEnemies = 0f;
        }                        

        // A new enemy needs room under the cap and an elapsed delay; this path chooses only from
        // the enemies array.
        if (currentEnemies < maxEnemies && Time.time > nextSpawnTime)
        {
            Transform spawnPosition = spawnPoints[Random.Range(0, spawnPoints.Length)];

            // Rerolls until the point differs from the last one; this relies on spawnPoints
            // holding at least two different transforms.
            while (spawnPosition == lastSpawnPosition)
            {
                spawnPosition = spawnPoints[Random.Range(0, spawnPoints.Length)];
            }

            Instantiate(enemies[Random.RandomRange(0, enemies.Length)], spawnPosition.position, Quaternion.identity);

            lastSpawnPosition = spawnPosition;

            nextSpawnTime = Time.time + spawnDelay;

            // The locator is turned on once something has spawned. The win panel hides it again.
            if (!enemyLocator.active)
            {
                enemyLocator.SetActive(true);
            }
        }
    }

    // Regulates enemy spawning in waves and triggers the win screen when a wave is won
    private void SpawnEnemiesInWaves()
    {
        if (isGameWon) return;

        // win condition check current wave - leave here and not in Update to prevent
        // the win screen appearing right at the start of the game.
        if (enemiesDefeatedThisWave >= enemiesToDefeatPerWave[currentWave] && !isWaveWon)
        {
            // isWaveWon is set at once so the coroutine starts a single time instead of on every
            // frame of its two-second wait.
            isWaveWon = true;            
            StartCoroutine(ShowWinPanelWithDelay(2));            
        }
    
        // Set the enemy spawning conditions according to the wave data
        maxEnemies = maxEnemiesPerWave[currentWave];
        spawnDelay = spawnDelayPerWave[currentWave];

        // Check for the number of enemies on screen
        currentEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;

        // spawn the enemies
        if (enemiesSpawnedThisWave < enemiesToDefeatPerWave[currentWave] && !isWaveWon && 
            currentEnemies < maxEnemiesPerWave[currentWave] && Time.time > nextSpawnTime)
        {
            // Reached only while the wave's spawn total, the on-screen cap and the delay all allow
            // it and the wave isn't already won.
            Transform spawnPosition = spawnPoints[Random.Range(0, spawnPoints.Length)];

            while (spawnPosition == lastSpawnPosition)
            {
                spawnPosition = spawnPoints[Random.Range(0, spawnPoints.Length)];
            }

            GameObject enemyToSpawn;
            // add in increasing chance for big enemy after wave 1
            if (currentWave > 1)
            {
                // From wave index 2 on, a roll from 0 to 100 below bigEnemyChance picks the big
                // enemy; otherwise a regular prefab is chosen uniformly.
                int rng = Random.Range(0, 101);
                if (rng < bigEnemyChance)
                {
                    enemyToSpawn = bigEnemy;
                } else
                {
                    enemyToSpawn = enemies[Random.RandomRange(0, enemies.Length)];
                }
            }
            else
            {
                enemyToSpawn = enemies[Random.RandomRange(0, enemies.Length)];
            }

            Instantiate(enemyToSpawn, spawnPosition.position, Quaternion.identity);

            enemiesSpawnedThisWave++;

            lastSpawnPosition = spawnPosition;

            nextSpawnTime = Time.time + spawnDelay;

            if (!enemyLocator.active)
            {
                enemyLocator.SetActive(true);
            }
        }
    }

    // Shows the win panel
    private void ShowWinPanel()
    {
        enemyLocator.SetActive(false);

        isWaveWon = true;        
        currentWave++;
        nextSpawnTime = 0f;
        // Kill remaining enemies to wave completion
        if (currentWave <= 9) // App crash prevention check
        {
            GameObject[] enemiesOnScreen = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject enemy in enemiesOnScreen)
            {            
                Destroy(enemy);
            }
            musicBox.clip = winMusic;
            musicBox.Play();
            winPanelText.SetText("Your next commision is to destroy " + enemiesToDefeatPerWave[currentWave] + " pirate ships. Good luck!");
            winPanel.SetActive(true);
            TogglePause();
        }
    }

    /// <summary>
    /// Waits in real time, so it finishes even when timeScale is 0, then advances currentWave. Up
    /// to index 9 it clears enemies, plays win music, shows the new kill target and pauses; e.g.
    /// winning wave index 2 sets currentWave to 3 and asks for 4 ships. After the tenth wave no
    /// panel appears and CheckForWin takes over.
    /// </summary>
    IEnumerator ShowWinPanelWithDelay(int delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        enemyLocator.SetActive(false);
        isWaveWon = true;
        nextSpawnTime = 0f;
        currentWave++;
        if (currentWave <= 9) // App crash prevention check
        {
            GameObject[] enemiesOnScreen = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject enemy in enemiesOnScreen)
            {
                Destroy(enemy);
            }
            musicBox.clip = winMusic;
            musicBox.Play();
            winPanelText.SetText("Your next commision is to destroy " + enemiesToDefeatPerWave[currentWave] + " pirate ships. Good luck!");
            winPanel.SetActive(true);
            TogglePause();
        }
    }

    // Stops time and shows the loss panel
    private void ShowGameOverPanel()
    {
        musicBox.clip = loseMusic;
        musicBox.Play();
        gameOverPanel.SetActive(true);        
        TogglePause();
    }

    // Provides the delay on the loss panel
    IEnumerator ShowGameOverPanelWithDelay(int delay)
    {
        yield return new WaitForSecondsRealtime(delay);        
        musicBox.clip = loseMusic;
        musicBox.Play();
        gameOverPanel.SetActive(true);        
        TogglePause();
    }

    // Called from win panel's continue button to start the new wave
    public void StartWave()
    {
        // Clears leftovers, optionally swaps the map and resets players, reopens spawning and
        // unpauses; the final TogglePause expects the game to be paused, as the win panel and
        // Start leave it.
        GameObject[] enemiesOnScreen = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemiesOnScreen)
        {
            Destroy(enemy);
        }

        if (pickRandomMap == true)
        {
            LoadRandomMap();
            ResetPlayerPosition();
        }

        isWaveWon = false;

        if (currentWave > 0)
        {
            musicBox.clip = bgMusic[Random.Range(0, bgMusic.Length)];
            musicBox.Play();
        }
        
        // Zeroing both counters lets the new currentWave's kill target and spawn total start
        // fresh.
        enemiesDefeatedThisWave = 0f;
        enemiesSpawnedThisWave = 0f;
        winPanel.SetActive(false);
        TogglePause();
    }

    /// <summary>
    /// All maps are deactivated before one is chosen, so only the new one stays active; integer
    /// Range excludes maps.Length, so any valid index can come up.
    /// </summary>
    public void LoadRandomMap()
    {
        // Clear old map
        foreach (GameObject map in maps)
        {
            map.SetActive(false);
        }

        // Clear sunken ships
        GameObject[] sunkenEnemies = GameObject.FindGameObjectsWithTag("Sunken Enemy");
        foreach(GameObject ship in sunkenEnemies)
        {
            Destroy(ship);
        }

        LoadMap(Random.Range(0, maps.Length));
    }

    public void LoadMap(int mapNumber)
    {
        // The map is activated before the search because FindGameObjectsWithTag finds only active
        // objects, so spawnPoints gets the new map's points and not those of hidden maps.
        maps[mapNumber].SetActive(true);
        List<Transform> loadedSpawnPoints = new List<Transform>();

        GameObject[] spawnPointsList = GameObject.FindGameObjectsWithTag("Enemy Spawn Point");
        foreach (GameObject point in spawnPointsList)
        {
            loadedSpawnPoints.Add(point.GetComponent<Transform>());
        }

        spawnPoints = loadedSpawnPoints.ToArray();
    }

    public void ResetSpawnDelay()
    { 
        nextSpawnTime = Time.time + spawnDelay;
    }

    private void CheckForGameOver()
    {
        // With neither flag set, one dead player ends the game; in co-op both must be dead; versus
        // never ends here. isGameOver makes the loss fire once, after a three-second real-time
        // delay.
        if (!is2Player && !isVersus && !isGameOver && player1Health.isDead)
        {            
            isGameOver = true;
            StartCoroutine(ShowGameOverPanelWithDelay(3));
        } 
        
        if (is2Player && !isVersus && !isGameOver && player1Health.isDead && player2Health.isDead)
        {
            isGameOver = true;
            StartCoroutine(ShowGameOverPanelWithDelay(3));
        }
    }

    // puts the player back in the default start position
    private void ResetPlayerPosition()
    {
        player1.transform.position = startPosition.position;
        player1.transform.rotation = startPosition.rotation;
        camera.ResetPosition();
        player1.GetComponent<KillCounterScript>().kills = 0;
        // Player2 is moved and its kills cleared only if it exists and is active.
        if (player2 != null && player2.active == true)
        {
            player2.transform.position = startPositionPlayer2.position;
            player2.transform.rotation = startPositionPlayer2.rotation;
            player2.GetComponent<KillCounterScript>().kills = 0;
        }
        
    }

    private void CheckForWin()
    {
        // currentWave passes 9 after the tenth wave is won, and that coroutine shows no wave
        // panel, so the final win screen comes from here.
        if (currentWave > 9 && !isGameWon)
        {
            isGameWon = true;
            StartCoroutine(ShowGameWinPanelWithDelay(2));
        }
    }

    private void CheckForWinSurvival()
    {
        // For example, a survivalScore of 25 ends the game on the 25th defeat; isGameWon also
        // stops further spawns.
        if (enemiesDefeatedThisWave >= survivalScore && !isGameWon)
        {
            isGameWon = true;
            StartCoroutine(ShowGameWinPanelWithDelay(2));
        }
    }

    // Provides the delay on the win panel
    IEnumerator ShowGameWinPanelWithDelay(int delay)
    {
        // After a real-time wait it removes all enemies and both players and swaps the game UI for
        // the final win panel, leaving timeScale unchanged.
        yield return new WaitForSecondsRealtime(delay);

        // Kill any enemies left on screen
        GameObject[] enemiesOnScreen = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemiesOnScreen)
        {
            Destroy(enemy);
        }

        gamePanel.SetActive(false);
        Destroy(player1);
        Destroy(player2);
        winGamePanel.SetActive(true);
    }

    public void SetDifficultyEasy()
    {
        SetDifficulty(Difficulty.easy);
    }

    public void SetDifficultyHard()
    {
        SetDifficulty(Difficulty.hard);
    }

    public void SetDifficulty(Difficulty diff)
    {
        difficulty = diff;
    }
}

/*
 * Runs one seeded battle without an engine. It resets the host, builds the scene, steps one frame
 * so the scripts wake and start, starts the first wave and holds both fire buttons. Each pass of
 * the loop may choose a new rudder value and steps one frame. It then compares wind, enemy health,
 * gold, kills and new errors with what it last saw, and prints only what changed. A shown win
 * panel is answered by starting the next wave; the game-over or game-won panel ends the run, as
 * does the time limit or a quit request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Does the engine's part for one solo wave battle: builds the scene, presses start, holds both fire
// buttons, steers now and then, presses continue on each win panel, and prints what happens.
// Usage: Battle [seconds of game time, default 300] [seed, default 1]
public static class Program
{
    public static void Main(string[] args)
    {
        // Missing arguments fall back to 300 s and seed 1; float.Parse reads the decimal separator
        // of the current culture.
        float seconds = args.Length > 0 ? float.Parse(args[0]) : 300f;
        int seed = args.Length > 1 ? int.Parse(args[1]) : 1;

        Host.Reset();
        // Seeding before any frame means the same seed replays the same rudder choices.
        UnityEngine.Random.InitState(seed);
        BattleScene scene = BattleScene.Build();
        GameControllerScript game = scene.game;
        ShipHealthController playerHealth = scene.player.GetComponent<ShipHealthController>();
        ShipGoldController gold = scene.player.GetComponent<ShipGoldController>();
        KillCounterScript kills = scene.player.GetComponent<KillCounterScript>();

        // One frame first, so every active script has received Awake and Start before StartWave is
        // called.
        Host.Step();
        Console.WriteLine($"seed {seed}: the game waits paused; start pressed");
        game.StartWave();
        Host.HoldButton("Fire Port", true);
        Host.HoldButton("Fire Starboard", true);

        // The player is tracked from the start so its hits are reported; enemies are added the
        // first time they are seen.
        var hp = new Dictionary<ShipHealthController, float> { [playerHealth] = playerHealth.currentHP };
        var sunk = new HashSet<ShipHealthController>();
        var errors = new HashSet<string>();
        Direction wind = game.currentWindDirection;
        int lastGold = 0, lastKills = 0, wave = game.currentWave;
        float nextSteer = 0f;

        while (Time.time < seconds && !Host.QuitRequested)
        {
            // A new rudder setting every 3 s of game time.
            if (Time.time >= nextSteer)
            {
                nextSteer = Time.time + 3f;
                // The integer Range leaves out its maximum, so the rudder is set to -1, 0 or 1.
                Host.SetAxis("Rudder", UnityEngine.Random.Range(-1, 2));
            }
            Host.Step();
            string at = $"{Time.time,7:0.00}s ";

            if (game.currentWindDirection != wind)
            {
                wind = game.currentWindDirection;
                Console.WriteLine(at + "wind shifts to " + wind);
            }
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            {
                ShipHealthController h = enemy.GetComponent<ShipHealthController>();
                if (!hp.ContainsKey(h))
                {
                    hp[h] = h.currentHP;
                    Console.WriteLine(at + $"{h.shipName} spawned at {enemy.transform.position} with {h.currentHP} HP");
                }
            }
            // The filter drops controllers whose objects have been destroyed, and the array copy
            // lets hp be updated inside the loop.
            foreach (ShipHealthController h in hp.Keys.Where(h => h).ToArray())
            {
                if (h.currentHP < hp[h])
                {
                    Console.WriteLine(at + $"{h.shipName} hit, {h.currentHP} HP left");
                }
                hp[h] = h.currentHP;
                // HashSet.Add returns false for a ship already recorded, so each sinking is
                // printed once.
                if (h.isDead && sunk.Add(h))
                {
                    Console.WriteLine(at + h.shipName + " sunk");
                }
            }
            if (gold.gold != lastGold || kills.kills != lastKills)
            {
                lastGold = gold.gold;
                lastKills = kills.kills;
                Console.WriteLine(at + $"{playerHealth.shipName}: {lastGold} gold, {lastKills} kills");
            }
            // Each distinct error the stand-in logged, once.
            foreach (Exception e in Host.Errors.Where(e => errors.Add(e.GetType().Name + e.Message)))
            {
                Console.WriteLine(at + $"error logged: {e.GetType().Name}: {e.Message}");
            }
            if (game.winPanel.active)
            {
                Console.WriteLine(at + $"wave {wave + 1} won: \"{game.winPanelText.text}\"; continue pressed");
                // wave is updated before StartWave, so the next message names the wave that
                // follows.
                wave = game.currentWave;
                game.StartWave();
            }
            if (game.gameOverPanel.active)
            {
                Console.WriteLine(at + "game over");
                return;
            }
            if (game.winGamePanel.active)
            {
                Console.WriteLine(at + "game won: all ten waves are beaten");
                return;
            }
        }
        Console.WriteLine($"{Time.time:0.00}s stopped: {seconds} s of game time have passed");
    }
}

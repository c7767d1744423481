/*
 * Exercises the one- and two-player pause panels: Escape toggling the pause or port panel,
 * per-player port buttons, and swapping a dead player's panels. It also covers the restart,
 * main-menu and quit calls. Widgets fills each unset panel or UI field with a blank object, so the
 * set-up callbacks wire only the fields a test relies on. Frames are stepped between input and
 * asserts because the panels react during frame updates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Pause menus.
public class PauseTests : TestScene
{
    [Fact]
    public void EscapePausesOrClosesThePortAndThePortButtonOpensItForTheLivingPlayer()
    {
        BattleScene scene = Battle();
        PortPanelScript port = PortPanel(scene.game);
        PausePanelScript1Player pause = Widgets(Add<PausePanelScript1Player>(Make("Pause Menu"), p =>
        {
            (p.portPanel, p.player1, p.gameController) = (port.gameObject, scene.player, scene.game);
            (p.player1PauseInput, p.portSound) = ("Port 1", new AudioClip());
        }));
        // The pause panel starts hidden so the first Escape can show it.
        pause.pausePanel.SetActive(false);

        Host.PressKey(KeyCode.Escape);
        Host.Step();
        // Escape opens the pause panel and freezes time; Resume undoes both.
        Assert.Equal((true, 0f), (pause.pausePanel.active, Time.timeScale));
        pause.Resume();
        Assert.Equal((false, 1f), (pause.pausePanel.active, Time.timeScale));

        // Holding the button for one frame is enough for player 1's port to open.
        Host.HoldButton("Port 1", true);
        Host.Step();
        Host.HoldButton("Port 1", false);
        Assert.Equal((true, 0f), (port.gameObject.active, Time.timeScale));
        // Opening the port hands it player 1's gold controller and the pause script's port sound.
        Assert.Equal(scene.player.GetComponent<ShipGoldController>(), port.shipGold);
        Assert.Equal(pause.portSound, port.audioSource.clip);
        // Escape with the port open closes it and resumes, without showing the pause panel.
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.Equal((false, false, 1f), (port.gameObject.active, pause.pausePanel.active, Time.timeScale));

        // showPausePanel also closes the port and leaves time running.
        pause.showPortPanel();
        Assert.True(port.gameObject.active);
        pause.showPausePanel();
        Assert.Equal((false, 1f), (port.gameObject.active, Time.timeScale));

        // Once player 1 is destroyed, its panel and sensor hide, the dead panel shows, and the
        // port button no longer opens the port.
        UnityEngine.Object.Destroy(scene.player);
        Host.Run(0.1f);
        Assert.Equal((false, false, true), (pause.player1Panel.active, pause.player1PanelSensor.active, pause.player1DeadPanel.active));
        pause.showPortPanel();
        Assert.False(port.gameObject.active);
    }

    [Fact]
    public void TwoPlayerPortButtonServesThatPlayerAndDeadPlayersPanelsSwap()
    {
        BattleScene scene = Battle();
        PortPanelScript port = PortPanel(scene.game);
        GameObject player2 = SecondPlayer(scene, 2f, 0f);
        PausePanelScript pause = Widgets(Add<PausePanelScript>(Make("Pause Menu"), p =>
        {
            (p.portPanel, p.player1, p.player2, p.gameController) = (port.gameObject, scene.player, player2, scene.game);
            (p.player1PauseInput, p.player2PauseInput) = ("Port 1", "Port 2");
        }));

        // Player 2's button opens the port titled with the ship name SecondPlayer set.
        Host.HoldButton("Port 2", true);
        Host.Step();
        Host.HoldButton("Port 2", false);
        Assert.Equal((true, "Player 2"), (port.gameObject.active, port.panelTitle.text));

        UnityEngine.Object.Destroy(player2);
        Host.Run(0.1f);
        // Only the destroyed player's panels swap; player 1's stay as they were.
        Assert.Equal((true, false), (pause.player1Panel.active, pause.player1DeadPanel.active));
        Assert.Equal((false, true), (pause.player2Panel.active, pause.player2DeadPanel.active));
    }

    [Fact]
    public void RestartReloadsTheSceneAndQuitToMainMenuLoadsBuildIndexZero()
    {
        Host.SetScenes("Main Menu", "Battle");
        var loads = new List<string>();
        PausePanelScript1Player solo = null;
        PausePanelScript duo = null;
        // Each load logs the scene name and rebuilds both pause scripts, so solo and duo point at
        // live objects after every reload.
        Action<Scene> build = loaded =>
        {
            loads.Add(loaded.name);
            solo = Add<PausePanelScript1Player>(Make("Pause Menu"));
            duo = Add<PausePanelScript>(Make("Pause Menu"));
        };
        SceneManager.sceneLoaded += build;

        Add<PausePanelScript1Player>(Make("Pause Menu")).LoadLevel(1);
        PausePanelScript1Player first = solo;
        solo.Restart();
        // Restart reloads the scene: the old solo object is gone and a new one exists.
        Assert.True(first == null && solo);
        duo.CleanRestart();
        duo.QuitToMainMenu();
        // LoadLevel, Restart and CleanRestart each load Battle; QuitToMainMenu loads index 0.
        Assert.Equal(new[] { "Battle", "Battle", "Battle", "Main Menu" }, loads);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        duo.Quit();
        Assert.True(Host.QuitRequested);
        // Unsubscribed so the handler does not run in later tests.
        SceneManager.sceneLoaded -= build;
    }
}

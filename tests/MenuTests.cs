/*
 * Checks the menu scripts that load scenes by build index or ask to quit, the start panel's pause,
 * and the loading screen's sayings and spinning wheel. It also checks the credits scroller's two
 * stop conditions. Host.SetScenes registers scene names in build order. UI objects are built by
 * hand with Make and Add and wired through Add's set-up callback.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Menus and scene loading, the loading screen, and the credits.
public class MenuTests : TestScene
{
    [Fact]
    public void MenusLoadTheSceneByBuildIndexAndQuitAsksToQuit()
    {
        // Build indices follow this order: 0 Main Menu, 1 Campaign, 2 Survival.
        Host.SetScenes("Main Menu", "Campaign", "Survival");
        MainMenuScript menu = Add<MainMenuScript>(Make("Main Menu"));
        menu.LoadScene(2);
        Assert.Equal(("Survival", 2), (SceneManager.GetActiveScene().name, SceneManager.GetActiveScene().buildIndex));
        // The menu object goes with the old scene, and Unity's == reports it as null.
        Assert.True(menu == null);

        Add<FinalGameScript>(Make("Final Panel")).LoadScene(0);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        Add<MainMenuScript>(Make("Main Menu")).Quit();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void StartPanelLeavesTheGamePausedBehindIt()
    {
        StartPanelScript panel = Add<StartPanelScript>(Make("Start Panel"));
        GameControllerScript game = panel.gameController = BattleScene.Build().game;
        // A second of frames with the start panel open leaves Time.time at 0, so time stayed
        // frozen from the start.
        Host.Run(1f);

        Assert.True(game.isPaused);
        Assert.Equal(0f, Time.time);
    }

    [Fact]
    public void LoadingScreenShowsEverySayingNeverTheSameTwiceInARowAndTheWheelTurnsBothWays()
    {
        TextMeshProUGUI text = Add<TextMeshProUGUI>(Make("Loading Text"));
        // The short delay makes the saying change hundreds of times within the 3000 frames.
        Add<LoadingScreenScript>(text.gameObject, l => { l.delay = 0.1f; l.loadingText = text; });
        GameObject wheel = Make("Loading Wheel");
        wheel.AddComponent<RectTransform>();
        LoadingWheelRotateScript rotate = Add<LoadingWheelRotateScript>(wheel);
        var shown = new List<string> { text.text };
        var turns = new HashSet<float>();

        for (int frame = 0; frame < 3000; frame++)
        {
            float before = wheel.transform.eulerAngles.z;
            int direction = rotate.direction;
            Host.Step();
            // A saying is recorded only when it differs from the last, so a repeat in a row would
            // go unrecorded and lower the count.
            if (shown.LastOrDefault() != text.text)
            {
                shown.Add(text.text);
            }
            // Frames where the wheel flips direction are skipped, since the step across a flip has
            // no single sign.
            if (frame > 0 && direction == rotate.direction)
            {
                // Wraps the z change into -180..180 and signs it by direction; e.g. 359.75 to 0.25
                // gives (0.25 - 359.75 + 540) % 360 - 180 = 0.5.
                turns.Add((float)System.Math.Round((wheel.transform.eulerAngles.z - before + 540f) % 360f - 180f, 2) * direction);
            }
        }

        // The first entry is the initial text; 19 distinct sayings must follow, and every turn
        // must be 0.5 degrees in the current direction.
        Assert.Equal(19, shown.Skip(1).Distinct().Count());
        Assert.InRange(shown.Count, 500, 600);
        Assert.Equal(new[] { 0.5f }, turns);
    }

    [Fact]
    public void CreditsScrollUntilTheTriggerIsSeenOrTheContinueButtonReachesMidScreen()
    {
        GameObject camera = Make("Main Camera", "MainCamera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        Add<Camera>(camera);
        CreditScrollerScript[] scrollers = new CreditScrollerScript[2];
        // The first scroller has its button far below and a trigger child, so only the trigger can
        // stop it; the second has its button above.
        for (int i = 0; i < 2; i++)
        {
            GameObject credits = Make("Credits");
            RectTransform rect = credits.AddComponent<RectTransform>();
            Button button = Add<Button>(Make("Continue"));
            button.transform.parent = rect;
            button.transform.position = new Vector3(0f, i == 0 ? -500f : 500f, 0f);
            scrollers[i] = Add<CreditScrollerScript>(credits, c => { c.speed = 0.5f; c.rect = rect; c.continueButton = button; });
        }
        GameObject end = Make("Credits End");
        end.transform.parent = scrollers[0].rect;
        // The trigger starts below the camera at (0,0,-10) and rises until the camera sees it,
        // near y -5 to -4.5.
        end.transform.position = new Vector3(0f, -20f, 0f);
        Add<SpriteRenderer>(end);
        Add<CreditScrollerTriggerScript>(end, t => t.creditScript = scrollers[0]);

        Host.Run(2f);
        Assert.False(scrollers[0].keepScrolling);
        Assert.InRange(end.transform.position.y, -5f, -4.5f);
        // The second scroller halts with its button at 540, the height this test takes as
        // mid-screen.
        Assert.Equal(540f, scrollers[1].continueButton.transform.position.y);

        // Another second leaves the trigger where it stopped, so the first scroller stays halted.
        Host.Run(1f);
        Assert.InRange(end.transform.position.y, -5f, -4.5f);
    }
}

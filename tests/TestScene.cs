using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene with a seeded Random.
public abstract class TestScene
{
    protected TestScene()
    {
        Host.Reset();
        UnityEngine.Random.InitState(7);
    }

    // The solo battle scene, started as the start button would; the test places its own enemies.
    protected static BattleScene Battle()
    {
        BattleScene scene = BattleScene.Build();
        Host.Step();
        scene.game.nextSpawnTime = 1000f;
        scene.game.StartWave();
        return scene;
    }

    protected static GameObject Spawn(GameObject prefab, float x, float y)
    {
        return UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    protected static GameObject Make(string name, string tag = "Untagged") => BattleScene.Make(name, tag);

    protected static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new() => BattleScene.Add(go, set);

    // A prefab with only a tag, to count the copies that the scripts make of it.
    protected static GameObject Marker(string tag)
    {
        GameObject prefab = Make(tag + " Marker", tag);
        Host.KeepAsPrefab(prefab);
        return prefab;
    }

    // A copy of player 1's ship, as player 2.
    protected static GameObject SecondPlayer(BattleScene scene, float x, float y)
    {
        GameObject ship = Spawn(scene.player, x, y);
        ship.GetComponent<ShipHealthController>().shipName = "Player 2";
        return ship;
    }

    static readonly Type[] widgetTypes = { typeof(TextMeshProUGUI), typeof(TMP_InputField), typeof(Button), typeof(Slider), typeof(Image), typeof(AudioSource) };

    // Gives each unset panel, widget or widget array of a UI script a blank object of its own.
    protected static T Widgets<T>(T script)
    {
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            if (field.GetValue(script) != null || (type != typeof(GameObject) && !widgetTypes.Contains(type)))
            {
                continue;
            }
            Func<object> make = () => type == typeof(GameObject) ? Make(field.Name)
                : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Make(field.Name), null);
            if (field.FieldType.IsArray)
            {
                Array array = Array.CreateInstance(type, 3);
                for (int i = 0; i < 3; i++)
                {
                    array.SetValue(make(), i);
                }
                field.SetValue(script, array);
            }
            else
            {
                field.SetValue(script, make());
            }
        }
        return script;
    }

    // A closed port panel for the game, with blank widgets; AssignShip picks its ship.
    protected static PortPanelScript PortPanel(GameControllerScript game)
    {
        PortPanelScript panel = Widgets(Add<PortPanelScript>(Make("Port Panel"), p =>
        {
            p.gameController = game;
            p.audioSource = Add<AudioSource>(p.gameObject);
            p.coinPanelScript = Widgets(Add<CoinPanelScript>(BattleScene.Make("Coins", parent: p.transform)));
        }));
        panel.gameObject.SetActive(false);
        return panel;
    }

    // Runs frames until the condition holds, for at most the given real seconds.
    protected static void RunUntil(Func<bool> condition, float seconds = 60f)
    {
        for (float t = 0; t < seconds && !condition(); t += Host.FixedStep)
        {
            Host.Step();
        }
    }
}

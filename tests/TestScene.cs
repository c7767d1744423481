using System;
using System.Linq;
using UnityEngine;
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

    // Runs frames until the condition holds, for at most the given real seconds.
    protected static void RunUntil(Func<bool> condition, float seconds = 60f)
    {
        for (float t = 0; t < seconds && !condition(); t += Host.FixedStep)
        {
            Host.Step();
        }
    }
}

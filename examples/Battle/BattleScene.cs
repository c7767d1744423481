/*
 * Assembles a whole battle in code: a camera, an effect and a cannonball template, two maps, the
 * player ship with its controllers, two enemy templates, UI panels, and a game controller wired to
 * all of them. Make creates each object with its tag, parent and local pose. Add attaches a
 * component and fills its fields through a callback, then returns it so it can be wired to other
 * components. Circle adds the circular colliders that the physics loop tests. Each template is
 * taken out of the scene with Host.KeepAsPrefab as soon as it is complete, so frames never send it
 * messages or test its colliders, and it is left for copying.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;

// Builds in code the objects that a solo campaign scene holds, with plain inspector-like values
// and blank placeholder art. The prefabs are kept out of the scene.
public class BattleScene
{
    public GameControllerScript game;
    public GameObject player;
    public GameObject enemy;
    public GameObject bigEnemy;
    public GameObject cannonball;
    public GameObject effect;
    public GameObject enemyLocator;

    /// <summary>
    /// Position and rotation are local to the parent, so children keep their place on a ship; with
    /// no parent they are world values. The angle turns about z, the only axis a flat scene needs.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged", Transform parent = null, float x = 0, float y = 0, float angle = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.transform.localRotation = Quaternion.Euler(0, 0, angle);
        return go;
    }

    /// <summary>
    /// Lets each call site set inspector-style fields inline and still get the component back, so
    /// it can be handed to other components.
    /// </summary>
    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        T component = go.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    /// <summary>
    /// With trigger true the circle only reports overlaps; with false it makes solid contacts.
    /// </summary>
    public static Collider2D Circle(GameObject go, float radius, bool trigger)
    {
        return Add<Collider2D>(go, c => { c.radius = radius; c.isTrigger = trigger; });
    }

    /// <summary>
    /// Placeholder frames named "Blank 0", "Blank 1" and so on; Sprites(4) gives four of them.
    /// </summary>
    static Sprite[] Sprites(int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = "Blank " + i }).ToArray();

    public static BattleScene Build()
    {
        var scene = new BattleScene();

        // The camera comes first, so its Start records the position the game controller resets it to.
        GameObject camera = Make("Main Camera", "MainCamera");
        // Sits at z = -10, behind the z = 0 plane that every other object is placed on.
        camera.transform.position = new Vector3(0, 0, -10);
        Add<Camera>(camera, c => c.orthographicSize = 5f);
        CameraFollowScript follow = Add<CameraFollowScript>(camera);
        Make("North Marker", "North Marker");

        // The single effect object is stored on the scene and also used below as every visual and
        // sound effect.
        GameObject effect = scene.effect = Make("Effect");
        Add<SelfDestructScript>(effect, s => s.lifetime = 1f);
        // Taken out of the scene before the first frame, so the template's own SelfDestructScript
        // is never sent any message; Host only messages objects still in the scene.
        Host.KeepAsPrefab(effect);

        GameObject ball = scene.cannonball = Make("Cannonball", "Ammo");
        Add<CannonballScript>(ball, c =>
        {
            c.damage = 10f;
            // The chained assignment points all four effect fields at the same template.
            c.explosionVFX = c.splashVFX = c.crashVFX = c.soundGenerator = effect;
        });
        Add<MoverScript>(ball, m => m.speed = 0.1f);
        // Both circles below share this body, so they never meet each other: Host skips pairs of
        // colliders that have the same Rigidbody2D.
        Add<Rigidbody2D>(ball);
        // The trigger finds ships, the solid circle crashes on obstructions.
        Circle(ball, 0.1f, true);
        Circle(ball, 0.1f, false);
        Host.KeepAsPrefab(ball);

        // Spawn arrays are flat x, y pairs: Map 1 gets three spawn points, (-8, 4), (8, -4) and
        // (8, 4), and Map 2 gets two, (-8, -4) and (8, 4).
        GameObject[] maps =
        {
            Map("Map 1", new[] { -8f, 4f, 8f, -4f, 8f, 4f }, -4f, -2.5f),
            Map("Map 2", new[] { -8f, -4f, 8f, 4f }, 4f, 2.5f)
        };

        GameObject player = scene.player = Make("Player Ship", "Player");
        SpriteRenderer hull = Add<SpriteRenderer>(player);
        Add<Rigidbody2D>(player);
        Circle(player, 0.35f, false);
        Add<ShipGoldController>(player);
        Add<KillCounterScript>(player);
        ShipHealthController health = Add<ShipHealthController>(player, h =>
        {
            h.shipName = "Player 1";
            h.sprites = Sprites(4);
            h.spriteRenderer = hull;
            // The ship starts at full health, with 100 of 100 HP.
            h.maxHP = h.currentHP = 100f;
            h.explosionVFX = effect;
            // Each upgrade table on this ship holds three costs and three values, and the two
            // arrays are kept the same length.
            h.healthUpgradeCost = new[] { 50, 100, 150 };
            h.healthUpgrade = new[] { 125, 150, 200 };
        });
        SpriteRenderer sails = Add<SpriteRenderer>(Make("Sails", parent: player.transform));
        Add<ShipSpeedController>(player, s =>
        {
            s.speed = 0.02f;
            s.rotateSpeed = 2f;
            s.sprite = sails;
            s.sprites = Sprites(3);
            // These names must match the host's axis names; Program sets "Rudder" but never sets
            // "Sails".
            s.rudderInputControlName = "Rudder";
            s.sailInputControlName = "Sails";
            s.speedUpgradeCost = new[] { 50, 100, 150 };
            s.speedUpgrade = new[] { 0.025f, 0.03f, 0.035f };
        });
        Add<ShipCannonController>(player, c =>
        {
            // Each spawn sits half a unit out to its side and is turned so that its local up
            // points outward: Euler(0, 0, 90) turns (0, 1, 0) into (-1, 0, 0) on the port side,
            // and -90 turns it into (1, 0, 0) on starboard.
            c.leftShotSpawn = Make("Left Shot Spawn", parent: player.transform, x: -0.5f, angle: 90).transform;
            c.rightShotSpawn = Make("Right Shot Spawn", parent: player.transform, x: 0.5f, angle: -90).transform;
            c.ammo = ball;
            c.cannonVFX = effect;
            c.reloadTime = 2f;
            c.range = 4f;
            // Program holds buttons with exactly these two names.
            c.firePortInput = "Fire Port";
            c.fireSBInput = "Fire Starboard";
            c.rangeUpgradeCost = new[] { 50, 100, 150 };
            c.rangeUpgrade = new[] { 5f, 6f, 7f };
            c.reloadUpgradeCost = new[] { 50, 100, 150 };
            // The reload values fall from the base of 2 to 1.6, 1.3 and then 1.
            c.reloadUpgrade = new[] { 1.6f, 1.3f, 1f };
        });
        Add<PlayerDieController>(player, d =>
        {
            d.remainsVFX = effect;
            d.shipHealthController = health;
        });
        // The follow target is set only now, because the player did not exist when the camera was
        // built.
        follow.followTarget = player;

        // The sloop and the frigate differ in hull radius and in health alone; Enemy builds each
        // one and takes it out of the scene.
        scene.enemy = Enemy("Pirate Sloop", 0.35f, 20f, 30f, ball, effect);
        scene.bigEnemy = Enemy("Pirate Frigate", 0.45f, 40f, 60f, ball, effect);

        GameObject locator = scene.enemyLocator = Make("Enemy Locator");
        SpriteRenderer arrow = Add<SpriteRenderer>(locator);
        Add<EnemyLocatorScript>(locator, l => { l.turnSpeed = 0.1f; l.image = arrow; });
        // Inactive, so Host.Wake skips it and it gets no Awake or Start until it is activated.
        locator.SetActive(false);

        GameObject winPanel = Make("Win Panel");
        TextMeshProUGUI winText = Add<TextMeshProUGUI>(winPanel);
        winPanel.SetActive(false);
        GameObject gameOverPanel = Make("Game Over Panel");
        Add<TextMeshProUGUI>(gameOverPanel, t => t.text = "Your ship is lost.");
        gameOverPanel.SetActive(false);
        GameObject gamePanel = Make("Game Panel");
        Add<CanvasGroup>(gamePanel);
        GameObject fireworks = Make("Fireworks Generator");
        FireworksGeneratorScript launcher = Add<FireworksGeneratorScript>(fireworks, f =>
        {
            f.fireworks = new[] { effect };
            f.delayMin = 0.5f;
            f.delayMax = 1.5f;
            f.y = 3f;
        });
        // Inactive at first, like the win panels built next to it.
        fireworks.SetActive(false);
        GameObject winGamePanel = Make("Win Game Panel");
        Add<TextMeshProUGUI>(winGamePanel, t => t.text = "The pirates are beaten. You have won!");
        Add<WinGamePanelScript>(winGamePanel, w => w.fireworksGenerator = fireworks);
        winGamePanel.SetActive(false);
        AudioSource musicBox = Add<AudioSource>(Make("Music Box"));

        GameObject startPosition = Make("Start Position");
        // The chained assignment gives the fireworks generator and the scene the same controller
        // instance.
        scene.game = launcher.gameController = Add<GameControllerScript>(Make("Game Controller", "Game Controller"), g =>
        {
            g.windSpeed = 1f;
            g.nextWindShift = 10f;
            g.windShiftMinDelay = 10f;
            g.windShiftMaxDelay = 20f;
            g.winPanel = winPanel;
            g.winPanelText = winText;
            g.gameOverPanel = gameOverPanel;
            g.gamePanel = gamePanel;
            g.winGamePanel = winGamePanel;
            // Only the sloop is listed here; the frigate is passed separately, along with its
            // chance value.
            g.enemies = new[] { scene.enemy };
            g.bigEnemy = scene.bigEnemy;
            g.bigEnemyChance = 25;
            g.musicBox = musicBox;
            g.winMusic = new AudioClip { name = "Win" };
            g.loseMusic = new AudioClip { name = "Lose" };
            g.bgMusic = new[] { new AudioClip { name = "Shanty" }, new AudioClip { name = "Broadside" } };
            g.pickRandomMap = true;
            // Both maps were built without KeepAsPrefab, so both are in the scene at this point.
            g.maps = maps;
            g.player1 = player;
            g.player1Health = health;
            // An empty object at the origin, used only for its transform.
            g.startPosition = startPosition.transform;
            g.camera = follow;
            g.enemyLocator = locator;
            g.survivalScore = 20;
        });
        return scene;
    }

    // A map holds its spawn points (x, y pairs) and one island.
    static GameObject Map(string name, float[] spawns, float islandX, float islandY)
    {
        GameObject map = Make(name);
        // spawns must have an even length, because each pass reads both i and i + 1.
        for (int i = 0; i < spawns.Length; i += 2)
        {
            Make("Spawn Point", "Enemy Spawn Point", map.transform, spawns[i], spawns[i + 1]);
        }
        // The island has no Rigidbody2D, so in Host's physics it meets only colliders that have a
        // body on their own object or on a parent.
        Circle(Make("Island", "Obstruction", map.transform, islandX, islandY), 0.8f, false);
        return map;
    }

    /// <summary>
    /// Builds one enemy template and removes it from the scene. The template starts at hardHealth,
    /// and both health values are handed to EnemyDifficultyAdjustmentController.
    /// </summary>
    static GameObject Enemy(string name, float radius, float easyHealth, float hardHealth, GameObject ball, GameObject effect)
    {
        GameObject enemy = Make(name, "Enemy");
        SpriteRenderer hull = Add<SpriteRenderer>(enemy);
        Rigidbody2D body = Add<Rigidbody2D>(enemy);
        Circle(enemy, radius, false);
        ShipHealthController health = Add<ShipHealthController>(enemy, h =>
        {
            h.shipName = name;
            h.sprites = Sprites(4);
            h.spriteRenderer = hull;
            // The template starts at its hard value, for example 30 HP for the sloop and 60 HP for
            // the frigate.
            h.maxHP = h.currentHP = hardHealth;
            h.explosionVFX = effect;
        });
        EnemyShipController ship = Add<EnemyShipController>(enemy, s =>
        {
            s.followRangeMin = 1f;
            s.followRangeMax = 3f;
            s.speed = 0.015f;
            s.turnSpeed = 0.05f;
            s.evasiveAngle = 2f;
            s.straightenUpMargin = 10f;
            s.stuckMargin = 0.3f;
            s.shipHealthController = health;
            s.body = body;
        });
        Animator animator = Add<Animator>(enemy);
        Add<EnemyDieScript>(enemy, d =>
        {
            d.shipHealthController = health;
            d.animator = animator;
            d.goldValue = 25;
            d.remainsVFX = effect;
            d.destroyOnDeath = true;
        });
        // This child has no body of its own, so Host finds the enemy's body through its parent. As
        // a result, its range circle of radius 3 never meets the enemy's own hull or sensors.
        GameObject guns = Make("Cannons", parent: enemy.transform);
        Circle(guns, 3f, true);
        EnemyCannonScript cannon = Add<EnemyCannonScript>(guns, c =>
        {
            c.shotSpawns = new[]
            {
                Make("Port Gun", parent: guns.transform, x: -radius - 0.2f, angle: 90).transform,
                Make("Starboard Gun", parent: guns.transform, x: radius + 0.2f, angle: -90).transform
            };
            c.shipHealthController = health;
            c.ammo = ball;
            c.cannonVFX = effect;
            c.reloadTime = 3f;
            c.range = 3.5f;
        });
        // The ship controller reuses the cannon's transforms, so these lines must come after the
        // cannon is built.
        ship.leftShotSpawn = cannon.shotSpawns[0];
        ship.rightShotSpawn = cannon.shotSpawns[1];
        foreach (string side in new[] { "Port Sensor", "Starboard Sensor" })
        {
            // Each sensor is tagged with its own name and placed ahead of its side of the hull;
            // for the sloop they sit at (-0.35, 0.55) and (0.35, 0.55).
            GameObject sensor = Make(side, side, enemy.transform, side == "Port Sensor" ? -radius : radius, radius + 0.2f);
            Circle(sensor, 0.3f, true);
            Add<EnemyNavigationScript>(sensor, n => n.shipController = ship);
        }
        Add<EnemyDifficultyAdjustmentController>(enemy, a =>
        {
            a.healthController = health;
            a.shipController = ship;
            a.cannons = new[] { cannon };
            a.easyHealth = easyHealth;
            a.hardHealth = hardHealth;
            a.easySpeed = 0.01f;
            a.hardSpeed = 0.015f;
            a.easyCannonReload = 4f;
            a.hardCannonReload = 3f;
        });
        // This call must come last, because it removes the object together with every child
        // Transform that exists when it runs.
        Host.KeepAsPrefab(enemy);
        return enemy;
    }
}

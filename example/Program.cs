// The start: does the engine's part. It builds scene 0 as Unity would load it, runs the frames
// and feeds the joystick and the on-screen buttons from commands read one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZALVALIX;

public static class Host
{
    public static UltimateJoystick joystick;
    public static Dictionary<string, Button> buttons;
    public static List<Transform> backgrounds;

    // A root starts inactive and is activated once wired; prefabs stay inactive.
    private static GameObject Node(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var node = new GameObject(name) { tag = tag };
        if (parent == null) node.SetActive(false);
        else node.transform.SetParent(parent, false);
        node.transform.localPosition = new Vector3(x, y);
        return node;
    }

    private static Collider2D Collider(GameObject node, float radius)
    {
        var collider = node.AddComponent<Collider2D>();
        collider.radius = radius;
        return collider;
    }

    private static SpriteRenderer Sprite(string name, Transform parent, float x = 0, float y = 0)
    {
        return Node(name, parent, x, y).AddComponent<SpriteRenderer>();
    }

    private static Text Label(string name, GameObject canvas)
    {
        return Node(name, canvas.transform).AddComponent<Text>();
    }

    private static Button Press(string name, GameObject canvas, Action onClick)
    {
        var button = Node(name, canvas.transform).AddComponent<Button>();
        button.onClick = onClick;
        buttons[name] = button;
        return button;
    }

    // A clip playing while flag is set (and AttackType is the given value), with its events.
    private static Animator.State Clip(string flag, float attackType, float length, params (float time, string name)[] events)
    {
        var clip = new AnimationClip { name = flag, length = length };
        clip.events = events.Select(e => new AnimationEvent { time = e.time, functionName = e.name }).ToArray();
        return new Animator.State { clip = clip, flag = flag, floatName = attackType < 0 ? null : "AttackType", floatValue = attackType };
    }

    private static GameObject Prefab(string name)
    {
        var prefab = Node(name);
        switch (name)
        {
            case "Bullet":
                var bullet = prefab.AddComponent<PlayerBullet>();
                bullet.damage = 25;
                bullet.speed = 15;
                prefab.AddComponent<Rigidbody2D>();
                prefab.AddComponent<SpriteRenderer>();
                Collider(prefab, 0.2f);
                break;
            case "Heart":
                prefab.AddComponent<Heart>();
                Collider(prefab, 0.5f);
                break;
            case "Coin":
                prefab.AddComponent<Coin>();
                Collider(prefab, 0.5f);
                break;
            case "Bullet_Item":
                prefab.AddComponent<BulletItem>();
                Collider(prefab, 0.5f);
                break;
            case "Enemy":
                var enemy = prefab.AddComponent<EnemyController>();
                prefab.AddComponent<Rigidbody2D>();
                enemy.flashColor = new Color(1, 0, 0);
                enemy.model = new EnemyController.EnemyModel { startHealth = 100, damage = 10, moveSpeed = 2, chaseSpeed = 1, attackRange = 1.5f, moveUpRange = 0.1f, moveHorizontalRange = 1 };
                var model = Node("Model", prefab.transform);
                model.AddComponent<Animator>().states.Add(Clip("Attacking", -1, 1,
                    (0.1f, "EquiptWeapon"), (0.5f, "DOApplyDame"), (0.8f, "UnEquipWeapon"), (0.95f, "AttackComplete")));
                model.AddComponent<EnemyEvent>().controller = enemy;
                var skin = prefab.AddComponent<EnemySkin>();
                skin.head = Sprite("Head", model.transform, 0, 0.8f);
                skin.body = Sprite("Body", model.transform);
                foreach (var part in new[] { skin.head, skin.body })
                {
                    part.gameObject.tag = "Enemy";
                    Collider(part.gameObject, 0.4f);
                    var path = part.gameObject.AddComponent<EnemyBodyPath>();
                    path.dameRate = part == skin.head ? 1.5f : 1;
                    path.enemyController = enemy;
                }
                skin.upperArm = new List<SpriteRenderer> { Sprite("UpperArm", model.transform) };
                skin.arm = new List<SpriteRenderer> { Sprite("Arm", model.transform) };
                skin.upperLeg = new List<SpriteRenderer> { Sprite("UpperLeg", model.transform) };
                skin.leg = new List<SpriteRenderer> { Sprite("Leg", model.transform) };
                enemy.bodyPaths = new List<SpriteRenderer> { skin.head, skin.body };
                enemy.healthBar = Sprite("HealthBar", prefab.transform, 0, 1.4f);
                break;
        }
        return prefab;
    }

    // Scene 0.
    public static void Build()
    {
        buttons = new Dictionary<string, Button>();

        var audio = Node("Audio").AddComponent<Audio>();
        audio.clips = Enum.GetNames(typeof(AudioList)).Select(n => new AudioClip { name = n }).ToList();
        audio.sources = new List<AudioSource> { audio.gameObject.AddComponent<AudioSource>() };

        var pool = Node("Pool").AddComponent<Pool>();
        pool.prefabs = Enum.GetNames(typeof(PoolList)).Select(Prefab).ToList();

        var ads = Node("Monetization").AddComponent<Monetization>();
        ads.interstitialId = "interstitial";
        ads.rewardVideoId = "reward-video";

        var player = Node("Player");
        Collider(Node("Body", player.transform, 0, 1, "Player"), 1);
        var controller = player.AddComponent<PlayerController>();
        controller.min = -3;
        controller.max = 1;
        controller.flashColor = new Color(1, 0, 0);
        controller.model = new PlayerController.PlayerModel { StartHealth = 100, StartBullet = 10, moveSpeed = 5, attackCooldown = 0.5f };
        var model = Node("Model", player.transform);
        controller.bodyPaths = new List<SpriteRenderer> { model.AddComponent<SpriteRenderer>() };
        var animator = model.AddComponent<Animator>();
        animator.states.Add(Clip("Attack", 0, 0.3f, (0.02f, "EquipGun"), (0.1f, "Shot"), (0.25f, "OnAttackingComplete")));
        animator.states.Add(Clip("Attack", 1, 0.4f, (0.02f, "EquiptSword"), (0.15f, "SwordAttack"), (0.35f, "OnAttackingComplete")));
        var events = model.AddComponent<CharacterEvent>();
        events.controller = controller;
        events.gun = Node("Gun", model.transform, 0.5f);
        events.sword = Node("Sword", model.transform, 0.8f);
        events.shotPosition = Node("ShotPosition", model.transform, 1, 0.2f).transform;
        Collider(events.sword, 0.8f);
        var sword = events.sword.AddComponent<Sword>();
        sword.damage = 30;
        sword.controller = controller;
        sword.bloodPos = events.sword.transform;
        Node("Camera", player.transform, tag: "MainCamera").AddComponent<Camera>();

        var ui = Node("UI").AddComponent<UI>();
        ui.gameCavas = Node("GameCanvas", ui.transform);
        ui.gOCanvas = Node("GameOverCanvas", ui.transform);
        ui.gOCanvas.SetActive(false);
        ui.scoreText = Label("Score", ui.gameCavas);
        ui.coinText = Label("Coin", ui.gameCavas);
        ui.bulletText = Label("Bullet", ui.gameCavas);
        controller.view.healthFill = Node("HealthFill", ui.gameCavas.transform).AddComponent<Image>();
        joystick = Node("Joystick", ui.gameCavas.transform).AddComponent<UltimateJoystick>();
        joystick.joystickName = "PlayerController";
        Press("gun", ui.gameCavas, controller.GunAttack);
        Press("sword", ui.gameCavas, controller.SwordAttack);
        Press("pause", ui.gameCavas, () => ui.Pause(true));
        Press("resume", ui.gameCavas, () => ui.Pause(false));
        ui.gOScoreText = Label("GameOverScore", ui.gOCanvas);
        ui.bestScoreText = Label("BestScore", ui.gOCanvas);
        ui.reviveCostText = Label("ReviveCost", ui.gOCanvas);
        ui.freeReviveBtn = Press("revive", ui.gOCanvas, controller.Revive);
        ui.costReviveBtn = Press("revivecost", ui.gOCanvas, controller.ReviveWithCost);
        Press("retry", ui.gOCanvas, controller.Retry);

        var spawner = Node("EnemySpawner").AddComponent<EnemySpawner>();
        spawner.spawnRange = 10;
        spawner.startSpawnRate = 3;
        spawner.minSpawnRate = 1;
        spawner.spawnRateReduceSpeed = 0.05f;

        var background = Node("Background").AddComponent<BackgroundSystem>();
        background.width = 10;
        background.pieces = 3;
        background.moveSpeed = -1;
        backgrounds = background.backgrounds = new[] { -10, 0, 10 }.Select(x => Node("Piece", background.transform, x).transform).ToList();

        foreach (var root in new Component[] { audio, pool, ads, ui, controller, spawner, background })
            root.gameObject.SetActive(true);
    }

    // Runs one command: move X Y FRAMES, wait FRAMES, or an on-screen button and a frame.
    public static void Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "move")
        {
            joystick.axis = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
            Frames(int.Parse(words[3]));
            joystick.axis = Vector2.zero;
        }
        else if (words[0] == "wait") Frames(int.Parse(words[1]));
        else if (buttons.TryGetValue(words[0], out var button))
        {
            button.Press();
            Frames(1);
        }
        else Console.WriteLine("unknown command: " + command);
    }

    private static void Frames(int count)
    {
        for (var i = 0; i < count; i++) Engine.Step();
    }

    // One line read off the HUD and the scene.
    public static string Status()
    {
        var ui = UI.instance;
        var player = PlayerController.instance;
        return FormattableString.Invariant($"score {ui.scoreText.text} | {ui.bestScoreText.text} | coins {ui.coinText.text} | bullets {ui.bulletText.text} | health {player.view.healthFill.fillAmount:0.00} | game over {(ui.gOCanvas.activeSelf ? "shown" : "hidden")} | revive {(ui.freeReviveBtn.interactable ? "on" : "off")}, for coins {(ui.costReviveBtn.interactable ? "on" : "off")} | enemies {UnityEngine.Object.FindObjectsOfType<EnemyController>().Length} | player ({player.transform.position.x:0.0}, {player.transform.position.y:0.0}) {player.direction} | background {string.Join(" ", backgrounds.Select(b => b.position.x.ToString("0.0", CultureInfo.InvariantCulture)))}");
    }
}

public static class Program
{
    public static void Main()
    {
        UnityEngine.Random.InitState(1);
        SceneManager.scenes.Add(Host.Build);
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Host.Run(line);
            Console.WriteLine(Host.Status());
        }
    }
}

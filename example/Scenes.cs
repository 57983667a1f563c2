// The host's part for each scene: the objects, tags, names, components and serialized fields that
// the scene file would hold, laid out when SceneManager loads the scene by name. Sprites, clips and
// particle effects are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

    /// <summary>An object of the loaded scene, or one of its prefabs, by name.</summary>
    public static GameObject Get(string name) => made[name];

    public static IEnumerable<GameObject> All => made.Values;

    /// <summary>Puts the mouse over a world point, as seen by the main camera.</summary>
    public static void MouseAt(Vector3 world)
    {
        var screen = Camera.main.WorldToScreenPoint(world);
        Input.mousePosition = new Vector3(screen.x, screen.y, 0);
    }

    /// <summary>Hands the layouts to the engine and loads the first scene.</summary>
    public static void Start(string scene)
    {
        SceneManager.sceneLayout = Lay;
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    static void Lay(string scene)
    {
        made.Clear();
        if (scene == "Main")
            MainMenu();
        else if (scene == "HelpScene")
            Help();
        else if (scene == "SettingScene")
            Setting();
        else if (scene == "MonsterGameScene")
            Game();
        else if (scene == "BallScene")
            Ball();
    }

    static void MainMenu()
    {
        var global = Menu();
        var highScore = Add<Text>(Make("HighScoreText", "button-main", made["Canvas"]));
        Add<MainScript>(Make("MainScript"), ("highScoreText", highScore));
        Button("PlayButton", global.PlayButtonClick);
        Button("SettingsButton", global.LoadSetting);
        Button("HelpButton", global.LoadHelp);
        Button("QuitButton", global.QuitClick);
        Button("AdminButton", global.SetLevelForAdmin);
    }

    static void Help()
    {
        var global = Menu();
        Button("PlayButton", global.PlayButtonClick);
        Button("HomeButton", global.LoadHome);
    }

    static void Setting()
    {
        var global = Menu();
        var finger = Button("FingerButton", null);
        var joystick = Button("JoystickButton", null);
        var popup = Make("LevelPopup", parent: made["Canvas"], active: false);
        var settings = Add<SettingControllerScript>(Make("SettingController"),
            ("popupCanvas", popup), ("fingerObject", finger), ("joysticObject", joystick),
            ("fingerCheck", Make("FingerCheck", parent: finger.gameObject)), ("joystickCheck", Make("JoystickCheck", parent: joystick.gameObject)),
            ("fingerText", Add<Text>(Make("FingerText", parent: finger.gameObject), ("text", "Finger"))),
            ("joystickText", Add<Text>(Make("JoystickText", parent: joystick.gameObject), ("text", "Joystick"))),
            ("levelInput", Add<InputField>(Make("LevelInput", parent: popup))));
        finger.onClick = settings.FingerClick;
        joystick.onClick = settings.JoystickClick;
        Button("LevelButton", settings.PopupOpen);
        Button("CloseButton", settings.PopupClose, popup);
        Button("HomeButton", global.LoadHome);
    }

    /// <summary>The game: GameManager starts first, then the creature (its Start sets Playing), then UIManagerScript.</summary>
    static void Game()
    {
        var game = Add<GameManager>(Make("GameManager"));
        Add<LevelManager>(Make("LevelManager"));
        var sounds = Sounds();
        Effects();
        var splash = new[] { "SplashRed", "SplashBlue", "SplashGreen" }.Select(name => Prefab(name)).ToArray();
        var monsters = new[] { "Red", "Blue", "Green" }.Select(colour => Prefab("Monster" + colour, "monster" + colour, typeof(MonsterScript))).ToArray();
        var changers = new[] { "Red", "Blue", "Green" }.Select(colour => Prefab("ColorChanger" + colour, "colorChanger" + colour, typeof(ColorChangeScript))).ToArray();
        var key = Prefab("LevelKey", "levelKey", typeof(RotateScript));
        Set(key.GetComponent<RotateScript>(), "speedDirection", -1f);

        var canvas = Make("Canvas");
        var container = Make("LevelContainer", active: false);
        for (int level = 1; level <= 25; level += 2)
            Make("Level-" + level, parent: container, active: false);
        var levelPanel = Make("LevelPanel", parent: canvas, active: false);
        var infoPanel = Make("GameInfoPanel", parent: canvas, active: false);
        var gamePanel = Make("GamePanel", parent: canvas);
        var overPanel = Make("GameOverPanel", parent: canvas, active: false);
        var completePanel = Make("LevelCompletePanel", parent: canvas, active: false);
        UIManagerScript ui = null;
        Button("PauseButton", () => { game.PauseGame(); game.SetTimescale(0); }, gamePanel);
        Button("ResumeButton", game.UnPauseGame, gamePanel);
        Button("SoundOffButton", () => sounds.PauseUnpauseSounds(false), gamePanel);
        Button("SoundOnButton", () => sounds.PauseUnpauseSounds(true), gamePanel);
        Button("PlayAgainButton", () => ui.PlayAgain(), overPanel);
        Button("HomeButton", () => ui.BackToHome(), overPanel);
        Button("NextLevelButton", () => ui.PlayAgain(), completePanel);
        var pad = Make("Joystick", parent: canvas);
        pad.transform.position = new Vector3(90, 90, 0);
        Add<RectTransform>(pad, ("sizeDelta", new Vector2(300, 300)), ("pivot", Vector2.zero));
        Add<Image>(pad);
        var knob = Make("Knob", parent: pad);
        Add<RectTransform>(knob);
        Add<Image>(knob);
        var joystick = Add<VirtualJoystick>(pad);

        var player = Make("Player");
        Add<SpriteRenderer>(player, ("sprite", Sprite("PlayerRed")));
        Add<Rigidbody2D>(player);
        Add<CircleCollider2D>(player);
        Make("MusicalNotes", parent: player, active: false);
        var creature = Add<MonsterPlayerScript>(player, ("SplashRed", splash[0]), ("SplashBlue", splash[1]), ("SplashGreen", splash[2]),
            ("BonusUp", Prefab("BonusUp")), ("BonusDown", Prefab("BonusDown")), ("PlusOne", Prefab("PlusOne")), ("virtualJoystick", joystick));
        foreach (var field in typeof(MonsterPlayerScript).GetFields().Where(f => f.FieldType == typeof(Sprite)))
            field.SetValue(creature, field.Name == "PlayerRed" ? player.GetComponent<SpriteRenderer>().sprite : Sprite(field.Name));
        Add<PlayerRotateScript>(player, ("virtualJoystick", joystick), ("virtualJoystickObject", pad));

        var camera = MainCamera(11).gameObject;
        Add<CameraController>(camera, ("player", player));
        Add<CameraShake>(camera).enabled = false;
        var touch = Make("TouchArea", parent: camera);
        Add<BoxCollider2D>(touch, ("size", new Vector2(12.4f, 22)));
        Add<PlayerMouseController>(touch);
        var zoom = Make("ZoomButton", parent: camera);
        zoom.transform.localPosition = new Vector3(5, -9, 1);
        Add<BoxCollider2D>(zoom);
        Add<ZoomScript>(zoom, ("canvasGameUI", gamePanel), ("player", player), ("arrowDown", Prefab("ArrowDown")));

        ui = Add<UIManagerScript>(Make("UIManager"), ("levelContainer", container), ("canvasLevel", levelPanel),
            ("levelText", Label("LevelText", levelPanel)), ("levelInfoText", Label("LevelInfoText", levelPanel)), ("sparks", Make("Sparks", active: false)),
            ("gameInfo", infoPanel), ("gameInfoText", Label("GameInfoText", infoPanel)), ("canvasGameOverUI", overPanel), ("canvasGameUI", gamePanel),
            ("canvasLevelCompleteUI", completePanel), ("player", player), ("topScoreText", Label("ScoreText", gamePanel)),
            ("timeText", Label("TimeText", gamePanel)), ("gameOverScoreText", Label("GameOverScoreText", overPanel)));
        Add<SpawnerScript>(Make("Spawner"), ("levelKey", key), ("player", player), ("SkullObject", Prefab("Skull", "skull")),
            ("HeartObject", Prefab("Heart", "heart", typeof(RotateScript))), ("headPhone", Prefab("Headphone", "headphone")),
            ("monsterList", monsters), ("colorChangerList", changers));
        Walls("wall", 17.5f, 30.5f, 1);
        var music = Make("BackgroundMusic");
        Add<AudioSource>(music, ("clip", new AudioClip("BackgroundMusic", 120)));
        Add<MusicScript>(music);
    }

    /// <summary>The ball scene, which no script loads by name: the host opens it.</summary>
    static void Ball()
    {
        MainCamera(5);
        Sounds();
        Effects();
        Add<InputFollower>(Make("InputFollower", "InputFollower"));
        var ball = Make("Ball");
        ball.transform.position = new Vector3(0, -2, 0);
        var container = Make("ArrowContainer", parent: ball);
        Add<SpriteRenderer>(Make("Arrow", "ArrowPlane", container));
        Add<BallScript>(ball, ("arrowSmall", Sprite("ArrowSmall")), ("arrowMiddle", Sprite("ArrowMiddle")), ("arrowLong", Sprite("ArrowLong")), ("ArrowContainer", container));
        Add<Rigidbody2D>(ball);
        Add<CircleCollider2D>(ball);
        var gold = Make("Gold", "Gold");
        gold.transform.position = new Vector3(-1.2f, 1, 0);
        Add<CircleCollider2D>(gold);
        Add<GoldScript>(gold);
        var enemy = Make("Enemy", "Enemy");
        enemy.transform.position = new Vector3(1.2f, 1, 0);
        Add<CircleCollider2D>(enemy);
        Add<Enemy>(enemy);
        Walls("Wall", 2.9f, 5, 0.2f);
        var rolling = Make("RollingBall");
        rolling.transform.position = new Vector3(-1.5f, -4, 0);
        Add<Rigidbody2D>(rolling);
        Add<BallMovement>(rolling);
        var steered = Make("SteeredBall");
        steered.transform.position = new Vector3(1.5f, -4, 0);
        Add<Rigidbody2D>(steered);
        var steering = Make("Steering");
        steering.transform.position = new Vector3(1.5f, -3, 0);
        Add<BoxCollider2D>(steering);
        Add<BallMovementDrag>(steering, ("player", steered));
    }

    /// <summary>Four tagged walls of the given thickness, centred at x = ±halfWidth and y = ±halfHeight.</summary>
    static void Walls(string tag, float halfWidth, float halfHeight, float thickness)
    {
        foreach (var (name, x, y, width, height) in new (string, float, float, float, float)[] { ("WallTop", 0, halfHeight, 2 * halfWidth + thickness, thickness), ("WallBottom", 0, -halfHeight, 2 * halfWidth + thickness, thickness),
            ("WallLeft", -halfWidth, 0, thickness, 2 * halfHeight + thickness), ("WallRight", halfWidth, 0, thickness, 2 * halfHeight + thickness) })
        {
            var wall = Make(name, tag);
            wall.transform.position = new Vector3(x, y, 0);
            Add<BoxCollider2D>(wall, ("size", new Vector2(width, height)));
        }
    }

    /// <summary>Sound effects with placeholder clips, and the object that plays the headphone tracks.</summary>
    static SoundHelper Sounds()
    {
        var headMusic = Make("HeadMusic");
        Add<AudioSource>(headMusic);
        var sounds = Add<SoundHelper>(Make("SoundHelper"), ("headMusicGameObject", headMusic),
            ("headPhoneList", new[] { new AudioClip("Track1", 60), new AudioClip("Track2", 60), new AudioClip("Track3", 60) }));
        foreach (var field in typeof(SoundHelper).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(sounds, new AudioClip(field.Name, 1));
        return sounds;
    }

    static void Effects()
    {
        Add<EffectHelper>(Make("EffectHelper"), ("goldExplosion", Add<ParticleSystem>(Make("GoldExplosion", prefab: true), ("startLifetime", 1f))),
            ("playerExplosion", Add<ParticleSystem>(Make("PlayerExplosion", prefab: true), ("startLifetime", 1f))));
    }

    /// <summary>A prefab with a placeholder sprite; a tagged one has a collider and the given script.</summary>
    static GameObject Prefab(string name, string tag = "Untagged", Type script = null)
    {
        var prefab = Make(name, tag, prefab: true);
        Add<SpriteRenderer>(prefab, ("sprite", Sprite(name)));
        if (tag != "Untagged")
            Add<CircleCollider2D>(prefab);
        if (script != null)
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(prefab, null);
        return prefab;
    }

    static Sprite Sprite(string name) => new Sprite { name = name };

    static Text Label(string name, GameObject parent) => Add<Text>(Make(name, parent: parent));

    /// <summary>What every menu scene holds: a camera, its LevelManager, the button handlers and a canvas.</summary>
    static GlobalScript Menu()
    {
        MainCamera(5);
        Add<LevelManager>(Make("LevelManager"));
        Make("Canvas");
        return Add<GlobalScript>(Make("GlobalScript"));
    }

    static Camera MainCamera(float size)
    {
        var camera = Make("Main Camera", "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        return Add<Camera>(camera, ("orthographicSize", size));
    }

    static Button Button(string name, Action onClick, GameObject parent = null)
    {
        var gameObject = Make(name, parent: parent ?? made["Canvas"]);
        Add<Image>(gameObject);
        var button = Add<Button>(gameObject);
        button.onClick = onClick;
        return button;
    }

    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool active = true, bool prefab = false)
    {
        var gameObject = new GameObject(name, prefab) { tag = tag };
        gameObject.transform.parent = parent?.transform;
        gameObject.SetActive(active);
        made[name] = gameObject;
        return gameObject;
    }

    /// <summary>Adds a component with the field values a scene file would give it.</summary>
    static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component, new()
    {
        var component = gameObject.AddComponent<T>();
        foreach (var (field, value) in fields)
            Set(component, field, value);
        return component;
    }

    static void Set(Component component, string field, object value)
        => component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
}

// The host's part for each scene: the objects, tags, names, components and serialized fields that
// the scene file would hold, laid out when SceneManager loads the scene by name. Sprites, clips and
// particle effects are blank placeholders.
using System;
using System.Collections.Generic;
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
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }
}

// The example host: starts at Main and plays one short scripted session as a player would,
// printing after each step the scene that is loaded and what its texts and panels show.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

PlayerPrefs.DeleteAll();
UnityEngine.Random.InitState(7);
Scenes.Start("Main");
Engine.Run(1.2f);
Show("opened the game");
Click("SettingsButton", "pressed Settings");
Click("JoystickButton", "chose the joystick");
Click("FingerButton", "chose finger steering");
Click("LevelButton", "opened the level popup");
Scenes.Get("LevelInput").GetComponent<InputField>().text = "3";
Click("CloseButton", "typed 3 and closed the popup");
Click("HomeButton", "went home");
Engine.Run(1.2f);
Show("waited for the count-up");
Click("PlayButton", "pressed Play the first time");
Click("PlayButton", "pressed Play again");

static void Click(string button, string what)
{
    Scenes.Get(button).GetComponent<Button>().Click();
    Engine.Run(0.1f);
    Show(what);
}

/// <summary>Prints the loaded scene, its shown texts and panels, and the highlighted control.</summary>
static void Show(string what)
{
    System.Console.WriteLine($"[{SceneManager.activeSceneName}] {what}");
    foreach (var shown in Scenes.All.Where(o => o != null && o.activeInHierarchy))
    {
        var text = shown.GetComponent<Text>();
        var field = shown.GetComponent<InputField>();
        if (text != null || field != null)
            System.Console.WriteLine($"    {shown.name}: \"{text?.text ?? field.text}\"");
        else if (shown.name.EndsWith("Button") && shown.GetComponent<Image>().color.a < 1)
            System.Console.WriteLine($"    {shown.name}: dimmed");
        else if (shown.name.EndsWith("Popup") || shown.name.EndsWith("Panel"))
            System.Console.WriteLine($"    {shown.name}: shown");
    }
    if (SceneManager.activeSceneName == "SettingScene")
        System.Console.WriteLine($"    stored: level {LevelManager.Instance.GetLevel()}, joystick {LevelManager.Instance.GetIsJoystick()}");
}

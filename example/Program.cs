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
Engine.Run(4.5f);
Show("waited for the monsters");
Steer(() => Nearest("monsterRed"), () => Scenes.Get("ScoreText").GetComponent<Text>().text != "0/15", "steered to the nearest red monster");
Input.Press(Scenes.Get("ZoomButton"));
Engine.Step();
Show("held the zoom button");
Input.Release();
Engine.Step();
Show("let the zoom button go");
Steer(() => new Vector3(-30, Scenes.Get("Player").transform.position.y, 0), () => Scenes.Get("Player") == null, "steered left into the wall");
Engine.Run(1.5f);
Show("watched the score count up");
Click("HomeButton", "pressed Home");
SceneManager.LoadScene("BallScene");
Engine.Run(0.1f);
Show("opened the ball scene");
var gold = Scenes.Get("Gold").transform.position;
Fling(Scenes.Get("Ball").transform.position - (gold - Scenes.Get("Ball").transform.position).normalized, "flung the ball away from a drag toward the bottom right");
Engine.Run(0.5f);
Show("watched the ball take the gold and reach the wall");
Scenes.MouseAt(new Vector3(1, 0, 0));
Input.Press();
Engine.Step();
Input.Release();
Engine.Run(1f);
Show("clicked right of the centre");
Scenes.MouseAt(new Vector3(-1, 2, 0));
Input.Press(Scenes.Get("Steering"));
Engine.Step();
Scenes.MouseAt(new Vector3(2, 0, 0));
Engine.Step();
Input.Release();
Engine.Step();
Show("dragged on the steering pad");

/// <summary>Presses on the ball, drags to a world point and lets go.</summary>
static void Fling(Vector3 to, string what)
{
    Scenes.MouseAt(Scenes.Get("Ball").transform.position);
    Input.Press(Scenes.Get("Ball"));
    Engine.Step();
    Scenes.MouseAt(to);
    Engine.Run(0.05f);
    Show("dragging");
    Input.Release();
    Engine.Step();
    Show(what);
}

/// <summary>Drags on the touch area from the screen centre toward a target until done, as a finger would.</summary>
static void Steer(System.Func<Vector3> target, System.Func<bool> done, string what)
{
    var centre = new Vector3(Screen.width / 2, Screen.height / 2, 0);
    Input.mousePosition = centre;
    Input.Press(Scenes.Get("TouchArea"));
    Engine.Step();
    for (int frame = 0; frame < 1200 && !done(); frame++)
    {
        Input.mousePosition = centre + (target() - Scenes.Get("Player").transform.position).normalized * 100;
        Engine.Step();
    }
    Input.Release();
    Engine.Step();
    Show(what);
}

static Vector3 Nearest(string tag)
{
    var from = Scenes.Get("Player").transform.position;
    return GameObject.FindGameObjectsWithTag(tag).Select(o => o.transform.position).OrderBy(p => (p - from).magnitude).First();
}

static void Click(string button, string what)
{
    Scenes.Get(button).GetComponent<Button>().Click();
    Engine.Run(0.3f);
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
        else if (shown.name.EndsWith("Button") && shown.GetComponent<Image>()?.color.a < 1)
            System.Console.WriteLine($"    {shown.name}: dimmed");
        else if (shown.name.EndsWith("Popup") || shown.name.EndsWith("Panel"))
            System.Console.WriteLine($"    {shown.name}: shown");
    }
    if (SceneManager.activeSceneName == "MonsterGameScene")
    {
        var player = Scenes.Get("Player");
        var camera = Camera.main;
        int monsters = new[] { "monsterRed", "monsterBlue", "monsterGreen" }.Sum(tag => GameObject.FindGameObjectsWithTag(tag).Length);
        System.Console.WriteLine($"    state {GameManager.Instance?.gameState}, {monsters} monsters, camera at {camera.transform.position} size {camera.orthographicSize}");
        System.Console.WriteLine(player == null ? "    the creature is gone" : $"    creature at {player.transform.position}, size {player.transform.localScale.x:0.0}");
    }
    if (SceneManager.activeSceneName == "BallScene")
    {
        var ball = Scenes.Get("Ball");
        var arrow = Scenes.Get("Arrow");
        System.Console.WriteLine(ball == null ? "    the ball is gone" : $"    ball at {ball.transform.position}, moving {ball.GetComponent<Rigidbody2D>().velocity}");
        System.Console.WriteLine(arrow == null || !arrow.GetComponent<SpriteRenderer>().enabled ? "    arrow hidden" : $"    arrow {arrow.GetComponent<SpriteRenderer>().sprite.name}, turned {Scenes.Get("ArrowContainer").transform.up}");
        System.Console.WriteLine($"    gold {(Scenes.Get("Gold") == null ? "taken" : "there")}, sounds: {string.Join(", ", UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Select(s => ((AudioSource)s).clip?.name).Where(n => n != null))}");
        System.Console.WriteLine($"    rolling ball spin {Scenes.Get("RollingBall").GetComponent<Rigidbody2D>().angularVelocity:0}, step {Scenes.Get("RollingBall").GetComponent<BallMovement>().velocity:0.00}; steered ball spin {Scenes.Get("SteeredBall").GetComponent<Rigidbody2D>().angularVelocity:0}");
    }
    if (SceneManager.activeSceneName == "SettingScene")
        System.Console.WriteLine($"    stored: level {LevelManager.Instance.GetLevel()}, joystick {LevelManager.Instance.GetIsJoystick()}");
}

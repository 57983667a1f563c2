/*
 * Tests drive the menu, help and settings scenes through a scripted loader, clicks and timed
 * engine steps. They then check visible texts, button alphas, the active scene and values read
 * back from LevelManager.Instance. Loading a scene with name-value pairs seeds stored values such
 * as LEVEL and IS_JOYSTICK, and each test sets up its own scene before clicking.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LevelGoalRisesEveryTwoLevelsAndStaysAtTheLastPastTwenty()
    {
        Play.Load("Main");
        var levels = LevelManager.Instance;
        levels.SetLevel(1);
        // Goals per level, as asserted: level 1 gives 10, level 3 gives 15, and level 25, past
        // twenty, still gives 60.
        Assert.Equal(10, levels.GetLevelMonsterGool());
        levels.SetLevel(3);
        Assert.Equal(15, levels.GetLevelMonsterGool());
        levels.SetLevel(25);
        Assert.Equal(60, levels.GetLevelMonsterGool());
    }

    [Fact]
    public void MainMenuCountsUpToTheSavedLevel()
    {
        Play.Load("Main", ("LEVEL", 3));
        Assert.Equal("Level 1", Play.Text("HighScoreText"));
        // Each 0.35-second step raises the shown level by one until it reaches the seeded 3, and a
        // further second leaves it there.
        Engine.Run(0.35f);
        Assert.Equal("Level 2", Play.Text("HighScoreText"));
        Engine.Run(0.35f);
        Assert.Equal("Level 3", Play.Text("HighScoreText"));
        Engine.Run(1f);
        Assert.Equal("Level 3", Play.Text("HighScoreText"));

        // Without a seeded LEVEL the count stays at 1.
        Play.Load("Main");
        Engine.Run(1f);
        Assert.Equal("Level 1", Play.Text("HighScoreText"));
    }

    [Fact]
    public void PlayShowsHelpOnlyTheFirstTime()
    {
        Play.Load("Main");
        Play.Click("PlayButton");
        Assert.Equal("HelpScene", SceneManager.activeSceneName);
        // The first Play click clears the first-time flag, so the second click goes straight to
        // the game scene.
        Assert.Equal(0, LevelManager.Instance.GetFirstTime());
        Play.Click("PlayButton");
        Assert.Equal("MonsterGameScene", SceneManager.activeSceneName);
    }

    [Theory]
    [InlineData("Main", "SettingsButton", "SettingScene")]
    [InlineData("Main", "HelpButton", "HelpScene")]
    [InlineData("Main", "AdminButton", "HelpScene")]
    [InlineData("Main", "QuitButton", "Main")]
    [InlineData("HelpScene", "HomeButton", "Main")]
    [InlineData("SettingScene", "HomeButton", "Main")]
    public void MenuButtonsLoadTheirScenes(string scene, string button, string loaded)
    {
        Play.Load(scene);
        var before = Scenes.Get("Main Camera");
        Play.Click(button);
        // Unity's overloaded equality treats a destroyed object as null, so this checks that the
        // old scene's camera was torn down.
        Assert.True(before == null);
        Assert.Equal(loaded, SceneManager.activeSceneName);
    }

    [Fact]
    public void SettingsShowAndStoreTheControlMode()
    {
        Play.Load("SettingScene", ("IS_JOYSTICK", 1));
        AssertChosen("Joystick", "Finger");
        Play.Click("FingerButton");
        AssertChosen("Finger", "Joystick");
        Assert.Equal(0, LevelManager.Instance.GetIsJoystick());
        Play.Click("JoystickButton");
        AssertChosen("Joystick", "Finger");
        Assert.Equal(1, LevelManager.Instance.GetIsJoystick());

        // An out-of-range value such as 5 is shown as Finger and read back as 0.
        Play.Load("SettingScene", ("IS_JOYSTICK", 5));
        AssertChosen("Finger", "Joystick");
        Assert.Equal(0, LevelManager.Instance.GetIsJoystick());
    }

    /// <summary>
    /// The chosen mode is drawn fully opaque and the other at half alpha.
    /// </summary>
    static void AssertChosen(string chosen, string other)
    {
        Assert.Equal(1f, Play.Get<Image>(chosen + "Button").color.a);
        Assert.Equal(1f, Play.Get<Text>(chosen + "Text").color.a);
        Assert.Equal(0.5f, Play.Get<Image>(other + "Button").color.a);
        Assert.Equal(0.5f, Play.Get<Text>(other + "Text").color.a);
    }

    [Theory]
    [InlineData("-5", 5)]
    [InlineData("abc", 4)]
    [InlineData("0", 4)]
    public void LevelPopupStoresTheTypedLevel(string typed, int stored)
    {
        Play.Load("SettingScene", ("LEVEL", 4));
        var popup = Scenes.Get("LevelPopup");
        Play.Click("LevelButton");
        Assert.True(popup.activeSelf);
        Assert.Equal("4", Play.Get<InputField>("LevelInput").text);

        Play.Get<InputField>("LevelInput").text = typed;
        var log = new StringWriter();
        // Errors written while closing are captured so that a swallowed exception still fails the
        // test, and standard error is restored before the asserts.
        Console.SetError(log);
        Play.Click("CloseButton");
        Engine.Run(0.1f);
        Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
        Assert.False(popup.activeSelf);
        Assert.Equal(stored, LevelManager.Instance.GetLevel());
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Equal("SettingScene", SceneManager.activeSceneName);
    }
}

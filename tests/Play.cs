using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Engine state is static (one scene, one clock, one PlayerPrefs), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes from a clean engine and plays them as the host would.</summary>
static class Play
{
    public static void Load(string scene, params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        Random.InitState(1);
        Time.timeScale = 1;
        AudioListener.volume = 1;
        LevelManager.isZoomActive = false;
        Scenes.Start(scene);
        Engine.Step();
    }

    public static T Get<T>(string name) => Scenes.Get(name).GetComponent<T>();

    public static string Text(string name) => Get<Text>(name).text;

    /// <summary>How far the object is turned about z, in degrees.</summary>
    public static float Angle(Transform turned) => Mathf.Atan2(-turned.up.x, turned.up.y) * Mathf.Rad2Deg;

    public static AudioSource[] Sources() => Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

    public static void Click(string button)
    {
        Get<Button>(button).Click();
        Engine.Step();
    }
}

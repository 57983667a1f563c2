using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Game manager class is singleton class manages and has all 
/// functionality about game and game setting (_Gameplay);
/// </summary>
/// <remarks>
/// In this class, there are some function like time scale,
/// pause,gameover, scene loading etc.
/// </remarks>
public class GameManager : MonoBehaviour
{
    [Header("Gameplay Config")]
    public GameState gameState = GameState.GameOver;
    public static bool isRestart = false;

    // Singleton gameManager
    public static GameManager Instance { get; private set; }

    private void Awake()
    {
        // If there is another instance, destroy it and take its place.

        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // The whole GameObject of the old instance is destroyed, along with any other
            // components on it.
            DestroyImmediate(Instance.gameObject);
            // DestroyImmediate runs the old instance's OnDestroy, which sets Instance to null, so
            // Instance must be assigned again after it.
            Instance = this;
        }
    }

    private void OnDestroy()
    {
        // This check keeps a replaced instance from clearing the newer one.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60; 
        
        PrepareGame();
        

        // The game stays in Prepare for 3.5 seconds of scaled time before switching to Playing.
        StartCoroutine(CallStartGame());
    }

    public void LevelCompleted()
    {
        
    }

    IEnumerator CallStartGame()
    {
        yield return new WaitForSeconds(3.5f);

        StartGame();
    }

    /// <summary>
    /// Set game state play.
    /// </summary>
    public void StartGame()
    {

        gameState = GameState.Playing;
        Debug.Log(Instance.gameState);
    }

    /// <summary>
    /// Set game state prepare till the game starts.
    /// </summary>
    public void PrepareGame()
    {
        gameState = GameState.Prepare;
        
    }

    /// <summary>
    /// Set game state pause
    /// </summary>
    public void PauseGame()
    {
        
        // Time.timeScale is not changed here, while UnPauseGame sets it back to 1.
        gameState = GameState.Pause;

        print("Pause the game");
    }

    /// <summary>
    /// Set game state play and resume game
    /// </summary>
    public void UnPauseGame()
    {
        gameState = GameState.Playing;
        SetTimescale(1);
    }

    /// <summary>
    /// Set game state game over and mark the game for restart
    /// </summary>
    public void GameOver()
    {
        gameState = GameState.GameOver;
        // isRestart is static, so it keeps its value across scene loads.
        isRestart = true;
    }


    /// <summary>
    /// Load scene with delay
    /// </summary>
    /// <param name="sceneName">Load this scene</param>
    /// <param name="delay">Given delay</param>
    public void LoadScene(string sceneName, float delay)
    {
        StartCoroutine(LoadingScene(sceneName, delay));
    }

    IEnumerator LoadingScene(string sceneName, float delay)
    {
        // The delay uses scaled time. If this object is destroyed before it elapses, the coroutine
        // stops and the scene is never loaded.
        yield return new WaitForSeconds(delay);

        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Set timescale of the game
    /// </summary>
    /// <param name="value">Time scale value</param>
    public void SetTimescale(float value)
    {
        // A value of 0 freezes physics and every WaitForSeconds in the game.
        Time.timeScale = value;
    }
    
}

/*
 * Runs the in-game HUD for one level. On start it shows the level's shape object and a timed intro
 * panel, starts a per-second timer and loads the stored best score. AddScore counts collected
 * monsters toward the goal from LevelManager; reaching the goal spawns a key through SpawnerScript
 * and shows a hint. GameOver sets GameManager's state and shakes the camera, then shows the
 * game-over canvas, counts the score up and saves a new best to PlayerPrefs. LevelComplete
 * advances LevelManager and swaps to the completion canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public enum GameState { Prepare, Playing, Pause, GameOver }

public class UIManagerScript : MonoBehaviour
{
    //Levels
    [Header("Levels")]
    public GameObject levelContainer; //Levels Parent GameObject

    //Canvas
    [Header("Canvas Level Info")]
    public GameObject canvasLevel;
    public Text levelInfoText;
    public Text levelText;

    [SerializeField] GameObject sparks;

    [Header("Canvas Game Info")]
    public GameObject gameInfo;
    public Text gameInfoText;

    //Canvas
    [Header("Canvas")]
    [SerializeField] GameObject canvasGameOverUI;
    [SerializeField] GameObject canvasGameUI;
    [SerializeField] GameObject canvasLevelCompleteUI;



    //Player
    [SerializeField] GameObject player;

    //Other UI
    [Header("Other UI")]
    [SerializeField] Text topScoreText;
    [SerializeField] Text timeText;
    [SerializeField] Text gameOverScoreText;

    public static UIManagerScript Instance { get; private set; }

    /// <summary>
    /// PlayerPrefs key for the best score, read in Start and written in GameOverScore.
    /// </summary>
    private const string BESTSCORE = "BESTSCORE";
    public int Score { get => score; set => score = value; }
    public int BestScore { get; private set; }
    public bool HasNewBestScore { get; private set; }

    GameState gameState = GameState.GameOver;

    float timer;
    int score;
    int level = 1;
    int levelMonsterGoal;
    private void Awake()
    {
        // A second instance logs an error but still replaces the first as Instance.
        if (Instance != null)
        {
            Debug.LogError("uimanager instances of multiple!");
        }

        Instance = this;
    }

    /// <summary>
    /// The int Random.Range excludes endNumber, so RandomOdd(1, 25) draws 1..24 and retries until
    /// odd, giving one of 1, 3, ..., 23. The range must hold an odd value or the loop never
    /// returns.
    /// </summary>
    public int RandomOdd(int startNumber, int endNumber)
    {
        while (true)
        {
            var number = Random.Range(startNumber, endNumber);

            if (number % 2 != 0)
            {
                return number;
            }
        }
    }
    void Start()
    {
        // This must run before the score text is built, because it fills levelMonsterGoal; a goal
        // of 5 gives "0/5".
        LevelShapeShow();
        StartCoroutine(LevelMenuShow()); //Shows short info about the level, Example info: At level 2 .. Collect [?] red Monster 

        StartCoroutine(TimeCounter());

        // Falls back to 0 when no best score has been saved yet.
        BestScore = PlayerPrefs.GetInt(BESTSCORE, 0);

        topScoreText.text = score.ToString() + "/" + levelMonsterGoal.ToString();
    }


    void LevelShapeShow()//The shape changes according to the level number and only odd levels (Example: 1, 3, 5)
    {
        levelMonsterGoal = LevelManager.Instance.GetLevelMonsterGool(); //Monster goal score
        level = LevelManager.Instance.GetLevel(); //Level

        // Even levels show no shape. Odd levels up to 25 use the child named "Level-N" for their
        // own number, and higher odd levels reuse a random odd shape.
        if (level % 2 != 0)
        {
            var activeLevel = level;
            if (level > 25)
            {
                activeLevel = RandomOdd(1, 25);
            }
            levelContainer.SetActive(true);
            var child = levelContainer.transform.Find("Level-" + activeLevel).gameObject;
            child.SetActive(true);
        }
    }
    IEnumerator LevelMenuShow()
    {
        // This local shadows the level field.
        int level = LevelManager.Instance.GetLevel();

        levelText.text = "Level " + level;

        levelInfoText.text = "Collect " + LevelManager.Instance.GetLevelMonsterGool().ToString() + " Red Monster";

        canvasLevel.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvasLevel.SetActive(false);

        yield break;
    }

    void Update()
    {
    }

    public void StartGame()
    {
    }

    public void GameOver()
    {
        // TimeCounter tests this state before each wait, so switching away from Playing ends the
        // timer.
        GameManager.Instance.gameState = GameState.GameOver;
        StartCoroutine(GameOverSub());
        StartCoroutine(CameraShake());
    }

    IEnumerator GameOverSub()
    {
        // This wait runs alongside CameraShake, so the canvases swap after the shake's 0.5 s
        // camera reset.
        yield return new WaitForSeconds(0.6f);
        canvasGameOverUI.SetActive(true);
        canvasGameUI.SetActive(false);
        SoundHelper.Instance.StopAllAudio(0f);
        SoundHelper.Instance.MakeExplosionSound();
        StartCoroutine(GameOverScore());
    }

    IEnumerator CameraShake()
    {
        // CameraController is turned off so it does not move the camera during the shake, and
        // nothing here turns it back on.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().enabled = false;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShake>().enabled = true;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShake>().shakeDuration = 0.4f;
        yield return new WaitForSeconds(0.5f);
        Camera.main.transform.position = new Vector3(0, 0, -10);
        GameObject.FindGameObjectWithTag("MainCamera").transform.position = new Vector3(0, 0, -10);
    }
    IEnumerator GameOverScore()
    {
        // Counts from 0 to score inclusive in 0.1 s steps. A score of 12 shows 13 values over
        // about 1.3 s before the best-score check.
        for (int i = 0; i <= score; i++)
        {
            gameOverScoreText.text = i.ToString();
            yield return new WaitForSeconds(.1f);
        }
        // A new best is kept in BestScore and written back to PlayerPrefs.
        if (score > BestScore)
        {
            HasNewBestScore = true;
            BestScore = score;
            PlayerPrefs.SetInt(BESTSCORE, score);
        }
        else
        {

            HasNewBestScore = false;
        }
    }

    public void PlayAgain()
    {
        GameManager.Instance.LoadScene("MonsterGameScene", 0.5f);
    }

    IEnumerator TimeCounter()
    {
        // Counts whole seconds while GameManager stays in Playing; once the state changes, the
        // coroutine ends and is not restarted here.
        timer = 0;

        while (GameManager.Instance.gameState == GameState.Playing)
        {
            yield return new WaitForSeconds(1f);
            timer = timer + 1;
            timeText.text = timer.ToString();
        }
    }

    public int AddScore()
    {
        // Score only rises below the goal, so calls after reaching it return the goal unchanged.
        // With a goal of 5, only the fifth call starts the key spawn and the hint.
        if (score < levelMonsterGoal)
        {
            score = score + 1;
            topScoreText.text = score.ToString() + "/" + levelMonsterGoal.ToString();
            if (score == LevelManager.Instance.GetLevelMonsterGool())
            {
                StartCoroutine(LevelCompletePrepare());
                StartCoroutine(InfoShowCoroutine());
            }
        }
        return score;
    }

    IEnumerator LevelCompletePrepare()//Level Complete function column
    {
        // Spawns the key, plays its sound and shows the sparks, all in the first frame.
        SpawnerScript.Instance.CreateLevelKey();
        SoundHelper.Instance.MakeLevelKeySound();
        sparks.SetActive(true);
        yield return null;
    }

    IEnumerator InfoShowCoroutine()
    {
        gameInfoText.text = "Find the key to complete level..";
        gameInfo.SetActive(true);
        yield return new WaitForSeconds(4f);
        gameInfo.SetActive(false);
    }

    public void LevelComplete()
    {
        // The next level is recorded before the completion canvas appears.
        LevelManager.Instance.SetNewLevel();

        canvasGameOverUI.SetActive(false);
        canvasGameUI.SetActive(false);
        canvasLevelCompleteUI.SetActive(true);
        
        SoundHelper.Instance.StopAllAudio(0f);
        SoundHelper.Instance.MakeLevelKeySound();
        SoundHelper.Instance.StopAllAudio(2f);
    }

    public void BackToHome()
    {
        GameManager.Instance.LoadScene("Main", 0.2f);
    }
}

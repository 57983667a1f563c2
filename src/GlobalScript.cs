/*
 * Button handlers that load scenes. The play button sends first-time players to the help scene
 * before the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayButtonClick()
    {
        int firstTimeFlag = LevelManager.Instance.GetFirstTime();
        Debug.Log(firstTimeFlag);
        // A flag of 1 marks first play. SetFirstTime is called before loading HelpScene, and any
        // other value loads MonsterGameScene directly.
        if (firstTimeFlag == 1)
        {
            LevelManager.Instance.SetFirstTime();
            SceneManager.LoadScene("HelpScene");


        } else
        {
            SceneManager.LoadScene("MonsterGameScene");

        }


    }

    /// <summary>
    /// Quit and LoadHome both return to the Main scene rather than exiting the application.
    /// </summary>
    public void QuitClick()
        {
            SceneManager.LoadScene("Main");

        }

        public void LoadHome()
        {

            SceneManager.LoadScene("Main");
        }

        public void LoadSetting()
        {
            SceneManager.LoadScene("SettingScene");

        }

        public void LoadHelp()
        {
            SceneManager.LoadScene("HelpScene");

        }


        /// <summary>
        /// Only loads HelpScene.
        /// </summary>
        public void SetLevelForAdmin()
        {


            SceneManager.LoadScene("HelpScene");
        }
}

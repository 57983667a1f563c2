/*
 * Shows the stored level on start by counting the high-score text up from 1 to that level over
 * about one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
public class MainScript : MonoBehaviour {
	[SerializeField] private Text highScoreText;
	const string BESTSCORE = "BESTSCORE";
	Vector3 startPos;
	Vector3 endPos;
	Vector3 startPosHigh;
	Vector3 endPosHigh;
	float lerp;
	GameObject gameObjectLogo;
	GameObject gameObjectHighScore;

	float duration = 0.4f;
	
	void Start()
	{
		gameObjectHighScore = GameObject.FindGameObjectWithTag("button-main");
		int score =  LevelManager.Instance.GetLevel();
		StartCoroutine(ShowScore(score));
	}
	
	void Update()
	{
		lerp += Time.deltaTime / duration;
	}
	
	IEnumerator ShowScore(int score)
	{
	
		var scoreTemp = 0f;
		for (int i = 0; i < score; i++)
		{
			Debug.Log(i + "-" + scoreTemp);
			scoreTemp++;
			if (highScoreText != null)
				highScoreText.text = "Level " + scoreTemp.ToString();
			
			// Spreads the count over about one second: for level 4 each step waits 0.25 seconds. A
			// stored level of 0 skips the loop, so the text is never set.
			yield return new WaitForSeconds(1f / score);
		}
		yield return null;
	}
}

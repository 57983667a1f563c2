/*
 * Holds game tuning values and persists player progress and settings in PlayerPrefs. Other scripts
 * reach it through a single static instance set in Awake. Each getter reads a PlayerPrefs key and
 * falls back to the matching serialized field when the key is absent, so a stored value takes
 * precedence over the Inspector value. The level number stored under LEVEL drives the monster goal
 * lookup. Scene loading runs as a delayed coroutine on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so other scripts must not read it before this component has awoken; a
	/// later instance replaces the earlier one after the error is logged.
	/// </summary>
	public static LevelManager Instance = null;
	const string IS_FIRST_TIME = "IS_FIRST_TIME";
	const string LEVEL = "LEVEL";
	//incrase the map
	const string SPAWN_MAP_X = "SPAWN_MAP_X";
	const string SPAWN_MAP_Y = "SPAWN_MAP_Y";
	const string MONSTER_INITIAL_COUNT = "MONSTER_INITIAL_COUNT";
	const string NEW_SPAWN_TIME = "NEW_SPAWN_TIME";
	const string NEW_SPAWN_MONSTER_COUNT = "NEW_SPAWN_MONSTER_COUNT";
	const string NEW_COLOR_CHANGER_TIME = "NEW_COLOR_CHANGER_TIME";
	const string NEW_SKULL_TIME = "NEW_SKULL_TIME";
	const string NEW_PLUS_ONE = "NEW_PLUS_ONE";
	const string NEW_SPAWN_DISTINCE_TO_PLAYER = "NEW_SPAWN_DISTINCE_TO_PLAYER";
	const string IS_JOYSTICK = "IS_JOYSTICK";

	#region Player Variables
	[Header("Player Config")]
	public int currentHitCount = 0;

	[SerializeField] private float spawnMapX = 17;
	[SerializeField] private float spawnMapY = 30;

	[SerializeField] private float monsterInitialCount = 200;
	[SerializeField] private float newSpawnTime = 5;
	[SerializeField] private float newSpawnMonsterCount = 1;
	[SerializeField] private float newColorChangerTime = 30;
	[SerializeField] private float newSkullTime = 20;
	[SerializeField] private float newPlusOne = 25;
	[SerializeField] private float playerMovingSpeed = 35f;
	public static bool isZoomActive = false;
	private float newSpawnDistinceToPlayer = 2;
	[SerializeField] public float scalePercent = 20;
	[SerializeField] public float enemyHitMaxCount = 5;
	[SerializeField] public float movingSpeed = 60f;
	[SerializeField] public float rotatingSpeed = 220f;
	#endregion

	#region Monster
	[Header("Monster Config")]
	public float directionChangeTime = 3f;
	[SerializeField] public float directionChangeTimeMin = 2;
	[SerializeField] public float directionChangeTimeMax = 4;
	[SerializeField] public float monsterSpeed = 0.6f;
	#endregion

	/// <summary>
	/// Per-level monster goals, filled in Awake with 20 entries; the index is the level minus one.
	/// </summary>
	private int[] levelMonsterGoal;

    void Awake()
	{
		if (Instance != null)
		{
			Debug.LogError("Multiple instances of EffectHelper!");
		}
		Instance = this;
		levelMonsterGoal = new int[20];
		levelMonsterGoal[0] = 10;
		levelMonsterGoal[1] = 10;
		levelMonsterGoal[2] = 15;
		levelMonsterGoal[3] = 15;
		levelMonsterGoal[4] = 20;
		levelMonsterGoal[5] = 20;
		levelMonsterGoal[6] = 25;
		levelMonsterGoal[7] = 25;
		levelMonsterGoal[8] = 30;
		levelMonsterGoal[9] = 30;
		levelMonsterGoal[10] = 35;
		levelMonsterGoal[11] = 35;
		levelMonsterGoal[12] = 40;
		levelMonsterGoal[13] = 40;
		levelMonsterGoal[14] = 45;
		levelMonsterGoal[15] = 45;
		levelMonsterGoal[16] = 50;
		levelMonsterGoal[17] = 50;
		levelMonsterGoal[18] = 55;
		levelMonsterGoal[19] = 60;
	}
	// Use this for initialization
	void Start () {	
		
	}

	public int GetIsJoystick() {
		return PlayerPrefs.GetInt(IS_JOYSTICK, 0);
	}
	
	public void SetIsJoystick(int value) {
		PlayerPrefs.SetInt(IS_JOYSTICK, value);
	}
	
	public int GetInteger(string name, int defaultValue)
	{
		return PlayerPrefs.GetInt(name, defaultValue);
	}
	
	public void SetInteger(string name, int value)
	{
		PlayerPrefs.SetInt(name, value);
	}
	
	/// <summary>
	/// Maps the stored 1-based level to a goal: level 3 reads index 2 and returns 15, while any
	/// level above 20, such as 25, returns the last entry, 60.
	/// </summary>
	public int GetLevelMonsterGool() {
		int level = GetLevel();
		if (level > levelMonsterGoal.Length) {
			return levelMonsterGoal[levelMonsterGoal.Length - 1];
		}
		return levelMonsterGoal[level - 1];
	}
	
	/// <summary>
	/// Returns 1 until SetFirstTime has stored 0, so callers can tell a first run apart.
	/// </summary>
	public int GetFirstTime()
	{
		return  PlayerPrefs.GetInt(IS_FIRST_TIME, 1);
	}
	
	public void SetFirstTime()
	{
		PlayerPrefs.SetInt(IS_FIRST_TIME, 0);
	}
	
	public int GetLevel()
	{
		return PlayerPrefs.GetInt(LEVEL, 1);
	}
	
	public void SetLevel(int level)
	{
		PlayerPrefs.SetInt(LEVEL, level);
	}
	
	/// <summary>
	/// Reads and writes the same key in one step; with nothing stored, the default 1 is
	/// incremented, so the first call stores 2.
	/// </summary>
	public void SetNewLevel()
	{
		PlayerPrefs.SetInt(LEVEL, PlayerPrefs.GetInt(LEVEL, 1) + 1);
	}
	/// <summary>
	/// Falls back to one less than the serialized field, so with the default 17 this returns 16
	/// until SetSpawnMapX stores a value.
	/// </summary>
	public float GetSpawnMapX()
	{
		return PlayerPrefs.GetFloat(SPAWN_MAP_X, spawnMapX - 1);
	}
	public void SetSpawnMapX(float value)
	{
		PlayerPrefs.SetFloat(SPAWN_MAP_X, value);
	}
	
	public float GetSpawnMapY()
	{
		return PlayerPrefs.GetFloat(SPAWN_MAP_Y, spawnMapY - 1);
	}
	
	public void SetSpawnMapY(float value)
	{
		PlayerPrefs.SetFloat(SPAWN_MAP_Y, value);
	}
	
	/// <summary>
	/// Kept as a float like the other tuning values; a stored value replaces the serialized default
	/// of 200.
	/// </summary>
	public float GetMonsterInitialCount()
	{
		return PlayerPrefs.GetFloat(MONSTER_INITIAL_COUNT, monsterInitialCount);
	}
	
	
	public void SetMonsterInitialCount(float value)
	{
		PlayerPrefs.SetFloat(MONSTER_INITIAL_COUNT, value);
	}
	
	public float GetNewSpawnTime()
	{
		return PlayerPrefs.GetFloat(NEW_SPAWN_TIME, newSpawnTime);
	}
	
	public void SetNewSpawnTime(float value)
	{
		PlayerPrefs.SetFloat(NEW_SPAWN_TIME, value);
	}
	
	public float GetNewSpawnMonsterCount()
	{
		return PlayerPrefs.GetFloat(NEW_SPAWN_MONSTER_COUNT, newSpawnMonsterCount);
	}
	
	public void SetNewSpawnMonsterCount(float value)
	{
		PlayerPrefs.SetFloat(NEW_SPAWN_MONSTER_COUNT, value);
	}
	
	public float GetNewColorChangerTime()
	{
		return PlayerPrefs.GetFloat(NEW_COLOR_CHANGER_TIME, newColorChangerTime);
	}
	
	public void SetNewColorChangerTime(float value)
	{
		PlayerPrefs.SetFloat(NEW_COLOR_CHANGER_TIME, value);
	}
	
	public float GetNewSkullTime()
	{
		return PlayerPrefs.GetFloat(NEW_SKULL_TIME, newSkullTime);
	}
	
	public void SetNewSkullTime(float value)
	{
		PlayerPrefs.SetFloat(NEW_SKULL_TIME, value);
	}
	
	public float GetNewPlusOne()
	{
		return PlayerPrefs.GetFloat(NEW_PLUS_ONE, newPlusOne);
	}
	
	public void SetNewPlusOne(float value)
	{
		PlayerPrefs.SetFloat(NEW_PLUS_ONE, value);
	}
	
	/// <summary>
	/// The fallback field is private and not serialized, so this returns 2 unless a value has been
	/// stored.
	/// </summary>
	public float GetNewSpawnDistinceToPlayer()
	{
		return PlayerPrefs.GetFloat(NEW_SPAWN_DISTINCE_TO_PLAYER, newSpawnDistinceToPlayer);
	}
	
	public void SetNewSpawnDistinceToPlayer(float value)
	{
		PlayerPrefs.SetFloat(NEW_SPAWN_DISTINCE_TO_PLAYER, value);
	}
	
	/// <summary>
	/// Runs the coroutine on this component, so the load is abandoned if this object is disabled or
	/// destroyed before the delay ends.
	/// </summary>
	public void LoadScene(string sceneName, float delay)
	{
		StartCoroutine(LoadingScene(sceneName, delay));
	}
	IEnumerator LoadingScene(string sceneName, float delay)
	{
		// WaitForSeconds uses scaled time, so after SetTimescale(0) the delay never elapses and
		// the scene does not load.
		yield return new WaitForSeconds(delay);
		SceneManager.LoadScene(sceneName);
	}
	/// <summary>
	/// Changes Unity's global time scale, which affects scaled time for every script, not only this
	/// manager.
	/// </summary>
	public void SetTimescale(float value)
	{
		Time.timeScale = value;
	}
	
}

/*
 * Spawns enemies, color changers, skulls, hearts, headphones and level keys at random map points
 * away from the player, with counts, map size, distance and intervals read from LevelManager.
 * Start waits four seconds, then StartGame launches six coroutines that run side by side, each
 * stopping once the player reference is null. Every position comes from the two coordinate
 * helpers, and every instance is placed at z 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// playerimiz varsa monsterList deki rastgele düşman oluşturun
/// </summary>
public class SpawnerScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. A second spawner logs an error but still replaces the first, so the last one
    /// to wake is the one other code reaches.
    /// </summary>
    public static SpawnerScript Instance = null;
    public bool isPlaying;
    public GameObject levelKey; //level key dedğimiz anahtar
    public GameObject player;
    public GameObject SkullObject; //düşamnlarımız seeker
    public GameObject HeartObject; //iyi monster
    public GameObject headPhone; //title screen var karakteri

    public GameObject[] monsterList;
    public GameObject[] colorChangerList;
    [SerializeField] private float spawnMapX = 17f;
    [SerializeField] private float spawnMapY = 30f;
    [SerializeField] private int monsterInitialCount = 150; //ilk oyun açıldığında spawnlanan monster sayısı
    [SerializeField] private float newSpawnTime = 2f; //ilk oyun açıldığında yeni spawnlanmala arasındaki süre
    [SerializeField] private float newSpawnMonsterCount = 1f; //kaç adet spawn
    [SerializeField] private float newColorChangerTime = 35f; //// tüm renkleri değiştiren obje
    [SerializeField]
    private float newSkullTime = 25f; ////ekranda hareket eden zararlı monster
    [SerializeField]
    private float newPlusOne = 15f;

    private float newSpawnDistinceToPlayer = 2f; //player a yeni spawnlanan objemizin uzaklığı
    private float gameStartTime = 4f;


    private void Awake()
    {
        if (Instance != null)
        {
            Debug.LogError("Multiple instances of spawner!");
        }

        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Invoke finds StartGame by its name string after gameStartTime seconds, 4 by default, so
        // renaming that method stops every spawn loop without an error.
        Invoke("StartGame", gameStartTime);
    }

    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// Each call starts a fresh set of six loops, and a second call would run them beside the first
    /// and double every spawn rate.
    /// </summary>
    public void StartGame()
    {
        StartCoroutine(SpawnInitialMonster()); //başta ekrana spawnlanan objelerr
        StartCoroutine(SpawnNewMonster());  //oong başlatılmdıan spawnlanan monsterler
        StartCoroutine(SpawnNewColorChanger()); //ekranda hareket eden monsterlara bağlı kalarak değişen renkler
        StartCoroutine(SpawnNewSkull()); //ekranda hareket eden zararlı monster
        StartCoroutine(SpawnNewBonus()); //ekranda yeniden canları spawn edeceğimiz için yazdım
        StartCoroutine(SpawnNewHeadPhone());
    }

    
    
    /// <summary>
    /// All monsters are created within one frame: the loop never yields, and the only yield comes
    /// after it. A fractional count such as 2.5 spawns three, because i runs 0, 1, 2 while below
    /// 2.5.
    /// </summary>
    IEnumerator SpawnInitialMonster()
    {
        float monsterInitialCountTemp = LevelManager.Instance.GetMonsterInitialCount();
        for (int i = 0; i < monsterInitialCountTemp; i++)
        {
            int index = Random.Range(0, monsterList.Length);
            float spawnPosX = findSpawnCoordinateAwayFromPlayerX(LevelManager.Instance.GetSpawnMapX()); //mapi verelim
            float spawnPosY = findSpawnCoordinateAwayFromPlayerY(LevelManager.Instance.GetSpawnMapY());
            Instantiate(monsterList[index], new Vector3(spawnPosX, spawnPosY, 1f), Quaternion.identity);
        }
        yield return null;
    }
    /// <summary>
    /// Draws x values in [-value, value] until one lies at least the spawn distance from the
    /// player's x. With value 17, player x 3 and distance 2, a draw of 4 is rejected while 5.5 or 1
    /// is accepted. X and Y are tested separately, so a spawn must clear both a vertical and a
    /// horizontal strip around the player, not a circle.
    /// </summary>
    private float findSpawnCoordinateAwayFromPlayerX(float value)
    {
        if (player == null)
        {
            return 0f;
        }
        Vector2 playerPos = player.transform.position;
        bool isAway = false;
        float spawnCoordinate = 0f;
        float newSpawnDistinceToPlayerTemp = LevelManager.Instance.GetNewSpawnDistinceToPlayer();
        while (!isAway)
        {
            if (player == null)
            {
                return 0f;
            }
            spawnCoordinate = Random.Range(-value, value);
            if (spawnCoordinate >= playerPos.x + newSpawnDistinceToPlayerTemp || spawnCoordinate <= playerPos.x - newSpawnDistinceToPlayerTemp)
            {
                isAway = true;
            }
        }
        return spawnCoordinate;
    }
    /// <summary>
    /// Same rejection loop as the x helper, against the player's y and the map's Y extent, but the
    /// player is not rechecked inside the loop.
    /// </summary>
    private float findSpawnCoordinateAwayFromPlayerY(float value)
    {
        if (player == null)
        {
            return 0f;
        }
        Vector2 playerPos = player.transform.position;
        
        bool isAway = false;
        float spawnCoordinate = 0f;
        float newSpawnDistinceToPlayerTemp = LevelManager.Instance.GetNewSpawnDistinceToPlayer();
        while (!isAway)
        {
            spawnCoordinate = Random.Range(-value, value);
            if (spawnCoordinate >= playerPos.y + newSpawnDistinceToPlayerTemp || spawnCoordinate <= playerPos.y - newSpawnDistinceToPlayerTemp)
            {
                isAway = true;
            }
        }

        return spawnCoordinate;
    }

    /// <summary>
    /// The player is checked before the wait, so if it disappears during the wait one more monster
    /// still spawns, with both helpers returning 0 and placing it at (0, 0, 1). The interval is
    /// read again every cycle, so a changed LevelManager value takes effect on the next wait.
    /// </summary>
    IEnumerator SpawnNewMonster(){
        while(true){
            if(player == null){
                break;
            }
            yield return new WaitForSeconds(LevelManager.Instance.GetNewSpawnTime());
            
            int index = Random.Range(0, monsterList.Length);
            float spawnPosX = findSpawnCoordinateAwayFromPlayerX(LevelManager.Instance.GetSpawnMapX());
            float spawnPosY = findSpawnCoordinateAwayFromPlayerY(LevelManager.Instance.GetSpawnMapY());
            Instantiate(monsterList[index],new Vector3(spawnPosX,spawnPosY,1f),Quaternion.identity);      
            
        }           
            
    }
    IEnumerator SpawnNewColorChanger()
    {
        while (true)
        {
            
            if (player == null)
            {
                break;
            }
            yield return new WaitForSeconds(LevelManager.Instance.GetNewColorChangerTime());
            int index = Random.Range(0, colorChangerList.Length);
            float spawnPosX = findSpawnCoordinateAwayFromPlayerX(LevelManager.Instance.GetSpawnMapX()); //mapi verelim
            float spawnPosY = findSpawnCoordinateAwayFromPlayerY(LevelManager.Instance.GetSpawnMapY());
            Instantiate(colorChangerList[index], new Vector3(spawnPosX, spawnPosY, 1f), Quaternion.identity);

        }
    }

    /// <summary>
    /// Unlike the monster and color-changer loops, this one spawns before it waits, so the first
    /// skull appears as soon as StartGame runs.
    /// </summary>
    IEnumerator SpawnNewSkull()
    {
        while (true)
        {
            
            if (player == null)
            {
                break;
            }
            

            float spawnPosX = findSpawnCoordinateAwayFromPlayerX(LevelManager.Instance.GetSpawnMapX()); //mapi verelim
            float spawnPosY = findSpawnCoordinateAwayFromPlayerY(LevelManager.Instance.GetSpawnMapY());
            Instantiate(SkullObject, new Vector3(spawnPosX, spawnPosY, 1f), Quaternion.identity);
            yield return new WaitForSeconds(LevelManager.Instance.GetNewSkullTime());

        }
    }
    IEnumerator SpawnNewBonus()
    {
        while (true)
        {
            if (player == null)
            {
                break;
            }
            // Counts every active object tagged heart, whether placed here or not, and at five or
            // more the cycle only waits.
            if(GameObject.FindGameObjectsWithTag("heart").Length < 5){
                float spawnPosX = findSpawnCoordinateAwayFromPlayerX(LevelManager.Instance.GetSpawnMapX()); //mapi verelim
                float spawnPosY = findSpawnCoordinateAwayFromPlayerY(LevelManager.Instance.GetSpawnMapY());
                Instantiate(HeartObject, new Vector3(spawnPosX, spawnPosY, 1f), Quaternion.identity);
            }
            
            yield return new WaitForSeconds(LevelManager.Instance.GetNewPlusOne());

        }
    }

    
    IEnumerator SpawnNewHeadPhone()
    {
        while (true)
        {
            if (player == null)
            {
                break;
            }

            // Capped at three tagged headphone objects, and the wait is the heart interval plus 5
            // seconds, so an interval of 15 gives 20.
            if( GameObject.FindGameObjectsWithTag("headphone").Length < 3){
                float spawnPosX = findSpawnCoordinateAwayFromPlayerX(LevelManager.Instance.GetSpawnMapX()); //mapi verelim
                float spawnPosY = findSpawnCoordinateAwayFromPlayerY(LevelManager.Instance.GetSpawnMapY());
                Instantiate(headPhone, new Vector3(spawnPosX, spawnPosY, 1f), Quaternion.identity);
            }
            yield return new WaitForSeconds(LevelManager.Instance.GetNewPlusOne()+5f);
        }
    }

    /// <summary>
    /// Spawns one key per call with no cap, and nothing when the player is gone.
    /// </summary>
    public void CreateLevelKey(){
        
        if(player != null){  
            float spawnPosX = findSpawnCoordinateAwayFromPlayerX(LevelManager.Instance.GetSpawnMapX()); //mapi verelim
            float spawnPosY = findSpawnCoordinateAwayFromPlayerY(LevelManager.Instance.GetSpawnMapY());
            Instantiate(levelKey, new Vector3(spawnPosX, spawnPosY, 1f), Quaternion.identity);
        }
            
    }






}

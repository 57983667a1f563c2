/*
 * Controls how the player monster reacts to what it touches. Each trigger contact is matched by
 * its tag. A monster of the current color is eaten for score. A monster of any other color adds a
 * hit, which grows the player and ends the game once the hits pass a limit. Walls and skulls end
 * the game. Hearts remove one hit. Color changers switch the edible color and the sprite.
 * Headphones give a 30-second skin and a notes effect. A level key completes the level. Start
 * caches components before asking GameManager to start the game, and Awake keeps a single static
 * Instance.
 */
using UnityEngine;
using System.Collections;

public class MonsterPlayerScript : MonoBehaviour {

    [Header("Splashs")]
    public GameObject SplashGreen;
    public GameObject SplashRed;
    public GameObject SplashBlue;

    [Header("Bonus Up Down")]
    public GameObject BonusUp;
    public GameObject BonusDown;
    public GameObject PlusOne;

    [Header("Player Sprites")]
    public Sprite PlayerRed;
    public Sprite PlayerBlue;
    public Sprite PlayerGreen;

    [Header("Player HeadPhone Sprites")]
    public Sprite PlayerRedHeadphone;
    public Sprite PlayerBlueHeadphone;
    public Sprite PlayerGreenHeadphone;

    /// <summary>
    /// Transform is a reference type, so this holds the live transform, not a snapshot of its
    /// starting values.
    /// </summary>
    private Transform playerInitialTransform;

    /// <summary>
    /// Counts wrong-color eats not yet cancelled by hearts; it drives both the player's scale and
    /// the game-over limit.
    /// </summary>
    private int currentHitCount = 0;

    [Header("Player References")]
    [SerializeField]
    VirtualJoystick virtualJoystick;

    [SerializeField]
    GameObject playerExplosionPrefab;

    [SerializeField]
    GameObject protector;

    [SerializeField]
    GameObject trail;

    /// <summary>
    /// The tag string the player may eat, built from ObstacleEnum names; PlayerPrepare resets it to
    /// red whatever the inspector holds.
    /// </summary>
    [SerializeField]
    string currentColor = ObstacleEnum.monsterRed.ToString();

    [Header("Player Config")]
    [SerializeField]
    float scalePercent = 20;

    /// <summary>
    /// The game ends only when the count exceeds this, so with 5 it is the sixth uncancelled wrong
    /// eat that ends it.
    /// </summary>
    [SerializeField]
    float enemyHitMaxCount = 5;

    [SerializeField]
    float movingSpeed = 80;

    [SerializeField]
    float rotatingSpeed = 250;

    public Vector2 currentDirection = Vector2.zero;

    Rigidbody2D rigid;

    SpriteRenderer spRender;

    CircleCollider2D circleCollider2D;

    Vector3 origScale;

    /// <summary>
    /// Set in Awake; the newest player always wins.
    /// </summary>
    public static MonsterPlayerScript Instance { get; private set; }

    private int levelMonsterGool;

    public Camera ourCamera;
    private Vector3 mouselocation;
    private Vector3 direction;


    private bool isMoving;
    public float speed = 5;

    private void Start()
    {
        PlayerPrepare();
        // PlayerPrepare runs first so the cached components and color are ready before the game
        // starts.
        GameManager.Instance.StartGame();
    }

    /// <summary>
    /// Multiplies movingSpeed in place, so each call compounds on the previous result rather than
    /// starting from the configured value.
    /// </summary>
    private void PrepareSpeed()
    {
        int currentLevel = LevelManager.Instance.GetLevel();

        if (currentLevel <= 10 & currentLevel > 5)
        {
            // Levels 6 to 10 take this branch; a level up to 20 that is not caught here falls
            // through to the next one.
            movingSpeed = movingSpeed * 1.1f;
        }
        else if (currentLevel <= 20)
        {
            movingSpeed = movingSpeed * 1.2f;
        }
        else if (currentLevel > 20)
        {
            movingSpeed = movingSpeed * 1.3f;
        }

      

    }

    private void Awake()
    {
       
        //Check if instance already exists
        if (Instance == null)
        {
            //if not, set instance to this
            Instance = this;
        }
        //If instance already exists and it's not this:
        else
        {//Destroy previous
            // The earlier player's whole GameObject is destroyed at once, not at frame end, before
            // this one replaces it as Instance.
            DestroyImmediate(Instance.gameObject);
            //And set new
            Instance = this;
        }

       
    }

    public void OnMouseDown()
    {
        isMoving = true;
    }

    public void OnMouseDrag()
    {
      
    }

    public void OnMouseUp()
    {
       
        isMoving = false;
    }


    void Update()
    {


    }
    void FixedUpdate()
    {

    }

    private void PlayerPrepare()
    {
        

        currentColor = ObstacleEnum.monsterRed.ToString();
        // Kept so scalePlayer always grows from the starting size instead of compounding on an
        // already enlarged one.
        origScale = transform.localScale;
        playerInitialTransform = transform;
        rigid = GetComponent<Rigidbody2D>();
        spRender = GetComponent<SpriteRenderer>();
        circleCollider2D = GetComponent<CircleCollider2D>();

        levelMonsterGool = LevelManager.Instance.GetLevelMonsterGool();

    }
    private void PlayerLiving()
    {

    }

    /// <summary>
    /// Seconds before a splash clone is destroyed.
    /// </summary>
    float splashDisappearTime = 1;


    /// <summary>
    /// Member names are compared as strings with collider tags, so renaming a member changes which
    /// tagged objects match.
    /// </summary>
    public enum ColorChangerEnum
    {
        colorChangerBlue,
        colorChangerRed,
        colorChangerGreen
    }

    public enum ObstacleEnum
    {
        monsterBlue,
        monsterRed,
        monsterGreen,
        wall,
        skull,
        heart

    }
    /// <summary>
    /// The branches are tested in order, and the current color comes first. A monster of the
    /// player's own color is therefore eaten for score before the red, blue and green branches
    /// below can count it as a wrong eat. Every contact then reaches the hit-count check at the
    /// end.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {

        // Destroy is deferred, so a player destroyed earlier in the same step is not null yet; the
        // game over state stops its later triggers.
        if (gameObject==null || GameManager.Instance.gameState == GameState.GameOver)
            return;

        // Real Eats
        if (collider.tag == currentColor)
        {

            // Destroy the Element
            Destroy(collider.gameObject);

            // Sprites Melody
            SoundHelper.Instance.MakeSplashSound();

            // Destroy is deferred to the end of the frame, so the collider's position is still
            // readable after the call above.
            Vector3 pos = collider.gameObject.transform.position;
            SplashShow(pos, collider.tag);

            // Score Add One
            UIManagerScript.Instance.AddScore();

            // Bonus up
            BonusUpShow();

        }
        // Fake Eats
        else if (collider.tag == ObstacleEnum.monsterRed.ToString())
        {

            // Reached only when red is not the current color, so this is a wrong eat.
            Vector3 pos = collider.gameObject.transform.position;

            // Destroy the Element
            Destroy(collider.gameObject);

            // Sprites Melody
            SoundHelper.Instance.MakeSplashSound();

            SplashShow(pos, collider.tag);

            // Each wrong eat adds one hit; the check after the branches turns it into growth or
            // game over.
            currentHitCount++;

            // Bonus down
            BonusDownShow();


        }
        // Fake Eats
        else if (collider.tag == ObstacleEnum.monsterBlue.ToString())
        {

            Vector3 pos = collider.gameObject.transform.position;

            Destroy(collider.gameObject);

            // Sprites Melody
            SoundHelper.Instance.MakeSplashSound();

            SplashShow(pos, collider.tag);

            currentHitCount++;

            // Bonus down
            BonusDownShow();

        }
        // Fake Eats
        else if (collider.tag == ObstacleEnum.monsterGreen.ToString())
        {

            Vector3 pos = collider.gameObject.transform.position;

            Destroy(collider.gameObject);

            // Sprites Melody
            SoundHelper.Instance.MakeSplashSound();

            SplashShow(pos, collider.tag);

            currentHitCount++;

            // Bonus down
            BonusDownShow();

        }
        // Player Colides Walls
        else if (collider.tag == ObstacleEnum.wall.ToString() || collider.tag == ObstacleEnum.skull.ToString())
        {
            // Walls and skulls end the game whatever the hit count is.
            GameOver();
        }
        // Player Gets Health Pack
        else if (collider.tag == ObstacleEnum.heart.ToString())
        {
            Destroy(collider.gameObject);

            BonusPlusOneShow();

            // Clamped at zero, so a heart taken with no hits gives no stored credit.
            if (currentHitCount > 0)
            {
                currentHitCount--;
            }
            SoundHelper.Instance.MakePlayerGoldSound();
        }
        // Color CHanger
        else if (collider.tag.StartsWith("colorChanger"))
        {
            if (gameObject == null)
                return;

            // If the headphone end time has passed, the plain sprite is used. Example: a headphone
            // taken at 10 s ends at 40 s, so a changer touched at 25 s picks the headphone variant
            // of the new color.
            if (collider.tag == ColorChangerEnum.colorChangerRed.ToString())
            {

                currentColor = ObstacleEnum.monsterRed.ToString();

                // Player Sprite Change
                GetComponent<SpriteRenderer>().sprite = headPhoneEndTime < Time.time ? PlayerRed : PlayerRedHeadphone;
            }

            else if (collider.tag == ColorChangerEnum.colorChangerBlue.ToString())
            {

                currentColor = ObstacleEnum.monsterBlue.ToString();

                // Player Sprite Change
                GetComponent<SpriteRenderer>().sprite = headPhoneEndTime < Time.time ? PlayerBlue : PlayerBlueHeadphone;
            }

            else if (collider.tag == ColorChangerEnum.colorChangerGreen.ToString())
            {

                currentColor = ObstacleEnum.monsterGreen.ToString();

                // Player Sprite Change
                GetComponent<SpriteRenderer>().sprite = headPhoneEndTime < Time.time ? PlayerGreen : PlayerGreenHeadphone;
            }

            Destroy(collider.gameObject);

            SoundHelper.Instance.MakePlayerGoldSound();

        }
        // Headphone
        else if (collider.tag.StartsWith("headphone"))
        {           

            // A headphone touched while one is active fails this test, so it is neither consumed
            // nor restarts the timer.
            if (headPhoneEndTime < Time.time)
            {
                // The 30 seconds here matches the waits in RestorePlayerSkin and HeadPhoneMelody,
                // so the skin, the notes and this end time expire together.
                headPhoneEndTime = Time.time + 30;
                if (gameObject == null)
                    return;

                if (currentColor == ObstacleEnum.monsterRed.ToString())
                {                        
                    // Player Sprite Change
                    GetComponent<SpriteRenderer>().sprite = PlayerRedHeadphone;
                }
                else if (currentColor == ObstacleEnum.monsterBlue.ToString())
                {
                    // Player Sprite Change
                    GetComponent<SpriteRenderer>().sprite = PlayerBlueHeadphone;
                }
                else if (currentColor == ObstacleEnum.monsterGreen.ToString())
                {
                    // Player Sprite Change
                    GetComponent<SpriteRenderer>().sprite = PlayerGreenHeadphone;
                }
                Destroy(collider.gameObject);

                SoundHelper.Instance.MakeHeadPhoneSound();               

                // Both timers start on the same frame, which keeps the skin and the notes in step.
                StartCoroutine(RestorePlayerSkin());
                StartCoroutine(HeadPhoneMelody());
            }

        }
        else if (collider.tag == "levelKey")
        {           

            // Deactivating the player also stops its running coroutines, such as the headphone
            // timers.
            gameObject.SetActive(false);

            UIManagerScript.Instance.LevelComplete();

            Destroy(collider.gameObject);

        }

        // Player is Big Too
        if (currentHitCount > enemyHitMaxCount)
        {
            // This check runs after every branch. With scalePercent 20 and a limit of 5, a sixth
            // hit ends the game; up to five hits only enlarge the player.
            GameOver();
        }
        else
        {
            // Scale player
            scalePlayer();
        }


    }


    /// <summary>
    /// Shows the MusicalNotes child for the headphone period. It searches including inactive
    /// children because the notes object is switched off between uses.
    /// </summary>
    private IEnumerator HeadPhoneMelody()
    {
        var musicalNotes = FindInChildrenIncludingInactive(gameObject, "MusicalNotes");

        musicalNotes.SetActive(true);

        yield return new WaitForSeconds(30);

        musicalNotes.SetActive(false);
    }

    /// <summary>
    /// A depth-first search by name: each child is checked, then its own subtree, before the next
    /// sibling. It returns the first match or null. GetChild reaches inactive children too.
    /// </summary>
    public static GameObject FindInChildrenIncludingInactive( GameObject go, string name)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            if(go.transform.GetChild(i).gameObject.name == name)
            {
                return go.transform.GetChild(i).gameObject;
            }

            GameObject grandson = FindInChildrenIncludingInactive(go.transform.GetChild(i).gameObject, name);
            if(grandson != null)
            {
                return grandson;
            }
        }

        return null;
    }

    /// <summary>
    /// Starts at 0, so no headphone is active at the start; the headphone counts as expired once
    /// Time.time passes this value.
    /// </summary>
    private float headPhoneEndTime = 0;   

   
    /// <summary>
    /// After 30 seconds it applies the plain sprite of whatever color is current then, so a color
    /// change during the headphone period is kept.
    /// </summary>
    private IEnumerator RestorePlayerSkin()
    {

        yield return new WaitForSeconds(30);
        if (gameObject != null)
        {
            if(currentColor == ObstacleEnum.monsterRed.ToString())
            {
                // Player Sprite Change
                GetComponent<SpriteRenderer>().sprite = PlayerRed;
            }
            else if(currentColor == ObstacleEnum.monsterBlue.ToString())
            {
                // Player Sprite Change
                GetComponent<SpriteRenderer>().sprite = PlayerBlue;
            }
            else if (currentColor == ObstacleEnum.monsterGreen.ToString())
            {
                // Player Sprite Change
                GetComponent<SpriteRenderer>().sprite = PlayerGreen;
            }
          
        }

    }

    /// <summary>
    /// Chooses the splash prefab by monster tag; any other tag creates nothing, and the null check
    /// below skips the timed destroy.
    /// </summary>
    private void SplashShow(Vector3 pos, string splashColor)
    {
        GameObject splashObject = null;

        if (splashColor == ObstacleEnum.monsterRed.ToString())
        {
             splashObject = Instantiate(SplashRed, pos,
                                      Quaternion.identity);
        }

        else if (splashColor == ObstacleEnum.monsterBlue.ToString())
        {
             splashObject = Instantiate(SplashBlue, pos,
                                      Quaternion.identity);
        }
        else if (splashColor == ObstacleEnum.monsterGreen.ToString())
        {
             splashObject = Instantiate(SplashGreen, pos,
                                      Quaternion.identity);
        }

        if (splashObject != null)
        {
            Destroy(splashObject, splashDisappearTime);
        }

    }

    private void BonusDownShow()
    {
        if (gameObject != null)
        {
            // Spawned 2 units above the player.
            Instantiate(BonusDown, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z),
                                    Quaternion.identity);
        }
    }

    private void BonusUpShow()
    {
        if (gameObject != null)
        {
            Instantiate(BonusUp, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z),
                                      Quaternion.identity);
        }
    }
    private void BonusPlusOneShow()
    {
        if (gameObject != null && transform!=null)
        {
            // Placed 2.5 units up, slightly higher than the up and down markers.
            Instantiate(PlusOne, new Vector3(transform.position.x, transform.position.y + 2.5f, transform.position.z),
                                    Quaternion.identity);
        }
    }

    /// <summary>
    /// The position is taken first so the explosion appears where the player was. Because Destroy
    /// is deferred, the rest of this method and its caller still run.
    /// </summary>
    private void GameOver()
    {

        // Player Flash
        Vector3 playerPos = transform.position;

        // Destroy the Player
        Destroy(gameObject);

        // Make Explosion Sound
        SoundHelper.Instance.MakeExplosionSound();

        // Show Explosion Effect
        EffectHelper.Instance.PlayerExplosion(playerPos);

        // Calls GameOver
        UIManagerScript.Instance.GameOver();
    }

    /// <summary>
    /// Scales x and y by (hits × scalePercent + 100) / 100 of the original scale. Example: 3 hits
    /// at 20 gives (60 + 100) / 100 = 1.6 times; z is left at its original value.
    /// </summary>
    void scalePlayer()
    {
        if (transform != null)
        {
            transform.localScale = new Vector3(origScale.x * (currentHitCount * scalePercent + 100) / 100,
                                        origScale.y * (currentHitCount * scalePercent + 100) / 100, origScale.z);
        }
    }

}

/*
 * Turns a mouse drag on the ball into a slingshot shot. OnMouseDown stores the press point in
 * world space. OnMouseDrag derives a clamped power from the drag, then points and resizes the
 * arrow. OnMouseUp hides the arrow, fires an impulse opposite to the drag and resets the shot
 * state. Trigger contacts collect gold, destroy the ball on enemies, or play a wall sound.
 */
using System.Timers;
using UnityEngine;

public class BallScript : MonoBehaviour
{
    public Sprite arrowSmall;
    public Sprite arrowMiddle;
    public Sprite arrowLong;

    public GameObject ArrowContainer;
    public GameObject selectionCircle;
    private GameObject target;
    private GameObject arrowPlane;
    private GameObject gameManager;

    /// <summary>
    /// Drag length above this is capped when computing power, so pwr never exceeds 1.5 * 20 = 30.
    /// </summary>
    private float distMax = 1.5f;

    private float currentDistance;
    private float safeDistance;
    public static bool canShoot = true;

    private float pwr;
    private Vector2 shootDirectionVector;

    public AudioClip hitSfx;
    public AudioClip dieSfx;

    private Vector3 firstPos;
    private Vector3 currPos;

    private void Awake()
    {
        target = GameObject.FindGameObjectWithTag("InputFollower");
        arrowPlane = GameObject.FindGameObjectWithTag("ArrowPlane");

    }

    private void Start()
    {
        pwr = .1f;
        currentDistance = 0;
        shootDirectionVector = new Vector2(0, 0);
        canShoot = true;
        arrowPlane.GetComponent<Renderer>().enabled = false;
    }

    void Update()
    {
      
    }
    private void FixedUpdate()
    {
       
    }
    void OnMouseDown()
    {
        firstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Debug.Log(firstPos.x.ToString() + "-" + firstPos.y);
    }

    void OnMouseDrag()
    {        
        currentDistance = Vector2.Distance(target.transform.position, firstPos);      
        Debug.Log("curr distance" + currentDistance.ToString());
        if (currentDistance <= distMax)
        {
            safeDistance = currentDistance;
        }
        else
        {
            safeDistance = distMax;
        }

        // For example, a 2.0 drag is clamped to 1.5 and gives pwr 30, while a 0.4 drag gives pwr
        // 8.
        pwr = Mathf.Abs(safeDistance) * 20;

        manageArrowTransform();
        Debug.DrawLine(transform.position, target.transform.position, Color.red);
        Debug.DrawLine(transform.position, arrowPlane.transform.position, Color.blue);
        currPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // This is the drag vector from the press point to the pointer. Its length is not clamped,
        // so the impulse scales with it as well as with pwr.
        shootDirectionVector.x = currPos.x - firstPos.x;
        shootDirectionVector.y = currPos.y - firstPos.y;

        // The sprite bands use the unclamped distance: under 0.5 is small, 0.5 up to 1.0 is
        // middle, and 1.0 and above is long.
        if (currentDistance < .5f)
        {
            arrowPlane.GetComponent<SpriteRenderer>().sprite = arrowSmall;

        }
        else if (currentDistance >= .5f && currentDistance < 1.0f)
        {
            arrowPlane.GetComponent<SpriteRenderer>().sprite = arrowMiddle;

        } else
        {
            arrowPlane.GetComponent<SpriteRenderer>().sprite = arrowLong;

        }
    }

    void manageArrowTransform()
    {
        arrowPlane.GetComponent<Renderer>().enabled = true;

        Vector3 difference = (Camera.main.ScreenToWorldPoint(Input.mousePosition)) - firstPos;
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        Debug.Log("angular : " + (rotationZ + 90).ToString());
        // Adding 90 maps atan2's (-180, 180] range into (-90, 270]. A straight-down drag (-90)
        // becomes 0, a rightward drag 90 and a leftward drag 270.
        rotationZ = rotationZ + 90f;
        // Angles above 90 are snapped to a side, keeping the arrow within -90 to 90. Up-right
        // drags become 90 and up-left drags -90.
        if (rotationZ > 90 && rotationZ <= 180)
        {
            rotationZ = 90f;

        }
        if (rotationZ > 180)
        {
            rotationZ = -90f;
        }

        Quaternion rot = Quaternion.AngleAxis(rotationZ, new Vector3(0f, 0f, 1f));

        ArrowContainer.transform.rotation = rot;
    }

    void OnMouseUp()
    {
        arrowPlane.GetComponent<Renderer>().enabled = false;

        // The force is negated so the ball moves opposite to the drag, and the fields are reset
        // afterwards for the next press.
        GetComponent<Rigidbody2D>().AddForce(shootDirectionVector * pwr * -1, ForceMode2D.Impulse);        
        currentDistance = 0;
        pwr = .1f;
        shootDirectionVector = new Vector2(0, 0);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("Gold"))
        {
            // Destroy takes effect at the end of the frame, so the gold's position can still be
            // read for the effect below.
            Destroy(collider.gameObject);
            SoundHelper.Instance.MakePlayerGoldSound();
            EffectHelper.Instance.GoldExplosion(collider.gameObject.transform.position);

        } else if (collider.CompareTag("Enemy"))
        {
            Destroy(gameObject);
            SoundHelper.Instance.MakeExplosionSound();
            EffectHelper.Instance.PlayerExplosion(transform.position);

        }
        else if(collider.CompareTag("Wall"))
        {
            SoundHelper.Instance.MakeWallHitSound();
        }
    }


}

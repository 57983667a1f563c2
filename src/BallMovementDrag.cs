using UnityEngine;

public class BallMovementDrag : MonoBehaviour
{
    [SerializeField]
    private float movingSpeed = 300f;

    [SerializeField]
    private float rotatingSpeed = 60f;

    private Rigidbody2D rigid;

    private Vector2 currentDirection = Vector2.zero;
    private float speed=6f;
    // Kürenin döneceği yarıçap
    private float radius = 3f;
    private bool isMoving;
    

    [SerializeField]
    private Transform target;



    private Vector2 targetPos;

    private Vector3 pointInWorld,mousePosition,direction;
    public float velocity,speeda=3.5f;
    Vector3 lastFrame;
    public bool downOk;
    

    void Update()
    {
    }

    [SerializeField]
    private GameObject player;
    /// <summary>
    /// The body and start position come from the serialized player, and the steering math in
    /// MoveObject reads the player's transform, so rotation is measured from the player and applied
    /// to it.
    /// </summary>
    void Start()
    {
        // Bu komut dosyası eklenmiş rigidbody'yi talep edin
        rigid = player.GetComponent<Rigidbody2D>();

        targetPos = player.transform.position;
    }

    public void MoveObject2()
    {
        Ray ray     = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
	    Physics.Raycast (ray, out hit, 1000);
        mousePosition = new Vector3 (hit.point.x, hit.point.y, 0);

        direction = Vector3.Slerp(direction, mousePosition - transform.position, Time.deltaTime * 1f);
        direction.z = 0;
        pointInWorld = (direction.normalized * radius) + transform.position;
        transform.LookAt(pointInWorld);
    }
    // Topun hedef konuma doğru ilerlemesini sağlar
    public void MoveObject()
    {
        Debug.Log("move");

        // As in BallMovement, this is the offset from the ball.
        currentDirection = Camera.main.ScreenToWorldPoint(Input.mousePosition) - player.transform.position;

        Debug.Log(currentDirection.x+"-"+currentDirection.y);
        // The else branch runs only for a point exactly at the ball, and it then stops the
        // player's linear motion.
        if (currentDirection.magnitude != 0)
        {


            if (currentDirection != Vector2.zero)
            {
                float value = Vector3.Cross(currentDirection, player.transform.up).z;

                // Hızı, tıklamayla hedeflenen konuma doğru değiştirin
                rigid.angularVelocity = -value * rotatingSpeed;
            }

        }
        else
        {
            rigid.velocity = Vector2.zero;
        }
    }
    void FixedUpdate()
    {
    }
    void MoveForward()
    {
        transform.position += transform.forward * speeda * Time.deltaTime;
    }
        /// <summary>
        /// Mouse events need a Collider on this object and fire only for presses that start on it.
        /// </summary>
        void OnMouseDown()
    {
        MoveObject();

    }
    /// <summary>
    /// Called every frame while the button stays held after a press on this object, so steering
    /// keeps updating during a drag.
    /// </summary>
    void OnMouseDrag()
    {
        MoveObject();

    }

    void OnMouseUp()
    {
    }

}

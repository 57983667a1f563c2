using UnityEngine;

public class BallMovement : MonoBehaviour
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
    /// <summary>
    /// GetMouseButtonDown is true only on the press frame, so holding the button steers once, not
    /// continuously.
    /// </summary>
    void Update()
    {
        // Fare tıklamasını işle
        if (Input.GetMouseButtonDown(0))
        {
            MoveObject();
        }


    }
    void Start()
    {
        // Bu komut dosyası eklenmiş rigidbody'yi talep edin
        rigid = GetComponent<Rigidbody2D>();

        targetPos = transform.position;
    }

    public void MoveObject2()
    {
        // This is a 3D raycast. If nothing is hit, hit.point stays at zero and the target becomes
        // the world origin.
        Ray ray     = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
	    Physics.Raycast (ray, out hit, 1000);
        mousePosition = new Vector3 (hit.point.x, hit.point.y, 0);

        // With deltaTime as the factor, each call turns the stored direction only a small step
        // toward the cursor.
        direction = Vector3.Slerp(direction, mousePosition - transform.position, Time.deltaTime * 1f);
        direction.z = 0;
        pointInWorld = (direction.normalized * radius) + transform.position;
        transform.LookAt(pointInWorld);
    }
    // Topun hedef konuma doğru ilerlemesini sağlar
    public void MoveObject()
    {
        // Assigning to Vector2 drops z. This is the click's offset from the ball.
        currentDirection = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;

        Debug.Log(currentDirection.x+"-"+currentDirection.y);
        if (currentDirection.magnitude != 0)
        {


            if (currentDirection != Vector2.zero)
            {
                // With z of 0 on both inputs, the cross z is x*up.y - y*up.x. A click 1 unit right
                // of the ball with up (0, 1) gives 1, so angularVelocity becomes -60.
                float value = Vector3.Cross(currentDirection, transform.up).z;

                // Hızı, tıklamayla hedeflenen konuma doğru değiştirin
                rigid.angularVelocity = -value * rotatingSpeed;
            }

        }
        else
        {
            // Reached only when the click maps exactly to the ball's position.
            rigid.velocity = Vector2.zero;
        }
    }
    void FixedUpdate()
    {
        MoveForward();
        // velocity is distance per fixed step, not per second.
        velocity = Vector3.Magnitude(transform.position - lastFrame);
        lastFrame = transform.position;

    }
    void MoveForward()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step. At 0.02 s each step moves 3.5
        // * 0.02 = 0.07 units along up, the heading in the 2D plane.
        transform.position += transform.up * speeda * Time.deltaTime;
    }
        void OnMouseDown()
    {
    }
    void OnMouseDrag()
    {
    }

    void OnMouseUp()
    {
    }

}

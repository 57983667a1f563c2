/*
 * Turns and moves the player in one of two modes, chosen once in Start from LevelManager's
 * joystick setting. In joystick mode, Update steers the Rigidbody2D toward the stick and pushes it
 * forward. Otherwise, mouse events forwarded by PlayerMouseController turn the player to face the
 * drag, and Update moves it along its up axis while isMoving is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerRotateScript : MonoBehaviour
{
    private bool isMoving;

    [Header("Player References")]
    [SerializeField]
    VirtualJoystick virtualJoystick;

    [SerializeField]
    GameObject virtualJoystickObject;

    Vector3 direction;

    bool isJoypad = false;

    [SerializeField]
    float movingSpeed = 1.2f;

    [SerializeField]
    float rotatingSpeed = 450;

    public float speed = 8f;

    public float joypadSpeed = 5;

    public Vector2 currentDirection = Vector2.zero;

    Rigidbody2D rigid;

    Vector3 mouseDownPosition;


    Vector3 screenPoint;
    Vector3 offset;

    void Start()
    {
        rigid = GetComponent<Rigidbody2D>();

        if (LevelManager.Instance.GetIsJoystick()==1)
            isJoypad = true;
        else
            isJoypad = false;

        if (!isJoypad)
        {
            // The on-screen stick is hidden when the mouse mode is in use.
            virtualJoystickObject.SetActive(false);
        }

        
    }

    void Update()
    {
        if (isJoypad == true)
        {
            currentDirection = virtualJoystick.InputDirection;

            // Player Moves with Joystick
            if (currentDirection.magnitude != 0)
            {
                // The z of the cross product tells which side the stick lies on. Example: stick
                // (1,0) with up (0,1) gives z = 1, so angular velocity is −4500 and the player
                // turns clockwise toward the right.
                if (currentDirection != Vector2.zero)
                {
                    // Calculate rotations
                    float rotateAmount = Vector3.Cross(currentDirection, transform.up).z;

                    // Apply rotations
                    rigid.angularVelocity = -rotateAmount * rotatingSpeed * 10f;

                    // Move forward
                    rigid.velocity = transform.up * movingSpeed * 5;
                }
            }
            else if (currentDirection == Vector2.zero)
            {
                // Releasing the stick stops both movement and turning at once, with no drift.
                rigid.velocity = Vector2.zero;
                rigid.angularVelocity = 0;
            }


        }
        else
        {


            if (isMoving)
            {
                // Scaled by deltaTime so the speed is independent of frame rate; with speed 8 that
                // is about 2.29 units per second.
                transform.position += transform.up  * speed * Time.deltaTime / 3.5f;
            }

        }

    }

    public void OnMouseDown()
    {
        // The drag is measured from this press point, not from the previous frame.
        mouseDownPosition = Input.mousePosition;
    }

    public void OnMouseDrag()
    {
        // The drag is measured in screen pixels, which the 15-pixel threshold below relies on.
        Vector3 pos = Input.mousePosition;

        var direction = (Vector2)(pos  - mouseDownPosition);

        // Drags within 15 pixels of the press point stop movement, which acts as a dead zone.
        if (direction.magnitude > 15)
        {
            Debug.Log("mag" + direction.magnitude);
            isMoving = true;

            // Atan2(x, y) measures the angle clockwise from up, and it is negated for a rotation
            // about z. Example: a drag of (20, 0) gives 90°, which becomes −90° and points the
            // player's up axis to the right.
            float angle = Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
            Quaternion qt = Quaternion.AngleAxis(-angle, Vector3.forward);
            transform.rotation = qt;
        }
        else
        {
            isMoving = false;
        }

    }

    public void OnMouseUp()
    {
        isMoving = false;
    }
}

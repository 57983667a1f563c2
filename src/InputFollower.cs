using UnityEngine;

public class InputFollower : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
     var mousePos = Input.mousePosition;
     // Mouse z is 0, so the point lies in the camera's plane. BallScript compares only x and y.
     Vector3 mPos = Camera.main.ScreenToWorldPoint(mousePos);
     transform.position = mPos;
    }
}

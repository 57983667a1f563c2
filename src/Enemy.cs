using UnityEngine;

public class Enemy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the rotation is 45 degrees
        // per second.
        transform.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);

    }


}

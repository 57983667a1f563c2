using UnityEngine;

public class GoldScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
       
       // Multiplying by deltaTime makes the spin 45 degrees per second regardless of frame rate.
       transform.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
        


    }
}

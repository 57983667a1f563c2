using UnityEngine;

public class RotateScript : MonoBehaviour
{
    [SerializeField] private float speed = 0.1f;
    [SerializeField] private float speedDirection =1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        // Only exactly 1 takes this branch; any other value spins the opposite way. At speed 0.1
        // that is 45*0.1/10 = 0.45 degrees per second.
        if(speedDirection == 1){
            transform.Rotate(new Vector3(0,0,45)*Time.deltaTime*speed/10f);
        }else{
            transform.Rotate(new Vector3(0,0,-45)*Time.deltaTime*speed/10f);
        }
    }
}

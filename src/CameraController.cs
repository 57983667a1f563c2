using UnityEngine;

/// <summary>
/// Camera to follow any target.
/// </summary>
/// <remarks>
/// The camera follows the target on x and y and keeps its own z.
/// </remarks>

public class CameraController : MonoBehaviour
{
    [SerializeField]
    private GameObject player;   //Reference to the player game object


    // Update is called once per frame
    private void Update()
    {

    // A destroyed player compares equal to null, so the camera stops following after the ball is
    // destroyed.
    if (player != null)
    {
        // The camera keeps its own z so it stays at the same depth in front of the 2D scene.
        this.transform.position = new Vector3 ( player.transform.position.x,player.transform.position.y,this.transform.position.z );
        
        }
    }
}

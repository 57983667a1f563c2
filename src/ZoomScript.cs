/*
 * A mouse press on this object shows a zoomed-out view. It sets LevelManager.isZoomActive,
 * releases any PlayerRotateScript press and disables CameraController. It then centres the main
 * camera at orthographic size 30 and places an arrow above the player. Release sets the flag back,
 * destroys the arrow, re-enables CameraController and restores size 11.
 */
using UnityEngine;

//This class zoom out and zoom in function
public class ZoomScript : MonoBehaviour
{
    [SerializeField]
    private GameObject canvasGameUI;
    [SerializeField]
    private GameObject player;
    [SerializeField]
    private GameObject arrowDown;
    private GameObject arrowDownCreated;

    void Start()
    {

    }

    void Update()
    {

    }
    public void OnMouseDown()
    {
        LevelManager.isZoomActive = true;
        //Call our PlayerRotateScript function
        if (FindObjectOfType<PlayerRotateScript>() != null)
        {
            FindObjectOfType<PlayerRotateScript>().OnMouseUp();
        }
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().enabled = false;
        Camera.main.transform.position = new Vector3(0, 0, -10);
        Camera.main.orthographicSize = 30;

        Vector3 playerPos = player.transform.position;
        Debug.Log(playerPos.y);
        // The arrow goes 3 units above the player at z 1. arrowDownCreated holds only the latest
        // arrow, so presses and releases must pair.
        arrowDownCreated = Instantiate(arrowDown, new Vector3(playerPos.x, (playerPos.y + 3), 1), Quaternion.identity);
    }
    public void OnMouseDrag()
    {
    }

    public void OnMouseUp()
    {
        LevelManager.isZoomActive = false;
        Destroy(arrowDownCreated);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().enabled = true;
        Camera.main.orthographicSize = 11;
    }
}

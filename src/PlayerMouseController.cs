/*
 * Forwards mouse press, drag and release on this object's collider to the first PlayerRotateScript
 * found in the scene. A drag is forwarded only while LevelManager reports zoom inactive; press and
 * release are always forwarded.
 */
using UnityEngine;

public class PlayerMouseController : MonoBehaviour
{
    void OnMouseDrag()
    {
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        Debug.Log("mouss level " + LevelManager.isZoomActive);

        if (!LevelManager.isZoomActive)
        {
            if (FindObjectOfType<PlayerRotateScript>() != null)
            {
                FindObjectOfType<PlayerRotateScript>().OnMouseDrag();
            }
        }





    }

    private void OnMouseUp()
    {
        if (FindObjectOfType<PlayerRotateScript>() != null)
        {
            FindObjectOfType<PlayerRotateScript>().OnMouseUp();
        }
    }

    private void OnMouseDown()
    {
        if (FindObjectOfType<PlayerRotateScript>() != null)
        {
            FindObjectOfType<PlayerRotateScript>().OnMouseDown();
        }
    }
}

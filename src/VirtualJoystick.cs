/*
 * Turns pointer presses and drags on a UI image into a direction vector and moves a child knob
 * image to match. OnPointerDown sets GameManager's state to Playing and treats the press as a
 * drag. OnDrag maps the pointer into the background rect, scales each axis toward -1..1 and clamps
 * the length to 1. OnPointerUp sets the direction and knob back to zero. Start caches both images,
 * so it must run before any pointer event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    Image backgroundImg;
    Image joystickImg;
    public Vector2 InputDirection { get; private set; }
    void Start()
    {
        backgroundImg = GetComponent<Image>();
        joystickImg = transform.GetChild(0).GetComponent<Image>();
        InputDirection = Vector3.zero;
    }
    public virtual void OnDrag(PointerEventData eventData)
    {
        Vector2 localPoint = Vector2.zero;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(backgroundImg.rectTransform, eventData.position, eventData.pressEventCamera, out localPoint))
        {
            localPoint.x = localPoint.x / backgroundImg.rectTransform.sizeDelta.x;
            localPoint.y = localPoint.y / backgroundImg.rectTransform.sizeDelta.y;

            // With pivot (0,0) and width 200, local x 150 becomes 0.75 and then 0.75*2-1 = 0.5.
            // With pivot 1, local x -50 becomes -0.25 and then -0.25*2+1 = 0.5.
            float x = (backgroundImg.rectTransform.pivot.x == 1f) ? localPoint.x * 2 + 1 : localPoint.x * 2 - 1;
            float y = (backgroundImg.rectTransform.pivot.y == 1f) ? localPoint.y * 2 + 1 : localPoint.y * 2 - 1;

            InputDirection = new Vector3(x, y);
            // Lengths over 1 are normalized, so (1,1) becomes about (0.707,0.707).
            InputDirection = (InputDirection.magnitude > 1) ? InputDirection.normalized : InputDirection;

            // The knob moves at most a third of the background's size from its anchor.
            joystickImg.rectTransform.anchoredPosition = new Vector2(InputDirection.x * (backgroundImg.rectTransform.sizeDelta.x / 3), InputDirection.y * (backgroundImg.rectTransform.sizeDelta.y / 3));
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        GameManager.Instance.gameState = GameState.Playing;
        OnDrag(eventData);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        InputDirection = Vector2.zero;
        joystickImg.rectTransform.anchoredPosition = Vector2.zero;
    }
}

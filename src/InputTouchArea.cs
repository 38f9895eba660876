/*
 * Turns pointer presses on this UI object into game input events: pressing sends a DOWN event and
 * releasing sends an UP event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class InputTouchArea : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        InputEvents.SendInputEvent(InputEvents.PressType.DOWN);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        InputEvents.SendInputEvent(InputEvents.PressType.UP);
    }
}

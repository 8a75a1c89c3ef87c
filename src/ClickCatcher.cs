/*
 * Forwards the screen position of each pointer-down on this UI element to InputManager.i.Click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickCatcher : MonoBehaviour, IPointerDownHandler {
    #region IPointerDownHandler implementation
    public void OnPointerDown(PointerEventData eventData)
    {
        InputManager.i.Click(eventData.position);
    }
    #endregion
}

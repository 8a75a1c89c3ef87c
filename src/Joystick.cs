/*
 * Turns pointer input on a UI area into a handle offset, which Coordinates reports as a vector of
 * length at most one. Behaviour depends on jm. A Left stick moves its handle on press and drag and
 * recentres on release. Right and Draggable sticks move on begin-drag and drag and recentre on
 * end-drag. A Right stick also reports a quick tap through InputManager.i.Click, while a Draggable
 * stick calls Click from Update every shootDelay seconds for as long as a drag lasts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{
    public RectTransform handle;

    public Vector2 autoReturnSpeed = new Vector2(4.0f, 4.0f);

    private RectTransform _canvas;

    public float radius = 40;

    public JoystickModes jm;

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        downTime = Time.time;

        if (jm == JoystickModes.Left)
        {
            var offsetPosition = GetJoystickOffset(eventData);

            handle.anchoredPosition = offsetPosition;
        }
    }

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        var offsetPosition = GetJoystickOffset(eventData);

        handle.anchoredPosition = offsetPosition;
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        if (jm == JoystickModes.Left)
            handle.anchoredPosition = Vector2.zero;
    }

    public Vector2 Coordinates
    {
        // Inside radius the offset is divided by radius; at or beyond it the direction is
        // normalized. With radius 40, an offset of (20, 0) gives (0.5, 0) and (80, 0) gives (1,
        // 0).
        get { return (handle.anchoredPosition.magnitude < radius) ? (handle.anchoredPosition / (radius)) : (handle.anchoredPosition.normalized); }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (jm != JoystickModes.Left)
        {
            if (jm == JoystickModes.Draggable)
                shoot = true;

            var offsetPosition = GetJoystickOffset(eventData);

            handle.anchoredPosition = offsetPosition;
        }
    }

    public float delay = 0.49f;
    public float shootDelay = 0.2f;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (jm == JoystickModes.Right)
            if (Time.time - downTime < delay)
            {
                InputManager.i.Click(Vector2.zero);
            }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (jm != JoystickModes.Left)
            handle.anchoredPosition = Vector2.zero;

        if (jm == JoystickModes.Draggable)
            shoot = false;
    }

    private float downTime = 0;
    private float lastShoot = 0;

    private bool shoot = false;

    Vector2 GetJoystickOffset(PointerEventData eventData)
    {
        Vector3 globalMousePos;

        // Moves the handle to the pointer's world position on the canvas and reads back its
        // anchored position, clamped to radius. If the point misses the canvas plane, the handle
        // stays where it is.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_canvas, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            handle.position = globalMousePos;
        }

        Vector2 fVec = handle.anchoredPosition;

        if (fVec.magnitude > radius)
        {
            fVec = fVec.normalized * radius;
            handle.anchoredPosition = fVec;
        }

        return fVec;
    }

    void Start()
    {
        var rect = GetComponent<RectTransform>();

        rect.pivot = Vector2.one * 0.5f;

        handle.transform.SetParent(transform);
        

        var tranform = transform;

        // Walks up from this object to the nearest ancestor with a Canvas; GetJoystickOffset
        // projects pointer positions onto that ancestor's RectTransform.
        do
        {
            if (tranform.GetComponent<Canvas>() != null)
            {
                _canvas = tranform.GetComponent<RectTransform>();
                break;
            }

            tranform = tranform.parent;
        } while (tranform != null);
    }

    void Update()
    {
        if (!shoot) return;

        if (Time.time - lastShoot > shootDelay)
        {
            lastShoot = Time.time;

            InputManager.i.Click(Vector2.zero);
        }
    }
}

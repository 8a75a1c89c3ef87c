/*
 * Moves this object with the left mouse button and lets it coast along x after release. Update
 * polls the button and calls the handlers itself. A press records the grab offset and hides the
 * cursor, and each dragged frame places the object under the pointer and stores the x change as a
 * velocity. Release starts the inertia in DraggingMove, which adds that velocity each frame and
 * damps it until SmoothTime has passed.
 */
using UnityEngine;

public class CameraDragable : MonoBehaviour
{
    bool _isDragging = false;
    Vector3 _screenPoint;
    Vector3 _offset;
    Vector3 _curScreenPoint;
    Vector3 _curPosition;
    float _velocity;
    bool _underInertia;
    void Start()
    {
    }

    public float SmoothTime;
    float _time = 0f;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            OnMouseDown();
        }
        if (Input.GetMouseButtonUp(0))
        {
            OnMouseUp();
        }

        if (_isDragging)
        {
            OnMouseDrag();
        }

        DraggingMove();
    }

    public void DraggingMove()
    {

        if (_underInertia && _time <= SmoothTime)
        {
            transform.position += new Vector3(_velocity, 0, 0);
            // This lerps toward zero by the elapsed time, so damping grows stronger as _time
            // rises: at _time 0.5 a velocity of 0.2 becomes 0.1, and at _time 1 it reaches zero.
            _velocity = Vector3.Lerp(new Vector3(_velocity, 0, 0), new Vector3(0, 0, 0), _time).x;
            _time += Time.smoothDeltaTime;
        }
        else
        {
            _underInertia = false;
            _time = 0;
        }
    }

    public void Reset()
    {
        _underInertia = false;
        _time = 0f;
    }

    void OnMouseDown()
    {
        _isDragging = true;
        _curPosition = transform.position;
        _screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        _offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));

        Cursor.visible = false;
        _underInertia = false;
    }

    void OnMouseDrag()
    {
        Vector3 old = _curPosition;

        _curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
        _curPosition = Camera.main.ScreenToWorldPoint(_curScreenPoint) + _offset;
        _velocity = _curPosition.x - old.x;

        transform.position = _curPosition;
    }

    void OnMouseUp()
    {
        _isDragging = false;
        _underInertia = true;
        Cursor.visible = true;
    }
}

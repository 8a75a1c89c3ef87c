using UnityEngine;

/// <summary>
/// Moves its object's local (anchored) position to a target in a fixed time, then calls
/// endMoveDelegate once.
/// </summary>
public class UIMoveTweener : MonoBehaviour
{
    public delegate void EndMoveDelegate();
    public EndMoveDelegate endMoveDelegate;

    public float duration = 0.5f;

    private Vector3 from;
    private Vector3 to;
    private float progress;
    private bool moving;

    public void StartMoveToPos(Vector2 pos)
    {
        from = transform.localPosition;
        to = new Vector3(pos.x, pos.y, from.z);
        progress = 0;
        moving = true;
    }

    public void Stop()
    {
        moving = false;
    }

    void Update()
    {
        if (!moving)
            return;

        progress += duration > 0 ? Time.deltaTime / duration : 1;
        transform.localPosition = Vector3.Lerp(from, to, progress);
        if (progress >= 1)
        {
            moving = false;
            // Read before the call: the handler may replace the delegate or start a new move.
            EndMoveDelegate end = endMoveDelegate;
            if (end != null)
                end();
        }
    }
}

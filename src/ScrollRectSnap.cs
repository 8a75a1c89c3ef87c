using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Horizontal snapping list: while nothing presses the screen, panel slides so that its nearest
/// element (a child of panel) sits where the panel's own origin was at the start.
/// </summary>
public class ScrollRectSnap : MonoBehaviour
{
    public RectTransform panel;
    public List<RectTransform> items = new List<RectTransform>();
    public float snapSpeed = 10f;

    private float origin;

    void Start()
    {
        origin = panel.anchoredPosition.x;
    }

    void Update()
    {
        RefreshItems();
        if (items.Count == 0 || Input.GetMouseButton(0) || Input.touchCount > 0)
            return;

        Vector2 pos = panel.anchoredPosition;
        float target = origin - items[0].anchoredPosition.x;
        foreach (RectTransform item in items)
        {
            if (Mathf.Abs(pos.x - (origin - item.anchoredPosition.x)) < Mathf.Abs(pos.x - target))
                target = origin - item.anchoredPosition.x;
        }
        pos.x = Mathf.Lerp(pos.x, target, Mathf.Clamp01(snapSpeed * Time.deltaTime));
        panel.anchoredPosition = pos;
    }

    /// <summary>
    /// The elements are the panel's children; the list is rebuilt when they change.
    /// </summary>
    void RefreshItems()
    {
        if (items.Count == panel.childCount && !items.Exists(x => x == null))
            return;
        items.Clear();
        foreach (RectTransform child in panel)
            items.Add(child);
    }
}

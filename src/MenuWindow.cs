using UnityEngine;

/// <summary>
/// A window of the level scene: Show activates it and then calls OnEndAnimate, Hide deactivates it.
/// </summary>
public class MenuWindow : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
        OnEndAnimate();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual void OnEndAnimate()
    {
    }
}

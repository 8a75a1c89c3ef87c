using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a value (lives, ammo) in its label.
/// </summary>
public class ViewObject : MonoBehaviour
{
    public Text label;

    public void Set(float value)
    {
        label.text = value.ToString("0.##");
    }
}

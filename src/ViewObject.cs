using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a value (lives, ammo) in a Text: label, or the Text on its own object when label is not set.
/// </summary>
public class ViewObject : MonoBehaviour
{
    public Text label;

    public void Set(float value)
    {
        if (label == null)
            label = GetComponent<Text>();
        label.text = value.ToString("0.##");
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Row of star images; each direct child is one star.
/// </summary>
public class LevelsBelt : MonoBehaviour
{
    public Sprite Active;
    public Sprite Inactive;

    /// <summary>
    /// Child i (1-based) gets Active when level &gt;= i, so level 2 with three children gives two
    /// active stars and one inactive.
    /// </summary>
    public void SetValue(int level = 1)
    {
        if (transform == null)
        {
            return;
        }

        var transf = transform as RectTransform;
        for (int i = 1; i < transf.childCount + 1; i++)
        {
            if (i > transf.childCount + 1)
            {
                break;
            }

            Transform trr = transf.GetChild(i - 1);
            Image str = trr.GetComponent<Image>();
            str.sprite = level >= i ? Active : Inactive;
        }
    }

    public void SetColor(Color color)
    {
        if (transform == null)
        {
            return;
        }

        var transf = transform as RectTransform;
        for (int i = 1; i < transf.childCount + 1; i++)
        {
            if (i > transf.childCount + 1)
            {
                break;
            }

            Transform trr = transf.GetChild(i - 1);
            Image str = trr.GetComponent<Image>();
            str.color = color;
        }
    }
}

/*
 * Shows a star rating on the Image children of this object, one star per child, and tints them all
 * with one colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsBelt : MonoBehaviour
{
    public Sprite Active;
    public Sprite Inactive;

    public void SetValue(int level = 1)
    {
        if (transform == null)
        {
            return;
        }

        for (int i = 1; i < transform.childCount + 1; i++)
        {
            if (i > transform.childCount + 1)
            {
                break;
            }

            Transform child = transform.GetChild(i - 1);
            Image star = child.GetComponent<Image>();
            // Stars are numbered from 1, so SetValue(2) on three children makes the first two
            // Active and the third Inactive.
            star.sprite = level >= i ? Active : Inactive;
        }
    }

    public void SetColor(Color color)
    {
        if (transform == null)
        {
            return;
        }

        for (int i = 1; i < transform.childCount + 1; i++)
        {
            if (i > transform.childCount + 1)
            {
                break;
            }

            Transform child = transform.GetChild(i - 1);
            Image star = child.GetComponent<Image>();
            star.color = color;
        }
    }
}

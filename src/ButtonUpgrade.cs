/*
 * Shows an integer price as plain text on a UI label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonUpgrade : MonoBehaviour {
    public Text priceLabel;
    public void SetPriceLabel(int price)
    {
        priceLabel.text = price.ToString();
    }
}

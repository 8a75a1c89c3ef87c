using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the selected tank, the price of its next upgrade and the money; the upgrade button is
/// hidden when no stage is left.
/// </summary>
public class ShopWindow : MonoBehaviour
{
    public SelectedTankDrawer TankDrawer;
    public ButtonUpgrade UpgradeButton;
    public Text MoneyText;

    void OnEnable()
    {
        RefreshView(GameManager.SelectedTank);
    }

    public void RefreshView(TankEntity te)
    {
        TankDrawer.Draw(te);
        UpgradeButton.gameObject.SetActive(te.CanUpgrade);
        UpgradeButton.SetPriceLabel(te.NextPrice);
        MoneyText.text = GameManager.Moneys.ToString();
    }
}

using System;
using UnityEngine;

/// <summary>
/// A player tank: its stages (a prefab and a picture each), the price of every upgrade and the
/// progress that unlocks it. Stage i goes to stage i + 1 for Prices[i].
/// </summary>
[Serializable]
public class TankEntity
{
    public int Id;
    public string Name;
    /// <summary>Progress needed; [0] unlocks the tank.</summary>
    public int[] NeedLevel;
    public GameObject[] Prefabs;
    public Sprite[] Images;
    public int[] Prices = { };
    public int UpgradeStage;
    public bool Active;

    public event Action OnChanged;

    public bool CanUpgrade
    {
        get { return UpgradeStage + 1 < Prefabs.Length && UpgradeStage < Prices.Length; }
    }

    /// <summary>Price of the next stage; 0 when none is left.</summary>
    public int NextPrice
    {
        get { return CanUpgrade ? Prices[UpgradeStage] : 0; }
    }

    public Sprite GetImage()
    {
        if (Images == null || Images.Length == 0)
            return null;
        return Images[Mathf.Min(UpgradeStage, Images.Length - 1)];
    }

    /// <summary>
    /// Buys the next stage when one is left and the money allows; the money and the tanks are saved.
    /// </summary>
    public void Upgrade()
    {
        int money = GameManager.Moneys;
        if (!CanUpgrade || money < NextPrice)
            return;

        GameManager.Moneys = money - NextPrice;
        UpgradeStage++;
        GameManager.SaveData.Moneys = GameManager.Moneys;
        GameManager.SaveData.SaveTanks();
        SignalChanges();
    }

    public void SignalChanges()
    {
        if (OnChanged != null)
            OnChanged();
    }
}

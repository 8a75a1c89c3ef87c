using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

/// <summary>
/// Stats panel of the tank chosen in the tank selection window.
/// </summary>
public class SelectedTankItemInfo : MonoBehaviour
{
    public Text GunTypeText;
    /// <summary>Shown only when the gun's shells ricochet / burst into shards.</summary>
    public GameObject RicochetMark;
    public GameObject ShardsMark;

    public Text LivesText;
    public Text DamageText;
    public Text SpeedText;
    public Text AmmoText;
    public Text ProjectileSpeedText;

    public void SetGunTypeData(WeaponManager.TypeSohot type, bool isRicochet, bool isShards)
    {
        GunTypeText.text = ScriptLocalization.Get(type.ToString());
        RicochetMark.SetActive(isRicochet);
        ShardsMark.SetActive(isShards);
    }

    public void SetTankParams(float lives, float damage, float speed, float ammoMax, float projectileSpeed)
    {
        LivesText.text = lives.ToString("0.##");
        DamageText.text = damage.ToString("0.##");
        SpeedText.text = speed.ToString("0.##");
        AmmoText.text = ammoMax.ToString("0.##");
        ProjectileSpeedText.text = projectileSpeed.ToString("0.##");
    }
}

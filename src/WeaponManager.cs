using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The turret's guns: fires the selected one while there is ammo, loads the ammo back over time,
/// kicks the barrel back on each volley and sums up the guns' stats.
/// </summary>
public class WeaponManager : MonoBehaviour
{
    /// <summary>
    /// Selects the gun's firing behaviour.
    /// </summary>
    public enum TypeSohot
    {
        Common,
        AutomatGun,
        King
    }

    /// <summary>
    /// Stats of the guns for the tank panel: the highest damage and projectile speed, and whether
    /// any gun ricochets or bursts into shards.
    /// </summary>
    public struct Stats
    {
        public bool Init;
        public float damage;
        public float speed;
        public bool isRicochet;
        public bool isShards;
    }

    public TypeSohot typeShoot = TypeSohot.Common;

    /// <summary>
    /// Filled by the GunPlacers below.
    /// </summary>
    public List<GunBase> guns = new List<GunBase>();

    public int Ammo = 10;
    public int AmmoMax = 10;
    /// <summary>
    /// Seconds to load one shot back.
    /// </summary>
    public float ReloadTime = 1;

    /// <summary>
    /// The barrel that recoils, and how far.
    /// </summary>
    public Transform Trunk;
    public float Recoil = 0.3f;

    [HideInInspector]
    public float factorSpeed = 1;
    [HideInInspector]
    public float factorDamage = 1;
    [HideInInspector]
    public Stats StateGuns;

    private int _selected;
    private float _reload;
    private Vector3 _trunkRest;

    void Start()
    {
        if (Trunk != null)
            _trunkRest = Trunk.localPosition;
        GetStateGuns();
    }

    void Update()
    {
        if (Ammo < AmmoMax)
        {
            _reload += Time.deltaTime;
            if (_reload >= ReloadTime)
            {
                _reload = 0;
                Ammo++;
            }
        }
        else
            _reload = 0;

        // The barrel slides back in place over a quarter of a second.
        if (Trunk != null)
            Trunk.localPosition = Vector3.MoveTowards(Trunk.localPosition, _trunkRest, Recoil * 4 * Time.deltaTime);
    }

    /// <summary>
    /// Fires the selected gun at target (use false: where the gun points); true when a volley left,
    /// which costs one shot.
    /// </summary>
    public bool Shoot(Vector3 target, bool use)
    {
        if (Ammo <= 0 || _selected >= guns.Count || guns[_selected] == null)
            return false;
        if (!guns[_selected].Shoot(target, use, this))
            return false;
        Ammo--;
        return true;
    }

    /// <summary>
    /// Selects the gun with that id; an id that no gun has keeps the current one.
    /// </summary>
    public void SelectGun(int id)
    {
        int index = guns.FindIndex(g => g != null && g.Id == id);
        if (index >= 0)
            _selected = index;
    }

    public void TrunkEffect()
    {
        if (Trunk != null)
            Trunk.localPosition = _trunkRest - Vector3.forward * Recoil;
    }

    public void GetStateGuns()
    {
        Stats s = new Stats();
        foreach (GunBase gun in guns)
        {
            s.damage = Mathf.Max(s.damage, gun.Damage);
            s.speed = Mathf.Max(s.speed, gun.Speed);
            s.isRicochet |= gun.IsRicochet;
            s.isShards |= gun.IsShards;
        }
        s.Init = true;
        StateGuns = s;
    }
}

/*
 * Holds the shared state of a gun and the common firing path for its subclasses. Start caches an
 * AudioSource from the parents and runs Init after one second unless Init has already been called.
 * Init takes the team from a parent Vehicle and copies stats from GunPlacer.GetGun(Id) through
 * ParseGunState, which subclasses extend. Shoot refuses until Init has run, then passes the muzzle
 * position and a target to the overridable Fire. Subclasses use ShotSpeed and Launch to spawn
 * projectiles and to start the cooldown kept in LastShoot.
 */
using System.Collections;
using UnityEngine;

public class GunBase : MonoBehaviour
{
    public int Id;

    protected bool DelayStart = false;
    protected float DelayStartTime = 0.05f;

    protected GameObject Projectile;
    protected GameObject ShootEffect;

    protected AudioSource ShootSound;

    public float ShootDelay = 2;

    public bool IsRicochet = false;

    protected int AmountOfShards = 10;
    public bool IsShards = false;
    protected float RadiusShards = 9;

    public Team SelectedTeam = Team.None;

    /// <summary>
    /// Counts stored penetrating shots: PenetrationSpell adds one, and each shot that fires spends
    /// one and gives that projectile infinite piercing.
    /// </summary>
    protected int SpelledShoots = 0;

    protected float ArmorPiercingOrSplash = 2;
    protected int AmountOfRicochets = 1;

    [HideInInspector]
    public float Damage = 1;

    protected int Projectiles = 1;

    [HideInInspector]
    public float Speed = 10.0f;

    protected float LifeTime = 5;

    protected float Knockback = 2;

    protected float MultipleProjectilesAngle = 10f;

    /// <summary>
    /// Starts at -9 so that, with a delay under nine seconds, the first shot passes the Time.time -
    /// LastShoot &lt;= ShootDelay cooldown check in the Fire overrides.
    /// </summary>
    protected float LastShoot = -9f;
    #region Init

    bool _initialized;

    void Start()
    {
        ShootSound = GetComponentInParent<AudioSource>();

        StartCoroutine(SelfInit());
    }

    IEnumerator SelfInit()
    {
        yield return new WaitForSeconds(1);

        if (!_initialized)
        {
            Init();
        }
    }

    public void Init()
    {
        _initialized = true;

        var gun = GunPlacer.GetGun(Id);

        // The team is reset before the lookup so that a gun without a Vehicle parent stays
        // Team.None after a re-init.
        SelectedTeam = Team.None;

        var vehicle = GetComponentInParent<Vehicle>();

        if (vehicle != null)
            SelectedTeam = vehicle.SelectedTeam;

        ParseGunState(gun);
    }

    protected virtual void ParseGunState(Guns_object response)
    {
        DelayStart = response.DelayStart;
        DelayStartTime = response.DelayStartTime;

        Projectile = response.Projectile;
        ShootEffect = response.ShootEffect;

        ArmorPiercingOrSplash = response.ArmorPiercingOrSplash;
        AmountOfRicochets = response.AmountOfRicochets;

        IsRicochet = response.IsRicochet;

        AmountOfShards = response.AmountOfShards;
        IsShards = response.IsShards;

        Damage = response.Damage;
        ShootDelay = response.ShootDelay;
        Projectiles = response.Projectiles;
        Speed = response.Speed;
        LifeTime = response.LifeTime;
        Knockback = response.Knockback;
        MultipleProjectilesAngle = response.MultipleProjectilesAngle;
        RadiusShards = response.RadiusShards;
    }

    #endregion

    public bool Shoot(Vector3 targetPosition, bool use)
    {
        if (!_initialized)
        {
            return false;
        }

        // When the gun object is inactive, no shot fires but true is returned. With use false, the
        // target is one unit along the gun's forward axis.
        if (gameObject != null && gameObject.activeSelf)
        {
            if (use == true)
                return Fire(transform.position, targetPosition);
            else
                return Fire(transform.position, transform.forward + transform.position);
        }

        return true;
    }

    public bool Shoot(Vector3 targetPosition, bool use, WeaponManager i)
    {
        if (!_initialized)
        {
            return false;
        }

        if (gameObject != null && gameObject.activeSelf)
        {
            if (use == true)
                return Fire(transform.position, targetPosition, i);
            else
                return Fire(transform.position, transform.forward + transform.position, i);
        }

        return true;
    }

    public void PenetrationSpell()
    {
        SpelledShoots++;
    }

    protected virtual bool Fire(Vector3 from, Vector3 to, WeaponManager i = null)
    {
        return true;
    }

    /// <summary>
    /// The projectile speed after the weapon's speed factor.
    /// </summary>
    protected float ShotSpeed(WeaponManager weapon)
    {
        // With Speed 10 and factorSpeed 1.5 the shot flies at 15; without a weapon the factor is
        // 1.
        return Speed * (weapon != null ? weapon.factorSpeed : 1);
    }

    /// <summary>
    /// Starts the cooldown, plays the sound, kicks the barrel back, spends a stored penetrating
    /// shot and fires one projectile from `from` along dir at the weapon's damage and speed.
    /// </summary>
    protected void Launch(Vector3 from, Vector3 dir, WeaponManager weapon, bool ballistic)
    {
        LastShoot = Time.time;
        if (ShootSound)
            ShootSound.Play();
        if (weapon != null)
            weapon.TrunkEffect();

        // A stored penetrating shot makes this projectile pierce without limit by passing
        // Mathf.Infinity in place of ArmorPiercingOrSplash.
        var spelled = SpelledShoots > 0;
        if (spelled)
            SpelledShoots--;

        float damage = Damage * (weapon != null ? weapon.factorDamage : 1);
        var go = Instantiate(Projectile, from, Quaternion.LookRotation(dir));
        go.SetActive(true);
        go.GetComponent<ProjectileBase>().Setup(ShotSpeed(weapon), IsRicochet, damage, AmountOfRicochets, IsShards ? AmountOfShards : 0, spelled ? Mathf.Infinity : ArmorPiercingOrSplash, LifeTime, Knockback, spelled, SelectedTeam, ballistic, RadiusShards);
    }
}

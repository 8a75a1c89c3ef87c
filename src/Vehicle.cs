using UnityEngine;

/// <summary>
/// Base of every tank: its team, lives and weapon, hits and death, and the slow-down of friction
/// zones. Pathfinding drives it in Update; OnUpdate runs after that every frame.
/// </summary>
public class Vehicle : Pathfinding.AIPath, IKillable
{
    public Team SelectedTeam = Team.None;
    public float Lives = 3;
    public float LookDistance = 30;

    /// <summary>
    /// The WeaponManager in the children, found at Start.
    /// </summary>
    [HideInInspector]
    public WeaponManager Weapon;

    // ChaseTank's stall check: the squared distance moved in the last physics step, the position
    // then, and how long a stall with nothing in front may last before the path is dropped.
    [HideInInspector]
    public float deltaPos;
    [HideInInspector]
    public Vector3 OldPos;
    public float timeZeroPos = 2;
    [HideInInspector]
    public float this_timeZeroPos;

    protected Rigidbody body;
    protected bool dead;

    private EffectZone _zone;
    private int _zonesIn;

    /// <summary>The zone's friction, that divides the driving speed.</summary>
    protected float Friction { get { return Mathf.Max(_zone.Friction, 0.1f); } }

    protected override void Start()
    {
        base.Start();
        Weapon = GetComponentInChildren<WeaponManager>();
        body = GetComponent<Rigidbody>();
        _zone = gameObject.AddComponent<EffectZone>();
        OldPos = transform.position;
    }

    protected override void Update()
    {
        // The path is followed at the speed that the zone's friction leaves, while skills that
        // change speed keep their own value.
        float fullSpeed = speed;
        speed = fullSpeed / Friction;
        base.Update();
        speed = fullSpeed;
        // Once the friction has eased back to 1 after the last zone, the effect ends.
        if (_zone.OnZone && !_zone.Move && !_zone.OnEffectUse)
            _zone.ExitZone();
        OnUpdate();
    }

    protected virtual void FixedUpdate()
    {
    }

    protected virtual void OnUpdate()
    {
    }

    /// <summary>
    /// Friction holds at the zone's value while inside; leaving the last zone eases it back to 1
    /// over the zone's exit delay.
    /// </summary>
    public void OnEnterZone(EffectZone zone)
    {
        if (_zone == null)
            return;
        _zonesIn++;
        _zone.Create(zone);
        _zone.SetFriction();
        _zone.Move = true;
    }

    public void OnExitZone(EffectZone zone)
    {
        if (_zone == null)
            return;
        _zonesIn = Mathf.Max(0, _zonesIn - 1);
        _zone.Move = _zonesIn > 0;
    }

    #region IKillable implementation

    public void Damage(float damage)
    {
        Damage(damage, transform.position, 0);
    }

    /// <summary>
    /// Lives never go below zero; the body is pushed away from the hit along the ground, and the
    /// hit that takes the last life kills the vehicle once.
    /// </summary>
    public virtual void Damage(float damage, Vector3 position, float knockback)
    {
        if (dead)
            return;

        Lives = Mathf.Max(0, Lives - damage);

        Vector3 away = transform.position - position;
        away.y = 0;
        if (body != null && away != Vector3.zero)
            body.AddForce(away.normalized * knockback, ForceMode.Impulse);

        if (Lives <= 0)
            Kill();
    }

    public virtual void Kill()
    {
        dead = true;
        ExplosionSpawner.Singleton.PlaceExplosion(ExplosionType.Standart, transform.position, transform.rotation, 2);
    }

    #endregion
}

using UnityEngine;

/// <summary>
/// The player's tank: drives by InputManager's left stick, aims by the right one and fires on its
/// clicks. All of it starts at Start, so the disabled copy that the tank selection makes in the
/// menu does nothing of the battle.
/// </summary>
public class PlayerController : Vehicle
{
    private float _shownAmmo = -1;

    protected override void Start()
    {
        base.Start();
        GamemodeManager.Player = this;
        GamemodeManager.PlayersLifeMax = Lives;
        InputManager.i.OnClicked += Fire;
        InputManager.i.OnGunChanged += ChangeGun;
        InputManager.i.GotHit(Lives);
    }

    void OnDestroy()
    {
        if (InputManager.i == null)
            return;
        InputManager.i.OnClicked -= Fire;
        InputManager.i.OnGunChanged -= ChangeGun;
    }

    /// <summary>
    /// The stick's up is the world's forward (+z): the hull turns toward the stick at turningSpeed
    /// degrees a second and drives ahead at speed times the stick's length, divided by the zone's friction.
    /// </summary>
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        Vector2 move = InputManager.i.Move;
        if (dead || move.sqrMagnitude < 0.0001f)
            return;
        Quaternion look = Quaternion.LookRotation(new Vector3(move.x, 0, move.y));
        transform.rotation = Quaternion.RotateTowards(transform.rotation, look, turningSpeed * Time.fixedDeltaTime);
        transform.position += transform.forward * speed / Friction * Mathf.Min(move.magnitude, 1) * Time.fixedDeltaTime;
    }

    /// <summary>
    /// Shows the ammo when it changes and turns the turret: along the right stick in the two-stick
    /// modes, along the hull with one stick.
    /// </summary>
    protected override void OnUpdate()
    {
        if (Weapon == null)
            return;
        if (Weapon.Ammo != _shownAmmo)
        {
            _shownAmmo = Weapon.Ammo;
            InputManager.i.ammoView.Set(_shownAmmo);
        }
        if (dead)
            return;
        Vector2 tilt = InputManager.i.Tilt;
        if (InputManager.i.ControlMode == ControlModes.SingleJoystick)
            Weapon.transform.localRotation = Quaternion.identity;
        else if (tilt.sqrMagnitude > 0.0001f)
            Weapon.transform.rotation = Quaternion.LookRotation(new Vector3(tilt.x, 0, tilt.y));
    }

    /// <summary>
    /// Position zero fires where the turret points; another position fires at the ground point
    /// under it, unless it lies in the input's dead zone.
    /// </summary>
    void Fire(Vector2 position)
    {
        if (dead || Weapon == null)
            return;
        bool aimed = position != Vector2.zero;
        Vector3 target = Vector3.zero;
        if (aimed)
        {
            if (InputManager.i.DeadZone.Contains(position))
                return;
            Ray ray = Camera.main.ScreenPointToRay(position);
            if (ray.direction.y >= 0)
                return;
            float groundY = GamemodeManagerBase.Ground.position.y;
            target = ray.origin + ray.direction * ((groundY - ray.origin.y) / ray.direction.y);
        }
        if (Weapon.Shoot(target, aimed) && GamemodeManager.CurrentGamemode != null)
            GamemodeManager.CurrentGamemode.AddShoot();
    }

    void ChangeGun(int id)
    {
        if (Weapon != null)
            Weapon.SelectGun(id);
    }

    public override void Damage(float damage, Vector3 position, float knockback)
    {
        if (dead)
            return;
        float before = Lives;
        base.Damage(damage, position, knockback);
        if (GamemodeManager.CurrentGamemode != null)
            GamemodeManager.CurrentGamemode.AddLostHp(before - Lives);
        InputManager.i.GotHit(Lives);
    }

    public override void Kill()
    {
        base.Kill();
        InputManager.i.Dead();
    }
}

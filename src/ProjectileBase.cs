using UnityEngine;

/// <summary>
/// A shot in flight: flies with its Rigidbody (under gravity when ballistic), damages what it hits
/// of the other team, pierces, ricochets and bursts into shards as its gun set it up, and ends
/// with an explosion.
/// </summary>
public class ProjectileBase : MonoBehaviour
{
    private Rigidbody _body;
    private float _speed;
    private bool _isRicochet;
    private float _damage;
    private int _ricochets;
    private int _shards;
    private float _piercing;
    private float _endTime;
    private float _knockback;
    private bool _spelled;
    private Team _team;
    private bool _ballistic;
    private float _radiusShards;
    private bool _hitTarget;
    private bool _ended = true;

    /// <summary>
    /// armorPiercingOrSplash is how many targets the shot passes through before it stops at the
    /// next one; shards fly radiusShards far.
    /// </summary>
    public void Setup(float speed, bool isRicochet, float damage, int amountOfRicochets, int amountOfShards, float armorPiercingOrSplash, float lifeTime, float knockback, bool spelled, Team team, bool ballistic, float radiusShards)
    {
        _speed = speed;
        _isRicochet = isRicochet;
        _damage = damage;
        _ricochets = amountOfRicochets;
        _shards = amountOfShards;
        _piercing = armorPiercingOrSplash;
        _endTime = Time.time + lifeTime;
        _knockback = knockback;
        _spelled = spelled;
        _team = team;
        _ballistic = ballistic;
        _radiusShards = radiusShards;
        _hitTarget = false;
        _ended = false;

        _body = GetComponent<Rigidbody>();
        _body.useGravity = ballistic;
        _body.velocity = transform.forward * speed;
    }

    void Update()
    {
        if (!_ended && Time.time >= _endTime)
            End();
    }

    void FixedUpdate()
    {
        // A ballistic shot ends where it comes down to the ground.
        if (!_ended && _ballistic && transform.position.y <= GamemodeManagerBase.Ground.position.y)
            End();
    }

    void OnTriggerEnter(Collider other)
    {
        if (_ended || other.isTrigger)
            return;

        IKillable target = other.GetComponentInParent<IKillable>();
        if (target != null)
        {
            // Shots fly through their own side.
            if (_team != Team.None && TeamOf(other, target) == _team)
                return;

            target.Damage(_damage, transform.position, _knockback);
            if (_team == Team.Red && GamemodeManager.CurrentGamemode != null)
                GamemodeManager.CurrentGamemode.AddHit();
            _hitTarget = true;
            _piercing--;
            if (_piercing < 0)
                End();
        }
        else if (_isRicochet && _ricochets > 0 && !_ballistic)
        {
            _ricochets--;
            Ricochet(other.bounds);
        }
        else
            End();
    }

    /// <summary>
    /// A vehicle's team, else the side that the collider's tag names (an enemy base is blue).
    /// </summary>
    static Team TeamOf(Collider other, IKillable target)
    {
        Vehicle vehicle = target as Vehicle;
        if (vehicle != null)
            return vehicle.SelectedTeam;
        return other.CompareTag("red") ? Team.Red : other.CompareTag("blue") ? Team.Blue : Team.None;
    }

    /// <summary>
    /// Bounces off the side of the box that the shot is nearest to.
    /// </summary>
    void Ricochet(Bounds wall)
    {
        Vector3 d = transform.position - wall.center;
        Vector3 v = _body.velocity;
        if (Mathf.Abs(d.x) * wall.extents.z > Mathf.Abs(d.z) * wall.extents.x)
            v.x = -v.x;
        else
            v.z = -v.z;
        _body.velocity = v;
        transform.rotation = Quaternion.LookRotation(v);
    }

    void End()
    {
        _ended = true;

        ExplosionType type = _spelled ? ExplosionType.StandartSpelled : _hitTarget ? ExplosionType.Standart : ExplosionType.StandartNotPenetrated;
        ExplosionSpawner.Singleton.PlaceExplosion(type, transform.position, transform.rotation, 1);

        // Shards fly level in a ring, one unit above the ground, and end radiusShards away.
        Vector3 at = transform.position;
        at.y = GamemodeManagerBase.Ground.position.y + 1;
        for (int i = 0; i < _shards; i++)
        {
            GameObject shard = Instantiate(gameObject, at, Quaternion.Euler(0, 360f * i / _shards, 0));
            shard.GetComponent<ProjectileBase>().Setup(_speed, false, _damage, 0, 0, 0, _radiusShards / _speed, _knockback, false, _team, false, 0);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Removes the shot at once, with no explosion (the round is over).
    /// </summary>
    public void DeInit()
    {
        _ended = true;
        Destroy(gameObject);
    }
}

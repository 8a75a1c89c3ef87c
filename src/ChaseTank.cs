/*
 * Runs an AI tank as a state machine: each OnUpdate first picks or drops a target, then runs the
 * current ChaseTankState. The tank wanders on a random path with a sweeping turret, shoots while
 * the enemy is in sight, chases its last seen position, or drives straight out of a base.
 * FindNewTarget raycasts to every object with the opposing team tag and keeps the nearest visible
 * one, and EnemyInSight re-checks sight each frame and records the aim point. FixedUpdate detects
 * a stalled tank, and setting the path shared with the Vehicle base to null is how every branch
 * requests a fresh route.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using Random = UnityEngine.Random;

public class ChaseTank : Vehicle
{
    /// <summary>
    /// When true the tank never chases: losing sight of its target sends it straight back to
    /// Wandering, and Kill passes this flag to the gamemode.
    /// </summary>
    public bool I_Turret = false;
    [Header("Shooting settings")]
    public GameObject TurretObject;

    public float getNewPathTime = 1.0f;
    public float ScanDelay = 0.1f;

    private float _lastShoot = 0;
    private float _shootAttemptDelay = 0.1f;

    public ChaseTankState _state = ChaseTankState.Wandering;

    private bool _isLooking = false;
    private Vector3 _lastVisibleEnemyPos = Vector3.zero;
    /// <summary>
    /// Target position at the last successful sighting; Vector3.zero means not seen yet, so a
    /// target last seen exactly at the world origin counts as never seen.
    /// </summary>
    private Vector3 _previousVisibleEnemyPos = Vector3.zero;

    public Transform _target = null;

    private float MaxChasingTime = 10.0f;
    private float _chasingTime;
    private float _lastSearchTime;
    private float _pathUpdateTime = 0.0f;
    private float _lastScanPath = 0.0f;

    [Range(20000, 200000)]
    public int searchLength = 30000;


    public GameObject[] _targets;
    private Collider myColl;

    private List<GameObject> visibleTargets = new List<GameObject>();

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        myColl = tr.GetComponent<Collider>();

        if (GamemodeManager.CurrentGamemode is GamemodeDestroyBase && this.canMove)
            _state = ChaseTankState.SpawningFromBase;
        MaxChasingTime += Random.Range(-0.5f, 0.5f);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        if (canMove && path != null)
        {
            // Squared distance moved in one physics step; the 0.0003 threshold below is about
            // 0.017 units per step.
            deltaPos = Vector3.SqrMagnitude(tr.position - OldPos);
            OldPos = tr.position;
            if (deltaPos < 0.0003 && _target == null)
            {
                Ray ray = new Ray(myColl.bounds.center, tr.forward);
                RaycastHit hit;
                // A sphere of radius 1 is swept 2 units ahead. A trash-tagged hit becomes the
                // target, and a hit on anything else leaves the stall timer unchanged.
                if (Physics.SphereCast(ray, 1, out hit, 2))
                {
                    if (hit.collider.tag == "trash")
                    {
                        _target = hit.transform;
                    }
                }
                else
                {
                    this_timeZeroPos += Time.deltaTime;
                    if (this_timeZeroPos >= timeZeroPos)
                    {
                        this_timeZeroPos = 0.0f;
                        // Clearing path lets the current state's code in OnUpdate request a new
                        // route, after about timeZeroPos seconds of standing still with nothing
                        // ahead.
                        path = null;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Coroutine started by OnUpdate with _isLooking set; it resets _isLooking at the end, and no
    /// new search can start until it does.
    /// </summary>
    IEnumerator FindNewTarget()
    {
        // Blue tanks hunt red-tagged objects and every other team hunts blue-tagged ones; the
        // raycast checks below use the same tag choice.
        _targets = GameObject.FindGameObjectsWithTag(SelectedTeam == Team.Blue ? "red" : "blue");
        yield return null;
        if (_targets.Length > 0)
        {
            visibleTargets.Clear();
            for (int i = 0; i < _targets.Length; i++)
            {
                if (_targets[i] == null)
                    continue;
                if (_targets[i].GetComponent<Collider>() == null)
                    continue;
                Ray ray = new Ray(myColl.bounds.center, _targets[i].GetComponent<Collider>().bounds.center - myColl.bounds.center);
                RaycastHit hit;
                if (_targets[i] != null && Physics.Raycast(ray, out hit, LookDistance))
                {
                    // A candidate counts as visible when the first thing hit carries the enemy
                    // tag, even if that is a different enemy in front of it.
                    if (
                        hit.collider.gameObject.CompareTag(SelectedTeam == Team.Blue ? "red" : "blue")
                        )
                    {
                        visibleTargets.Add(_targets[i]);
                    }
                }
            }
            // Keeps the nearest visible candidate by squared distance; e.g. candidates at 3 and 5
            // units give 9 and 25, so the first wins. With none visible, _target stays null and
            // OnUpdate retries after repathRate.
            if (visibleTargets.Count > 0)
            {
                int minID = 0;
                float minValue = Mathf.Infinity;
                for (int i = 0; i < visibleTargets.Count; i++)
                {
                    float sqrDistance = Vector3.SqrMagnitude(visibleTargets[i].transform.position - transform.position);
                    if (sqrDistance < minValue)
                    {
                        minID = i;
                        minValue = sqrDistance;
                    }
                }

                _target = visibleTargets[minID].transform;
            }
        }
        _isLooking = false;
    }

    bool EnemyInSight(Transform enemy)
    {
        if (enemy.gameObject.tag == "trash")
        {
            _lastVisibleEnemyPos = enemy.position;
            return true;
        }
        else
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position, enemy.GetComponent<Collider>().bounds.center - transform.position, out hit, 200))
            {
                if (
                    hit.collider.gameObject.CompareTag(SelectedTeam == Team.Blue ? "red" : "blue")
                    )
                {
                    // The hit point on the enemy's surface, not its pivot, becomes the aim point;
                    // trash targets above use their position and skip the raycast.
                    _lastVisibleEnemyPos = hit.point;
                    return true;
                }
            }
        }

        return false;
    }

    protected override void OnUpdate()
    {
        if (_state != ChaseTankState.SpawningFromBase)
        {
            if (_target == null)
            {
                // Starts a search at most once per repathRate seconds and never while one is
                // running. Starting one also resets the state to Wandering, which ends any chase
                // in progress.
                if (!_isLooking && Time.time > _lastSearchTime + repathRate)
                {
                    _state = ChaseTankState.Wandering;
                    _isLooking = true;
                    _lastSearchTime = Time.time;
                    StartCoroutine(FindNewTarget());
                }

                if (canMove && _state == ChaseTankState.Wandering && path == null && Time.time - _lastScanPath > ScanDelay)
                {
                    _lastScanPath = Time.time;
                    path = RandomPath.Construct(tr.position, searchLength);
                    seeker.StartPath(path);
                }
            }
            else
            {
                if (EnemyInSight(_target))
                {
                    _state = ChaseTankState.Shooting;
                    _previousVisibleEnemyPos = _target.position;
                    path = null;
                }
                else
                {
                    if (I_Turret == false)
                    {
                        _state = ChaseTankState.Chasing;
                        path = null;

                        // With no earlier sighting there is nowhere to chase, so the tank wanders
                        // instead.
                        if (_previousVisibleEnemyPos != Vector3.zero)
                        {
                            _lastVisibleEnemyPos = _previousVisibleEnemyPos;
                        }
                        else
                        {
                            _state = ChaseTankState.Wandering;
                        }
                        // The target is dropped in both cases, so later frames look for a new one
                        // through FindNewTarget.
                        _target = null;
                    }
                    else
                    {
                        _state = ChaseTankState.Wandering;
                        _target = null;
                    }
                }
            }
        }


        switch (_state)
        {
            default:
                break;
            case ChaseTankState.Wandering:
                _chasingTime = 0.0f;
                if (null == TurretObject)
                    break;

                Vector3 turretAngles = TurretObject.transform.localEulerAngles;
                // The sweep goal swings between -30 and 30 degrees, one cycle every 2π ≈ 6.3
                // seconds; e.g. at Time.time = π/2 the goal is 30. MoveTowardsAngle turns the
                // turret at most 30 degrees per second towards it.
                float sweepAngle = Mathf.Sin(Time.time) * 30.0f;
                turretAngles.y = Mathf.MoveTowardsAngle(turretAngles.y, sweepAngle, 30 * Time.deltaTime);
                TurretObject.transform.localEulerAngles = turretAngles;
                break;
            case ChaseTankState.Shooting:
                _chasingTime = 0.0f;

                if (canMove)
                {
                    if (path == null || Time.time > _pathUpdateTime + getNewPathTime)
                    {

                        _pathUpdateTime = Time.time;
                        path = ABPath.Construct(tr.position, _lastVisibleEnemyPos);
                        seeker.StartPath(path);
                    }
                }
                if (Weapon != null && Weapon.enabled)
                    Weapon.Shoot(_lastVisibleEnemyPos, true);

                if (null == TurretObject)
                    break;
                Quaternion lookWeapon = Quaternion.LookRotation(_lastVisibleEnemyPos - TurretObject.transform.position);
                Vector3 eureWeapon = lookWeapon.eulerAngles;
                // Zeroing pitch and roll keeps only the heading, so the turret turns flat even
                // when the aim point is higher or lower.
                eureWeapon.x = 0;
                eureWeapon.z = 0;
                lookWeapon = Quaternion.Euler(eureWeapon);



                // A factor of 0.3 per frame closes 30% of the remaining angle each frame, so the
                // turning speed depends on frame rate.
                TurretObject.transform.rotation = Quaternion.Lerp(TurretObject.transform.rotation, lookWeapon, 0.3f);
                break;
            case ChaseTankState.Chasing:
                if (I_Turret == true)
                {
                    _state = ChaseTankState.Wandering;
                    break;
                }
                _chasingTime += Time.deltaTime;
                // Chase time grows only in this state and is zeroed in Wandering and Shooting.
                // Past MaxChasingTime the tank reverts to Wandering, though the path request below
                // still runs this frame.
                if (_chasingTime > MaxChasingTime)
                {
                    _state = ChaseTankState.Wandering;
                }

                if (canMove && path == null)
                {
                    path = ABPath.Construct(tr.position, _lastVisibleEnemyPos);
                    seeker.StartPath(path);
                }
                if (null == TurretObject)
                    break;
                Quaternion lookWeapon1 = Quaternion.LookRotation(_lastVisibleEnemyPos - TurretObject.transform.position);
                Vector3 eureWeapon1 = lookWeapon1.eulerAngles;
                eureWeapon1.x = 0;
                eureWeapon1.z = 0;
                lookWeapon1 = Quaternion.Euler(eureWeapon1);
                TurretObject.transform.rotation = Quaternion.Lerp(TurretObject.transform.rotation, lookWeapon1, 0.3f);




                break;
            // Moves the transform directly at a third of speed, ignoring pathfinding; this class
            // never moves the state away from SpawningFromBase.
            case ChaseTankState.SpawningFromBase:
                if (canMove)
                    tr.position += tr.forward * speed / 3 * Time.deltaTime;
                break;
        }
    }

    public override void Kill()
    {
        base.Kill();
        if (SelectedTeam == Team.Blue && (GamemodeManagerBase.Singleton as GamemodeManager))
            (GamemodeManagerBase.Singleton as GamemodeManager).GetCurrentGamemode().EnemyKilled(I_Turret);
        Object.Destroy(gameObject);
    }
}

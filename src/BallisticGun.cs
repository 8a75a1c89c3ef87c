using UnityEngine;

public class BallisticGun : GunBase
{
    private float MaxDistance = 30.0f;

    protected override bool Fire(Vector3 from, Vector3 to, WeaponManager weapon = null)
    {
        if (Time.time - LastShoot <= ShootDelay)
            return false;

        // The shell leaves one unit above the ground; a target beyond MaxDistance is pulled in
        // along the ground.
        from.y = GamemodeManagerBase.Ground.position.y + 1;
        var flat = to - from;
        flat.y = 0;
        if (flat.magnitude > MaxDistance)
            to -= flat - flat.normalized * MaxDistance;

        // The high arc that lands on the target; out of reach at this speed, the farthest one.
        float angle = Ballistic.BallsiticArc(Vector2.zero, GetInversed(from, to), ShotSpeed(weapon));
        if (float.IsNaN(angle))
            angle = 45;
        angle *= Mathf.Deg2Rad;
        var dir = flat.normalized * Mathf.Cos(angle) + Vector3.up * Mathf.Sin(angle);

        Launch(from, dir, weapon, true);
        return true;
    }

    #region Base

    protected override void ParseGunState(Guns_object response)
    {
        base.ParseGunState(response);

        MaxDistance = response.MaxDistance;
    }

    #endregion

    #region Get inversed

    /// <summary>
    /// Splits the offset to the target into horizontal ground distance (x) and height difference
    /// (y), e.g. origin (0,0,0), target (3,2,4) gives (5,2).
    /// </summary>
    Vector2 GetInversed(Vector3 origin, Vector3 target)
    {
        var dst = Vector2.zero;

        var tg = target;

        // Flattening the target to the origin's height keeps the height out of the distance.
        tg.y = origin.y;

        dst.x = Vector3.Distance(origin, tg);

        dst.y = target.y - origin.y;

        return dst;
    }

    #endregion
}

/*
 * A gun whose Fire reports success without spawning any projectile.
 */
using UnityEngine;

public class LaserGun : GunBase
{
    protected override bool Fire(Vector3 from, Vector3 to, WeaponManager i=null)
    {
        return true;
    }

    private float _preparationTime = 2.0f;
}

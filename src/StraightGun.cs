/*
 * Fires a fan of straight, level projectiles, optionally after a start delay. Fire checks the
 * cooldown and the firing flag, then starts the FireTime coroutine. FireTime plays the effects,
 * starts the cooldown, spends a stored penetrating shot, and spawns Projectiles copies that
 * alternate right and left at growing angles around the aim.
 */
using UnityEngine;
using System.Collections;

public class StraightGun : GunBase
{
    protected override bool Fire(Vector3 from, Vector3 to, WeaponManager i = null)
    {
        if (Time.time - LastShoot <= ShootDelay)
            return false;

        // The firing flag blocks a second coroutine while a delayed shot is still waiting, because
        // LastShoot is set only once the delay ends.
        if (firing == true)
            return false;

        firing = true;

        StartCoroutine(FireTime(DelayStart, from, to, i));

        return true;
    }

    private bool firing = false;

    IEnumerator FireTime(bool Delay, Vector3 from, Vector3 to, WeaponManager weapon = null)
    {
        if (Delay)
            yield return new WaitForSeconds(DelayStartTime);

        if (ShootEffect)
        {
            var effect = Instantiate(ShootEffect, transform.position, transform.rotation);
            effect.AddComponent<DestroyByTime>().TimeToDestroy = 2;
        }

        if (ShootSound)
        {
            ShootSound.Play();
        }

        if (weapon != null)
            weapon.TrunkEffect();

        LastShoot = Time.time;

        var left = false;

        var spelled = false;

        if (SpelledShoots > 0)
        {
            spelled = true;
            SpelledShoots--;
        }

        var leftCount = 0;
        var rightCount = 0;

        // Only the yaw toward the target is kept, so every projectile travels parallel to the
        // ground.
        var rot = Quaternion.LookRotation(to - from).eulerAngles;
        rot.x = 0;
        rot.z = 0;

        Quaternion rotation = Quaternion.Euler(rot);

        from.y = GamemodeManagerBase.Ground.position.y + 1;

        // With Projectiles 4 and an angle of 10, shots go at 0, +10, -10 and +20 degrees about the
        // aim: the first goes straight, then shots alternate sides, and each side's count grows.
        for (var i = 0; i < Projectiles; i++)
        {
            GameObject go;

            if (i == 0)
            {
                go = Instantiate(Projectile, from, rotation);
            }
            else
            {
                if (left == false)
                {
                    left = true;
                    rightCount++;
                    go = Instantiate(Projectile, from, rotation * Quaternion.Euler(0, (MultipleProjectilesAngle * rightCount), 0));
                }
                else
                {
                    left = false;
                    leftCount++;
                    go = Instantiate(Projectile, from, rotation * Quaternion.Euler(0, -(MultipleProjectilesAngle * leftCount), 0));
                }
            }

            go.SetActive(true);

            var rb = go.GetComponent<Rigidbody>();

            rb.Sleep();

            rb.WakeUp();

            float damage = Damage;
            float speed = Speed;
            if (weapon != null)
            {
                damage *= weapon.factorDamage;
                speed *= weapon.factorSpeed;
            }

            // A penetrating shot applies to every projectile in the fan, though only one stored
            // shot is spent.
            go.GetComponent<ProjectileBase>().Setup(speed, IsRicochet, damage, AmountOfRicochets, IsShards ? AmountOfShards : 0, spelled == true ? Mathf.Infinity : ArmorPiercingOrSplash, LifeTime, Knockback, spelled, SelectedTeam, false, RadiusShards);
        }

        firing = false;
    }
}

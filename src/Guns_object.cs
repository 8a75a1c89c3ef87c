/*
 * Settings for one gun, set on a component: projectile and effect prefabs, damage, ricochet and
 * shard options, firing delay, projectile count and spread angle, speed, lifetime, range and heat
 * values. It has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class Guns_object : MonoBehaviour {
    public int id;

    public GunType Type;

    public string GunName = string.Empty;
    public GameObject Projectile;
    public GameObject ShootEffect;
    public float ArmorPiercingOrSplash = 2;
    public bool IsRicochet = false;
    public int AmountOfRicochets = 1;
    public int AmountOfShards = 0;
    public float Damage = 1;
    public bool IsShards = false;
    public float RadiusShards = 0;
    public bool DelayStart = false;
    public float DelayStartTime = 0.05f;
    public float ShootDelay = 2;
    public int Projectiles = 1;
    public float Speed = 10.0f;
    public float LifeTime = 5;
    public float Knockback = 2;
    public float MultipleProjectilesAngle = 10;
    public float MaxDistance = 30;
    public float HeatPerShoot = 5;
    public float OverheatTemp = 14.8f;
}

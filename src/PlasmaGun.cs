/*
 * A gun that fires level shots and overheats. Each shot adds _heatPerShot, and Update cools the
 * gun by one unit per second. Once the temperature passes _overheatTemp, Fire refuses until the
 * gun has cooled below zero. For example, with a limit of 14.7, a temperature of 15 locks the gun,
 * and the lock lifts only when cooling drives it under zero and clamps it to 0.
 */
using UnityEngine;

public class PlasmaGun : GunBase
{
    private float _heatPerShot = 5;            //тепла на выстрел
    private float _overheatTemp = 14.7f;       //температура перегрева

    private float _currentTemp = 0;           //текущая температура
    private bool _overheatReached = false;    //достигнут перегрев

    private void Update()
    {
        if (_currentTemp > 0)
        {
            _currentTemp -= Time.deltaTime;
        }

        if (_currentTemp < 0)
        {
            _currentTemp = 0;
            if (_overheatReached)
            {
                _overheatReached = false;
            }
        }

        if (_currentTemp > _overheatTemp)
        {
            _overheatReached = true;
        }
    }

    protected override void ParseGunState(Guns_object response)
    {
        base.ParseGunState(response);

        _heatPerShot = response.HeatPerShoot;
        _overheatTemp = response.OverheatTemp;
    }

    protected override bool Fire(Vector3 from, Vector3 to, WeaponManager weapon = null)
    {
        // An overheated gun, or one still in its cooldown, returns false and adds no heat.
        if (_overheatReached || Time.time - LastShoot <= ShootDelay)
            return false;
        _currentTemp += _heatPerShot;

        // The charge flies level, one unit above the ground, toward the target.
        from.y = GamemodeManagerBase.Ground.position.y + 1;
        var dir = to - from;
        dir.y = 0;

        Launch(from, dir, weapon, false);
        return true;
    }
}

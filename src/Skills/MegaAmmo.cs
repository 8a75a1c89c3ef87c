/*
 * Boosts the player's weapon for one shot. Activation multiplies the weapon's speed and damage
 * factors and records the ammo count. Each active callback then watches for that count to drop and
 * marks the skill complete. Deactivation divides the same factors back out.
 */
using UnityEngine;

namespace Skills
{
    public class MegaAmmo : PlayerSkill
    {
        int countAmmo;
        public float speedFactor = 3f;
        public float damageFactor = 3f;

        public override void OnActivate()
        {
            base.OnActivate();
            // The factors are scaled and not overwritten, so other boosts on them stay in place.
            // For example, a speed factor of 1.5 becomes 4.5 here and returns to 1.5 on
            // deactivation.
            player.Weapon.factorSpeed *= speedFactor;
            player.Weapon.factorDamage *= damageFactor;
            countAmmo = player.Weapon.Ammo;
        }

        public override void OnActiveCallbalck()
        {
            base.OnActiveCallbalck();
            if (player == null)
            {
                Complete = true;
                return;
            }

            // A shot lowers the count; a reload raises it and is remembered, so only a shot ends it.
            if (player.Weapon.Ammo < countAmmo)
                Complete = true;
            else
                countAmmo = player.Weapon.Ammo;
        }

        public override void OnDeActivate()
        {
            // If the player no longer exists, the factors are not divided back.
            if (player != null)
            {
                player.Weapon.factorSpeed /= speedFactor;
                player.Weapon.factorDamage /= damageFactor;
            }
            base.OnDeActivate();
        }
    }
}

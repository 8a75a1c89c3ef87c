/*
 * Refills the weapon's ammo to its maximum on each active skill callback.
 */
using UnityEngine;

namespace Skills {
    public class UnlimitedAmmo : PlayerSkill {
        public override void OnActiveCallbalck() {
            base.OnActiveCallbalck();
            player.Weapon.Ammo = player.Weapon.AmmoMax;
        }
    }
}

using UnityEngine;

namespace Skills
{
    public class AccelerationSkill : PlayerSkill
    {
        public float speedFactor = 2f;

        public override void OnActivate()
        {
            base.OnActivate();
            player.speed *= speedFactor;
        }

        public override void OnDeActivate()
        {
            // Divides by the same factor, so the tank gets its earlier speed back.
            if (player != null)
                player.speed /= speedFactor;
            base.OnDeActivate();
        }
    }
}

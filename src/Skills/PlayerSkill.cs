using UnityEngine;

namespace Skills
{
    /// <summary>
    /// A skill that acts on the player's tank: OnActivate at the start, OnActiveCallbalck each frame,
    /// OnDeActivate once Complete is set or the duration has passed. SkillsManager is Active meanwhile.
    /// </summary>
    public class PlayerSkill : SkillBase
    {
        protected PlayerController player;
        protected bool Complete;

        private bool running;
        private float endTime;

        public override void Activate()
        {
            if (running)
                return;
            player = GamemodeManager.Player;
            if (player == null)
                return;

            running = true;
            Complete = false;
            endTime = Time.time + duration;
            SkillsManager.Singleton.Active = true;
            OnActivate();
        }

        public virtual void OnActivate()
        {
        }

        public virtual void OnActiveCallbalck()
        {
        }

        public virtual void OnDeActivate()
        {
            running = false;
            SkillsManager.Singleton.Active = false;
        }

        void Update()
        {
            if (!running)
                return;

            if (player == null)
                Complete = true;
            if (!Complete && Time.time < endTime)
                OnActiveCallbalck();
            if (Complete || Time.time >= endTime)
                OnDeActivate();
        }
    }
}

/*
 * Holds a friction value that SetFriction raises and a coroutine eases back to 1 over exitDelay
 * seconds while the zone is active; ExitZone ends that coroutine, which resets friction so
 * SetFriction can start again.
 */
using System.Collections;
using UnityEngine;

public class EffectZone : MonoBehaviour
{
    [System.Serializable]
    private struct EffectZoneValue {
        [Range(0f, 5f)] public float Friction;
        [HideInInspector] public float FrictionMax;
        [HideInInspector] public bool isSetFriction;
        public float exitDelay;
        public bool OnZone;
        public static EffectZoneValue Create() {
            EffectZoneValue e = new EffectZoneValue();
            e.Friction = 1;
            e.FrictionMax = 1;
            e.exitDelay = 0.7f;
            e.OnZone = false;
            e.isSetFriction = false;
            return e; }
        }
    [SerializeField] EffectZoneValue Value = EffectZoneValue.Create();
    float time_this;
    public bool Move;
    /// <summary>
    /// True whenever friction differs from the neutral value 1.
    /// </summary>
    public bool OnEffectUse { get { return Value.Friction != 1; } }
    public float Friction { get { return Value.Friction; } }
    public bool OnZone { get { return Value.OnZone; } }
   public void Create(EffectZone effect = null)
        {
            if (effect == null)
                Value = EffectZoneValue.Create();
            else
            {
                // Once friction is set, only Friction and exitDelay are copied, keeping
                // FrictionMax, OnZone and isSetFriction.
                if (!Value.isSetFriction)
                    Value = effect.Value;
                else
                {
                    Value.Friction = effect.Value.Friction;
                    Value.exitDelay = effect.Value.exitDelay;
                }
            }
        }

        public void Stop() { Value.Friction = 1;}
    public void SetFriction (bool moveCallback = false)
    {
        // Only the first call records the current Friction as FrictionMax and starts the
        // coroutine; later calls restore FrictionMax and restart the fade.
        if (!Value.isSetFriction && !moveCallback) {
            Value.isSetFriction = true;
            Value.OnZone = true;
            StopCoroutine(UpdateFriction());
            StartCoroutine(UpdateFriction());
            Value.FrictionMax = Value.Friction;
        }
        Value.Friction = Value.FrictionMax;
        time_this = 0;
    }
    public void ExitZone () { Value.OnZone = false; }
    public IEnumerator UpdateFriction()
    {
        time_this = 0;
        while (Value.OnZone) {
            yield return new WaitForEndOfFrame();
            // Fading pauses while Move is true, and sits idle at 1 until SetFriction restores
            // FrictionMax.
            if (Value.Friction == 1 || Move) continue; 
            // With FrictionMax 3 and exitDelay 0.7, after 0.35 s time_this is 0.5 and friction is
            // 3·0.5+1·0.5 = 2.
            Value.Friction = Value.FrictionMax*(1-time_this)+1*time_this;
            time_this += Time.deltaTime / Value.exitDelay;
            if (time_this > 1 || Value.Friction == 1) {
                time_this = 1;
                Value.Friction = 1;
            }
        } 
        // Runs once ExitZone has cleared OnZone.
        Value.Friction = 1;
        Value.isSetFriction = false;
    }
}

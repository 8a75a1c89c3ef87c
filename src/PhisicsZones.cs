using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(EffectZone))]

public class PhisicsZones : MonoBehaviour
{
    public EffectZone Effect;

    /// <summary>
    /// Only colliders tagged red or blue whose object or a parent carries a Vehicle get the zone effect; enter and exit
    /// must stay symmetric so effects are removed again.
    /// </summary>
    public void OnTriggerEnter(Collider coll)
    {
        if (coll.tag =="red" || coll.tag == "blue")
        {
            Vehicle V = coll.GetComponentInParent<Vehicle>();
            if (V != null)
                V.OnEnterZone(Effect);
        }
    }
    public void OnTriggerExit(Collider coll)
    {
        if (coll.tag == "red" || coll.tag == "blue")
        {
            Vehicle V = coll.GetComponentInParent<Vehicle>();
            if (V != null)
                V.OnExitZone(Effect);
        }
    }
}

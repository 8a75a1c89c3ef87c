using UnityEngine;
using Twin;

public class SpawnPoint : MonoBehaviour {
    EnemyBase Father;
    Transform Spawn;

    public TwinObject Gate;
    public Transform GateT;
    
    public bool free;

    /// <summary>
    /// Reading this claims the point and opens the gate, sliding it from its spot along -up.
    /// </summary>
    public Transform getPosition {
        get {
            if (GateT != null) {
                // Enable is ignored while the gate is still moving, so a second open mid-close is
                // dropped.
                Gate.Enable(GateT.position, GateT.position - GateT.up);
            }
            free = false;
            return Spawn.transform;
        }
    }

    void Awake() {
        free = true;
    }

    void Start() {
        Spawn = transform.GetChild(0);
        Father = transform.GetComponentInParent<EnemyBase>();
    }

    void OnTriggerEnter(Collider coll) {
        var tank = coll.GetComponent<ChaseTank>();
        if (tank == null) return;
        // Only a tank still leaving the base frees the point, which makes the trigger count once
        // per tank.
        if (tank._state == ChaseTankState.SpawningFromBase) {
            free = true;
            tank._state = ChaseTankState.Wandering;
            Father.CompliteSpawn();
            if (GateT != null) {
                // Closes the gate by moving it back along +up from where the opening was headed;
                // an opening still running is cut short, so the close is not dropped.
                Gate.Default();
                Gate.Enable(GateT.position, Gate.endPoint + GateT.up);
            }
        }
    }

    void FixedUpdate() {
        if (GateT != null && Gate.active) {
            GateT.position = Gate.getPos();
        }
    }
}

/*
 * Breakable scenery: any damage, whatever its amount, destroys it, and so does a collision with a
 * red or blue tagged object when DestroyInHit is set. Crates with needDestroy add to
 * GamemodeManager.DestroingObjectsCount on Start and to DestroingObject on Kill.
 */
using UnityEngine;


public class DestructableBox : MonoBehaviour, IKillable
{
    public GameObject Explosion;
    public bool DestroyInHit = false;
    public bool DestroyExplosion = true;
    public bool needDestroy = false;

    #region IKillable implementation

    public void Damage(float damage)
    {
        Kill();
    }

    public void Damage(float damage, Vector3 position, float knockback)
    {
        // Position and knockback are ignored; the call always kills.
        Damage(1.0f);
    }

    public void Start()
    {
        if (needDestroy)
        {
            GamemodeManager.DestroingObjectsCount++;
        }
    }

    public void Kill()
    {
        if (DestroyExplosion)
        {
            // The spawned explosion is removed after 2 seconds.
            Destroy(Instantiate(Explosion, transform.position, transform.rotation), 2.0f);
        }
        // Only crates marked needDestroy count toward DestroingObjectsCount.
        if (needDestroy)
            GamemodeManager.DestroingObject++;
        Destroy(gameObject);
    }
    void OnCollisionEnter(Collision collision)
    {
        if (DestroyInHit == true)
        {
            if (collision.transform.tag == "red" || collision.transform.tag == "blue")
                Kill();
        }
    }

    #endregion
}

/// <summary>
/// Contract for objects that take damage, with or without a hit position and knockback, and can be
/// killed.
/// </summary>
interface IKillable
{
    void Damage(float damage);
    void Damage(float damage, UnityEngine.Vector3 position, float knockback);
    void Kill();
}

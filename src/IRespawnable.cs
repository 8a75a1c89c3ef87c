/// <summary>
/// Single-method contract for objects that can be respawned.
/// </summary>
interface IRespawnable
{
    void Respawn();
}

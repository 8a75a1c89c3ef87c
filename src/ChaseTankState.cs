/// <summary>
/// Four tank states with explicit values zero to three, so Wandering is the default.
/// </summary>
public enum ChaseTankState
{
    Wandering = 0,
    Shooting = 1,
    Chasing = 2,
    SpawningFromBase = 3
}

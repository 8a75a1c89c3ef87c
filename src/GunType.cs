/// <summary>
/// Four weapon types; Straight, as value zero, is the default.
/// </summary>
public enum GunType
{
    Straight,
    Ballistic,
    Plasma,
    Laser
}

/// <summary>
/// Three shockwave variants, numbered from zero in declaration order.
/// </summary>
public enum ShockwaveType
{
    Standart,
    StandartSpelled,
    StandartEnemy
}

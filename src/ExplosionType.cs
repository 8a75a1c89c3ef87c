/// <summary>
/// Three explosion variants, numbered from zero in declaration order, so Standart is the default.
/// </summary>
public enum ExplosionType
{
    Standart,
    StandartSpelled,
    StandartNotPenetrated
}

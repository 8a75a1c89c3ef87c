/// <summary>
/// Five path logging levels, with None as the zero default.
/// </summary>
public enum PathLog
{
    None,
    Normal,
    Heavy,
    InGame,
    OnlyErrors
}

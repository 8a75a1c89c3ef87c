/// <summary>
/// Five level goal types; DestroyAll is zero and thus the default.
/// </summary>
public enum LevelType
{
    DestroyAll,
    Boss,
    DestroyBase,
    DefendBase,
    Arena,
}

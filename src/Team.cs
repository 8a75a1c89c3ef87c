/// <summary>
/// Two teams plus None; Red, as zero, is the default.
/// </summary>
public enum Team
{
    Red,
    Blue,
    None
}

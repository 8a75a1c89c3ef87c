/// <summary>
/// Five path stages in declaration order, with Created as the zero default.
/// </summary>
public enum PathState
{
    Created,
    PathQueue,
    Processing,
    ReturnQueue,
    Returned
}

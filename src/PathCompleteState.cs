/// <summary>
/// Four path outcomes; NotCalculated, as zero, is the default.
/// </summary>
public enum PathCompleteState
{
    NotCalculated,
    Error,
    Complete,
    Partial
}

/// <summary>
/// Three threading choices, returned by CanUpdateAsync to say where a graph update may run.
/// </summary>
public enum GraphUpdateThreading
{
    UnityThread,
    SeparateThread,
    SeparateAndUnityInit
}

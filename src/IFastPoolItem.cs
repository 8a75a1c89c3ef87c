/// <summary>
/// Interface with two parameterless hooks, one for fast instantiation and one for fast destruction.
/// </summary>
public interface IFastPoolItem
{
    void OnFastInstantiate();
    void OnFastDestroy();
}

using UnityEngine;

/// <summary>
/// Destroys its object TimeToDestroy seconds after it starts.
/// </summary>
public class DestroyByTime : MonoBehaviour
{
    public float TimeToDestroy = 2;

    void Start()
    {
        Destroy(gameObject, TimeToDestroy);
    }
}

using UnityEngine;
public class CameraFollow : MonoBehaviour
{
    private GameObject _target;

    private void Update()
    {
        // The bool cast is Unity's check, which also treats a destroyed target as missing so a new
        // player is searched for.
        if (!(bool)_target)
        {
            foreach (var player in FindObjectsOfType<PlayerController>())
            {
                _target = player.gameObject;
                break;
            }
        }
        else
        {
            transform.position = _target.transform.position;
        }
    }
}

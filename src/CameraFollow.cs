using UnityEngine;
public class CameraFollow : MonoBehaviour
{
    private GameObject _target;

    private void Update()
    {
        // Unity's bool check also treats a destroyed target as missing, so a new player is searched
        // for.
        if (!_target)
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

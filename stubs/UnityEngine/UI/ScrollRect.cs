// Part of the stand-in of the Unity engine: UnityEngine.UI.ScrollRect, a bare component the game keeps a reference to.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
    }
}

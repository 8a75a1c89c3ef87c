// Part of the stand-in of the Unity engine: Collision, what OnCollisionEnter receives.
namespace UnityEngine
{
    public class Collision
    {
        internal Collider m_Collider;

        public Transform transform { get { return m_Collider.transform; } }
    }
}

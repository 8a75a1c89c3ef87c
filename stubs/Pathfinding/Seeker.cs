// Replacement of the pathfinding plug-in's Seeker: asks AstarPath for a path, keeps it as the current
// one and hands it to the object's AIPath components and to the callbacks.
using UnityEngine;

namespace Pathfinding
{
    public class Seeker : MonoBehaviour
    {
        private Path _current;

        public Path GetCurrentPath()
        {
            return _current;
        }

        public void StartPath(Path p, OnPathDelegate callback = null)
        {
            _current = p;
            AstarPath.StartPath(p);
            foreach (AIPath ai in GetComponents<AIPath>())
            {
                ai.SetPath(p);
            }
            if (callback != null)
            {
                callback(p);
            }
        }
    }
}

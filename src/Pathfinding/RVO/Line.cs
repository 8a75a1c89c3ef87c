/*
 * Line stored as a point on it plus a direction, both two-dimensional vectors.
 */
namespace Pathfinding.RVO
{
    public struct Line
    {
        public UnityEngine.Vector2 point;
        public UnityEngine.Vector2 dir;
    }
}

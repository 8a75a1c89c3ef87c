// Replacement of the pathfinding plug-in's AIPath: a component that steers its transform along the
// points of its current path, turning around the y axis and moving in x/z only.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class AIPath : MonoBehaviour
    {
        public float repathRate = 0.5f;
        public float speed = 3f;
        public float turningSpeed = 5f;
        public float slowdownDistance = 0.6f;
        public float pickNextWaypointDist = 2f;
        public float forwardLook = 1f;
        public float endReachedDistance = 0.2f;
        public bool canMove = true;

        protected Seeker seeker;
        protected Transform tr;
        protected Path path;

        private Path _followed;
        private int _waypoint;

        internal void SetPath(Path p)
        {
            path = p;
        }

        private void Init()
        {
            tr = transform;
            seeker = GetComponent<Seeker>();
            if (seeker == null)
            {
                seeker = gameObject.AddComponent<Seeker>();
            }
        }

        protected virtual void Awake()
        {
            Init();
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
            if (tr == null || seeker == null)
            {
                Init();
            }
        }

        private static float FlatDistance(Vector3 a, Vector3 b)
        {
            a.y = b.y;
            return Vector3.Distance(a, b);
        }

        protected virtual void Update()
        {
            if (tr == null)
            {
                Init();
            }
            if (!canMove || path == null || path.vectorPath == null || path.vectorPath.Count == 0)
            {
                return;
            }
            // A new path (from the Seeker or set directly) is followed from its first point.
            if (path != _followed)
            {
                _followed = path;
                _waypoint = 0;
            }
            List<Vector3> points = path.vectorPath;
            int last = points.Count - 1;
            Vector3 pos = tr.position;
            while (_waypoint < last && FlatDistance(pos, points[_waypoint]) < pickNextWaypointDist)
            {
                _waypoint++;
            }
            _waypoint = Mathf.Min(_waypoint, last);

            float toEnd = FlatDistance(pos, points[last]);
            if (_waypoint == last && toEnd <= endReachedDistance)
            {
                return;
            }

            Vector3 dir = points[_waypoint] - pos;
            dir.y = 0;
            float toWaypoint = dir.magnitude;
            if (toWaypoint < 0.0001f)
            {
                return;
            }
            dir /= toWaypoint;

            // Turn toward the waypoint around y, a turningSpeed share of the angle per second.
            Vector3 forward = tr.forward;
            float yaw = Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
            float wanted = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
            float turn = Mathf.DeltaAngle(yaw, wanted) * Mathf.Clamp01(turningSpeed * Time.deltaTime);
            tr.rotation = Quaternion.AngleAxis(turn, Vector3.up) * tr.rotation;

            // Drive along the facing, slower when facing away from the waypoint and near the end.
            forward = tr.forward;
            forward.y = 0;
            if (forward.sqrMagnitude < 0.0001f)
            {
                return;
            }
            forward.Normalize();
            float currentSpeed = speed * Mathf.Clamp01(Vector3.Dot(forward, dir));
            if (slowdownDistance > 0 && toEnd < slowdownDistance)
            {
                currentSpeed *= toEnd / slowdownDistance;
            }
            float step = Mathf.Min(currentSpeed * Time.deltaTime, toWaypoint);
            tr.position = pos + forward * step;
        }
    }
}

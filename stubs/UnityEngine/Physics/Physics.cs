// Part of the stand-in of the Unity engine: Physics, a plain step of bodies and box overlaps, and ray casts.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        const int IgnoreRaycastLayer = 2;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        sealed class Pair
        {
            public Collider a, b;
            public bool trigger;
        }

        sealed class PairComparer : IEqualityComparer<Pair>
        {
            public bool Equals(Pair x, Pair y)
            {
                return ReferenceEquals(x.a, y.a) && ReferenceEquals(x.b, y.b) || ReferenceEquals(x.a, y.b) && ReferenceEquals(x.b, y.a);
            }

            public int GetHashCode(Pair p) { return RuntimeHelpers.GetHashCode(p.a) ^ RuntimeHelpers.GetHashCode(p.b); }
        }

        static HashSet<Pair> s_Overlaps = new HashSet<Pair>(new PairComparer());

        internal static void Reset() { s_Overlaps.Clear(); gravity = new Vector3(0f, -9.81f, 0f); }

        /// <summary>One fixed step: moves the bodies, pushes solid overlaps apart and sends the enter/exit messages.</summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Step(dt);

            var colliders = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>()) if (c.Takes) colliders.Add(c);
            var bodies = new Rigidbody[colliders.Count];
            var boxes = new Bounds[colliders.Count];
            for (int i = 0; i < colliders.Count; i++) { bodies[i] = colliders[i].attachedRigidbody; boxes[i] = colliders[i].bounds; }

            var now = new HashSet<Pair>(new PairComparer());
            var entered = new List<Pair>();
            var collisions = new List<Collision[]>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // A kinematic body against a collider without a body is still paired here, and
                    // on first overlap both get OnCollisionEnter though neither is pushed; Unity
                    // sends only trigger messages for such a pair.
                    if (bodies[i] == null && bodies[j] == null || ReferenceEquals(bodies[i], bodies[j])) continue;
                    // Contact is judged from world axis-aligned boxes only, so spheres and rotated
                    // boxes touch wherever their boxes do; Unity tests the real shapes.
                    if (!Overlap(boxes[i], boxes[j])) continue;
                    var pair = new Pair { a = colliders[i], b = colliders[j], trigger = colliders[i].isTrigger || colliders[j].isTrigger };
                    now.Add(pair);
                    bool isNew = !s_Overlaps.Contains(pair);
                    if (isNew) entered.Add(pair);
                    if (pair.trigger) continue;
                    Collision[] hits = Separate(colliders, bodies, boxes, i, j, isNew);
                    if (isNew) collisions.Add(hits);
                }

            var exited = new List<Pair>();
            foreach (Pair old in s_Overlaps)
                if (!now.Contains(old) && old.trigger && old.a.Takes && old.b.Takes) exited.Add(old);
            s_Overlaps = now;

            int next = 0;
            foreach (Pair p in entered)
            {
                if (p.trigger)
                {
                    Send(p.a, "OnTriggerEnter", p.b);
                    Send(p.b, "OnTriggerEnter", p.a);
                }
                else
                {
                    Collision[] hits = collisions[next++];
                    Send(p.a, "OnCollisionEnter", hits[0]);
                    Send(p.b, "OnCollisionEnter", hits[1]);
                }
            }
            foreach (Pair p in exited)
            {
                Send(p.a, "OnTriggerExit", p.b);
                Send(p.b, "OnTriggerExit", p.a);
            }
        }

        /// <summary>Boxes that only touch do not overlap.</summary>
        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 lo = Vector3.Max(a.min, b.min), hi = Vector3.Min(a.max, b.max);
            return lo.x < hi.x && lo.y < hi.y && lo.z < hi.z;
        }

        /// <summary>Pushes the moving body (or both, half each) out along the axis of least overlap.</summary>
        static Collision[] Separate(List<Collider> colliders, Rigidbody[] bodies, Bounds[] boxes, int i, int j, bool report)
        {
            Bounds a = boxes[i], b = boxes[j];
            Rigidbody ra = bodies[i], rb = bodies[j];
            Vector3 lo = Vector3.Max(a.min, b.min), hi = Vector3.Min(a.max, b.max);
            int axis = 0;
            for (int k = 1; k < 3; k++) if (hi[k] - lo[k] < hi[axis] - lo[axis]) axis = k;
            float depth = hi[axis] - lo[axis];
            Vector3 normal = Vector3.zero;
            normal[axis] = a.center[axis] >= b.center[axis] ? 1f : -1f;

            bool moveA = ra != null && !ra.isKinematic, moveB = rb != null && !rb.isKinematic;
            float share = moveA && moveB ? 0.5f : 1f;
            if (moveA) Push(colliders, bodies, boxes, ra, normal * (depth * share), axis, normal[axis]);
            if (moveB) Push(colliders, bodies, boxes, rb, -normal * (depth * share), axis, -normal[axis]);
            if (!report) return null;

            return new[]
            {
                new Collision { m_Collider = colliders[j] },
                new Collision { m_Collider = colliders[i] },
            };
        }

        static void Push(List<Collider> colliders, Rigidbody[] bodies, Bounds[] boxes, Rigidbody body, Vector3 offset, int axis, float sign)
        {
            body.transform.position += offset;
            body.Stop(axis, sign);
            for (int k = 0; k < colliders.Count; k++)
                if (ReferenceEquals(bodies[k], body)) boxes[k].center += offset;
        }

        static void Send(Collider self, string message, object arg)
        {
            if (self == null) return;
            GameObject go = self.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != go) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            return Cast(new Ray(origin, direction), 0f, out hitInfo, maxDistance);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            return Cast(ray, 0f, out hitInfo, maxDistance);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            return Cast(ray, radius, out hitInfo, maxDistance);
        }

        /// <summary>Nearest collider that the ray (or a sphere swept along it) meets; colliders around the start are passed over, as in Unity.</summary>
        static bool Cast(Ray ray, float radius, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            if (ray.direction == Vector3.zero) return false;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.Takes || c.gameObject.layer == IgnoreRaycastLayer) continue;
                Bounds box = c.bounds;
                // Casts meet each collider's world box widened by the radius on every axis rather
                // than its real shape as in Unity, so a sphere cast can hit beyond a box's corners
                // where Unity misses.
                box.extents += Vector3.one * radius;
                float d;
                if (box.Contains(ray.origin) || !box.IntersectRay(ray, out d) || d > best) continue;
                best = d;
                found = true;
                hit.m_Collider = c;
                Vector3 p = ray.GetPoint(d), rel = p - box.center;
                int axis = 0;
                for (int k = 1; k < 3; k++)
                    if (Math.Abs(rel[k]) / Math.Max(box.extents[k], 1E-6f) > Math.Abs(rel[axis]) / Math.Max(box.extents[axis], 1E-6f)) axis = k;
                Vector3 n = Vector3.zero;
                n[axis] = rel[axis] >= 0f ? 1f : -1f;
                hit.m_Point = p - n * radius;
            }
            return found;
        }
    }
}

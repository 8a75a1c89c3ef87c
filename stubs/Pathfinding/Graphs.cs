// Replacement of the pathfinding plug-in's graphs: NavGraph, GridGraph (a grid of nodes over the
// ground, scanned from the scene's colliders), GraphNode, Int3 (integer points, 1000 to a world
// unit) and the types that the interfaces and delegates in src/ name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public struct Int3
    {
        public const int Precision = 1000;
        public int x, y, z;

        public Int3(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static explicit operator Vector3(Int3 i)
        {
            return new Vector3(i.x / (float)Precision, i.y / (float)Precision, i.z / (float)Precision);
        }

        public static explicit operator Int3(Vector3 v)
        {
            return new Int3((int)Math.Round(v.x * Precision), (int)Math.Round(v.y * Precision), (int)Math.Round(v.z * Precision));
        }
    }

    public class GraphNode
    {
        public Int3 position;
        public bool Walkable;
        internal int index;
        internal GraphNode[] connections = new GraphNode[0];
        internal int[] costs = new int[0];
    }

    public abstract class NavGraph
    {
        internal GraphNode[] nodes;

        public abstract void Scan();

        /// <summary>The walkable node nearest to the point in x/z, or null when there is none.</summary>
        internal GraphNode GetNearest(Vector3 point)
        {
            Int3 p = (Int3)point;
            GraphNode best = null;
            long bestDistance = long.MaxValue;
            foreach (GraphNode n in nodes)
            {
                long dx = n.position.x - p.x, dz = n.position.z - p.z;
                if (n.Walkable && dx * dx + dz * dz < bestDistance)
                {
                    bestDistance = dx * dx + dz * dz;
                    best = n;
                }
            }
            return best;
        }
    }

    /// <summary>
    /// width x depth square cells of nodeSize around center. A node stands on the top of the
    /// GroundObject colliders below its cell's centre and is walkable when there is ground and no
    /// enabled solid collider (not ground, with no attachedRigidbody) reaches within margin of its cell
    /// between the ground and height above it.
    /// </summary>
    public class GridGraph : NavGraph
    {
        public Vector3 center;
        public int width = 100;
        public int depth = 100;
        public float nodeSize = 1f;
        public float height = 2f;
        public float margin = 0.5f;

        private static readonly int[] Dx = { 1, -1, 0, 0, 1, 1, -1, -1 };
        private static readonly int[] Dz = { 0, 0, 1, -1, 1, -1, 1, -1 };

        public override void Scan()
        {
            Vector3 origin = center - new Vector3(width, 0, depth) * (nodeSize / 2);
            float[] ground = new float[width * depth];
            Array.Fill(ground, float.NegativeInfinity);
            bool[] blocked = new bool[width * depth];
            Collider[] colliders = UnityEngine.Object.FindObjectsOfType<Collider>();
            foreach (Collider c in colliders)
            {
                if (c.enabled && c.gameObject.CompareTag("GroundObject"))
                {
                    Bounds b = c.bounds;
                    ForCells(b, 0, origin, i => ground[i] = Math.Max(ground[i], b.max.y));
                }
            }
            foreach (Collider c in colliders)
            {
                if (c.enabled && !c.isTrigger && !c.gameObject.CompareTag("GroundObject") && c.attachedRigidbody == null)
                {
                    Bounds b = c.bounds;
                    ForCells(b, nodeSize / 2 + margin - 0.001f, origin, i =>
                        blocked[i] |= b.max.y > ground[i] + 0.05f && b.min.y < ground[i] + height);
                }
            }

            nodes = new GraphNode[width * depth];
            for (int z = 0; z < depth; z++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = z * width + x;
                    bool hasGround = !float.IsNegativeInfinity(ground[i]);
                    Vector3 pos = origin + new Vector3((x + 0.5f) * nodeSize, 0, (z + 0.5f) * nodeSize);
                    pos.y = hasGround ? ground[i] : center.y;
                    nodes[i] = new GraphNode { index = i, position = (Int3)pos, Walkable = hasGround && !blocked[i] };
                }
            }

            // Eight neighbours; a diagonal step needs both side cells walkable.
            int straight = (int)Math.Round(nodeSize * Int3.Precision);
            int diagonal = (int)Math.Round(nodeSize * Int3.Precision * Math.Sqrt(2));
            var connections = new List<GraphNode>();
            var costs = new List<int>();
            for (int z = 0; z < depth; z++)
            {
                for (int x = 0; x < width; x++)
                {
                    GraphNode node = nodes[z * width + x];
                    if (!node.Walkable)
                    {
                        continue;
                    }
                    connections.Clear();
                    costs.Clear();
                    for (int d = 0; d < 8; d++)
                    {
                        bool diag = d >= 4;
                        if (IsWalkable(x + Dx[d], z + Dz[d]) && (!diag || IsWalkable(x + Dx[d], z) && IsWalkable(x, z + Dz[d])))
                        {
                            connections.Add(nodes[(z + Dz[d]) * width + x + Dx[d]]);
                            costs.Add(diag ? diagonal : straight);
                        }
                    }
                    node.connections = connections.ToArray();
                    node.costs = costs.ToArray();
                }
            }
        }

        private bool IsWalkable(int x, int z)
        {
            return x >= 0 && z >= 0 && x < width && z < depth && nodes[z * width + x].Walkable;
        }

        /// <summary>Calls f with the index of every cell whose centre lies within pad of the bounds in x/z.</summary>
        private void ForCells(Bounds b, float pad, Vector3 origin, Action<int> f)
        {
            int x0 = Math.Max(0, (int)Math.Ceiling((b.min.x - pad - origin.x) / nodeSize - 0.5f));
            int x1 = Math.Min(width - 1, (int)Math.Floor((b.max.x + pad - origin.x) / nodeSize - 0.5f));
            int z0 = Math.Max(0, (int)Math.Ceiling((b.min.z - pad - origin.z) / nodeSize - 0.5f));
            int z1 = Math.Min(depth - 1, (int)Math.Floor((b.max.z + pad - origin.z) / nodeSize - 0.5f));
            for (int z = z0; z <= z1; z++)
            {
                for (int x = x0; x <= x1; x++)
                {
                    f(z * width + x);
                }
            }
        }
    }

    /// <summary>Scan progress, named by the OnScanStatus delegate.</summary>
    public struct Progress
    {
    }

    /// <summary>Area of a graph update, named by IUpdatableGraph.</summary>
    public class GraphUpdateObject
    {
    }

    /// <summary>Where a linecast was blocked, named by IRaycastableGraph.</summary>
    public struct GraphHitInfo
    {
    }
}

// Replacement of the pathfinding plug-in's paths: Path (the nodes and points of a search result),
// ABPath (A* between the walkable nodes nearest two points) and RandomPath (a path of about a given
// cost from a point, toward a random end, drawn toward an aim). Costs are in Int3 units.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public abstract class Path
    {
        public List<GraphNode> path = new List<GraphNode>();
        public List<Vector3> vectorPath = new List<Vector3>();
        public OnPathDelegate callback;
        public bool error;

        /// <summary>Searches the graph and fills path; leaves it empty when there is no path.</summary>
        internal abstract void Calculate(NavGraph graph);

        internal static int Distance(GraphNode a, GraphNode b)
        {
            double dx = a.position.x - b.position.x, dz = a.position.z - b.position.z;
            return (int)Math.Sqrt(dx * dx + dz * dz);
        }

        /// <summary>
        /// A* from start to goal, or with goal null a flood by cost that expands no node costing more
        /// than maxCost. Fills the cost and the parent index of every reached node.
        /// </summary>
        internal static void Search(NavGraph graph, GraphNode start, GraphNode goal, int maxCost, int[] cost, int[] parent)
        {
            Array.Fill(cost, int.MaxValue);
            Array.Fill(parent, -1);
            var open = new PriorityQueue<GraphNode, int>();
            cost[start.index] = 0;
            open.Enqueue(start, goal == null ? 0 : Distance(start, goal));
            while (open.TryDequeue(out GraphNode node, out int f))
            {
                int g = cost[node.index];
                int h = goal == null ? 0 : Distance(node, goal);
                if (node == goal)
                {
                    return;
                }
                if (f > g + h || g > maxCost)
                {
                    continue;
                }
                for (int i = 0; i < node.connections.Length; i++)
                {
                    GraphNode next = node.connections[i];
                    int ng = g + node.costs[i];
                    if (next.Walkable && ng < cost[next.index])
                    {
                        cost[next.index] = ng;
                        parent[next.index] = node.index;
                        open.Enqueue(next, ng + (goal == null ? 0 : Distance(next, goal)));
                    }
                }
            }
        }

        internal void Trace(NavGraph graph, GraphNode end, int[] parent)
        {
            for (int i = end.index; i != -1; i = parent[i])
            {
                path.Add(graph.nodes[i]);
            }
            path.Reverse();
        }
    }

    public class ABPath : Path
    {
        private Vector3 _start;
        private Vector3 _end;

        public static ABPath Construct(Vector3 start, Vector3 end, OnPathDelegate callback = null)
        {
            return new ABPath { _start = start, _end = end, callback = callback };
        }

        internal override void Calculate(NavGraph graph)
        {
            GraphNode start = graph.GetNearest(_start);
            GraphNode end = graph.GetNearest(_end);
            if (start == null || end == null)
            {
                return;
            }
            int[] cost = new int[graph.nodes.Length];
            int[] parent = new int[graph.nodes.Length];
            Search(graph, start, end, int.MaxValue, cost, parent);
            // An end that cannot be reached is replaced by the reached node nearest to it.
            if (cost[end.index] == int.MaxValue)
            {
                GraphNode best = start;
                foreach (GraphNode n in graph.nodes)
                {
                    if (cost[n.index] != int.MaxValue && Distance(n, end) < Distance(best, end))
                    {
                        best = n;
                    }
                }
                end = best;
            }
            Trace(graph, end, parent);
        }
    }

    public class RandomPath : Path
    {
        public int searchLength;
        public int spread = 5000;
        public float aimStrength;
        public Vector3 aim;

        private Vector3 _start;

        public static RandomPath Construct(Vector3 start, int searchLength, OnPathDelegate callback = null)
        {
            return new RandomPath { _start = start, searchLength = searchLength, callback = callback };
        }

        internal override void Calculate(NavGraph graph)
        {
            GraphNode start = graph.GetNearest(_start);
            if (start == null)
            {
                return;
            }
            int[] cost = new int[graph.nodes.Length];
            int[] parent = new int[graph.nodes.Length];
            int limit = searchLength + Math.Max(spread, 0);
            Search(graph, start, null, limit, cost, parent);

            // Candidates: the nodes costing searchLength to searchLength + spread, or, when the
            // reachable area is smaller, the farthest reached node.
            var candidates = new List<GraphNode>();
            GraphNode farthest = start;
            foreach (GraphNode n in graph.nodes)
            {
                int c = cost[n.index];
                if (c == int.MaxValue)
                {
                    continue;
                }
                if (c >= searchLength && c <= limit)
                {
                    candidates.Add(n);
                }
                if (c > cost[farthest.index] && c <= limit)
                {
                    farthest = n;
                }
            }
            if (candidates.Count == 0)
            {
                candidates.Add(farthest);
            }

            // Score: aimStrength weighs the closeness to aim against a random draw.
            float strength = Mathf.Clamp01(aimStrength);
            Int3 target = (Int3)aim;
            double maxDistance = 1;
            foreach (GraphNode n in candidates)
            {
                maxDistance = Math.Max(maxDistance, AimDistance(n, target));
            }
            GraphNode chosen = null;
            double bestScore = double.MaxValue;
            foreach (GraphNode n in candidates)
            {
                double score = strength * AimDistance(n, target) / maxDistance;
                if (strength < 1)
                {
                    score += (1 - strength) * UnityEngine.Random.value;
                }
                if (score < bestScore)
                {
                    bestScore = score;
                    chosen = n;
                }
            }
            Trace(graph, chosen, parent);
        }

        private static double AimDistance(GraphNode n, Int3 aim)
        {
            double dx = n.position.x - aim.x, dz = n.position.z - aim.z;
            return Math.Sqrt(dx * dx + dz * dz);
        }
    }
}

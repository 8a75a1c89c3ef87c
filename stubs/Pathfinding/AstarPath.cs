// Replacement of the pathfinding plug-in's AstarPath: the scene component that holds the graphs,
// scans them and computes paths at once on its first graph. Global namespace, as the delegates in
// src/NodeDelegate.cs name it.
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    public NavGraph[] graphs = new NavGraph[] { new GridGraph() };

    protected void Awake()
    {
        active = this;
        Scan();
    }

    protected void OnDestroy()
    {
        if (active == this)
        {
            active = null;
        }
    }

    public void Scan()
    {
        foreach (NavGraph graph in graphs)
        {
            graph.Scan();
        }
    }

    /// <summary>
    /// Computes the path on the active AstarPath's first graph and calls the path's callback; with no
    /// graph or no walkable node near the points the path has error set and no points.
    /// </summary>
    public static void StartPath(Path p, bool pushToFront = false)
    {
        p.path.Clear();
        p.vectorPath.Clear();
        if (active != null && active.graphs != null && active.graphs.Length > 0)
        {
            NavGraph graph = active.graphs[0];
            if (graph.nodes == null)
            {
                graph.Scan();
            }
            p.Calculate(graph);
        }
        foreach (GraphNode node in p.path)
        {
            p.vectorPath.Add((Vector3)node.position);
        }
        p.error = p.path.Count == 0;
        if (p.callback != null)
        {
            p.callback(p);
        }
    }
}

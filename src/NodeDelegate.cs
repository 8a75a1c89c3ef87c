/** Delegate with a node as parameter and no return value */
public delegate void NodeDelegate(Pathfinding.GraphNode node);
/** Delegate with a path as parameter and no return value */
public delegate void OnPathDelegate(Pathfinding.Path p);
/** Delegate which triggers when a graph has changed. See: Pathfinding.AstarPath.OnGraphsUpdated */
public delegate void OnGraphDelegate (Pathfinding.NavGraph graph);
/** Delegate which triggers when scanning. See: AstarPath.OnPostScan, AstarPath.OnPreScan. */
public delegate void OnScanDelegate (AstarPath script);
/** Delegate for status updates during scanning */
public delegate void OnScanStatus (Pathfinding.Progress progress);

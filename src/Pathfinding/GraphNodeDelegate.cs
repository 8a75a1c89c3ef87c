namespace Pathfinding {
	/** Delegate with a single graph node as parameter */
	public delegate void GraphNodeDelegate (GraphNode node);

	/** Delegate with a single graph node as parameter and a return value */
	public delegate bool GraphNodeDelegateCancelable (GraphNode node);
}

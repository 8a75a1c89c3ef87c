/// <summary>
/// Selects which value the graph debug view uses to colour nodes.
/// </summary>
public enum GraphDebugMode
{
    Areas,	/**< Color nodes by their area (individual areas will have different colors, good for debugging navmeshes) */
    /// <summary>
    /// G is the cost from the path start to this node.
    /// </summary>
    G,		/**< Color nodes by their path node G score (F = G + H) */
    /// <summary>
    /// H is the heuristic estimate from this node to the target.
    /// </summary>
    H,		/**< Color nodes by their path node H score (F = G + H) */
    F,		/**< Color nodes by their path node F score (F = G + H) */
    Penalty,  /**< Color nodes by their penalty (as set for example by the Seeker component)  */
    Connections, /**< No special coloring. Connections are shown */
    Tags, /**< Color nodes by their tags */
}

using System.Collections.Generic;

namespace Pathfinding {
	/** Interface for pathfinding graphs that can be updated during runtime.
	  * Note that not all graphs implement this function or let all parts of the graph be updated, such graphs will simply ignore the calls to the UpdateArea functions.
	  */
	public interface IUpdatableGraph {

		/** Updates an area in the specified graph.
		  *
		  * \param o Contains info on what nodes to update.
		  */
		void UpdateArea (GraphUpdateObject o);

		/** Initializes graph for use in updates.
		  * An update call might be divided into several smaller updates for performance.
		  * However an update call might also require things to be set up in a certain way before the smaller updates are carried out.
		  */
		void UpdateAreaInit (GraphUpdateObject o);

		/** Indicated whether a graph can be updated with the settings in \a o using multithreading. */
		GraphUpdateThreading CanUpdateAsync (GraphUpdateObject o);
	}

	/** Interface implemented by graphs that support the funnel algorithm to correct paths. */
	public interface IFunnelGraph {
		/** Adds the portals between the path nodes from \a sIndex to \a eIndex to the \a left and \a right lists. */
		void BuildFunnelCorridor (List<GraphNode>path, int sIndex, int eIndex, List<UnityEngine.Vector3> left, List<UnityEngine.Vector3> right);

		/** Adds the portal between two nodes to the \a left and \a right lists.
		  *
		  * \see BuildFunnelCorridor
		  */
		void AddPortal (GraphNode n1, GraphNode n2, List<UnityEngine.Vector3> left, List<UnityEngine.Vector3> right);
	}

	/** Interface for something that can be seen as a navmesh */
	public interface INavmesh {
		/** Calls a delegate with all nodes which are part of the graph. If the delegate function returns false, the loop will be broken. */
		void GetNodes (GraphNodeDelegateCancelable del);

	}

	/** Interface for graphs that support linecasts */
	public interface IRaycastableGraph {
		/// <summary>
		/// Linecast overloads return true when the segment from start to end is blocked on the
		/// graph.
		/// </summary>
		bool Linecast (UnityEngine.Vector3 start, UnityEngine.Vector3 end);
		/// <summary>
		/// The hint node gives the node the search starts from, for lookups near start.
		/// </summary>
		bool Linecast (UnityEngine.Vector3 start, UnityEngine.Vector3 end, GraphNode hint);
		/// <summary>
		/// The hit output describes where the line was blocked.
		/// </summary>
		bool Linecast (UnityEngine.Vector3 start, UnityEngine.Vector3 end, GraphNode hint, out GraphHitInfo hit);
		/// <summary>
		/// The trace list receives the nodes the line passes through.
		/// </summary>
		bool Linecast (UnityEngine.Vector3 start, UnityEngine.Vector3 end, GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
	}

	/// <summary>
	/// Number of neighbour connections each grid node gets.
	/// </summary>
	public enum NumNeighbours {
		/** 4 connections per node. */
		Four,
		/** 8 connections per node. */
		Eight,
		/** 6 connections per node. */
		Six
	}

	/// <summary>
	/// Shape used for collision checks on grid nodes.
	/// </summary>
	public enum ColliderType {
		/** Uses a sphere, spherecast, for capsule colliders (i.e radius of the capsule) */
		Sphere,
		/** Uses a capsule, capsulecast */
		Capsule,
		/** Uses a single ray */
		Ray
	}

	/** Determines which direction to cast rays in */
	public enum RayDirection {
		/// <summary>
		/// Casts start from above and travel down; direction choices determine which surfaces are
		/// detected.
		/// </summary>
		Up,
		Down,
		Both
	}
}

/// <summary>
/// Distance estimate used for the H score; None makes the search explore by G cost only.
/// </summary>
public enum Heuristic {
	/** Manhattan distance */
	Manhattan,
	/** Diagonal distance */
	DiagonalManhattan,
	/** (true) distance */
	Euclidean,
	/** Do not use any heuristic, and it turns A* into Dijkstras algorithm*/
	None
}

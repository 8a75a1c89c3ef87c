/** Delegate which returns the next target points for a path, given the current position. */
public delegate UnityEngine.Vector3[] GetNextTargetDelegate (Pathfinding.Path p, UnityEngine.Vector3 currentPosition);

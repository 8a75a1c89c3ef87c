/*
 * Four heuristic optimization modes, with None as the default zero value.
 */
namespace Pathfinding
{
    public enum HeuristicOptimizationMode
    {
        None,
        Random,
        RandomSpreadOut,
        Custom
    }
}

using UnityEngine;

/// <summary>
/// Common parent for all logic graph nodes, exposes boundaries of logic nodes.
/// </summary>
public abstract class BaseLogicGraphNode : BaseGraphNode
{
}

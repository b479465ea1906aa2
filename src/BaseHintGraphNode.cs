using UnityEngine;

/// <summary>
/// Hint graph node, cannot contain any in OUT slots or edges
/// </summary>
public abstract class BaseHintGraphNode : BaseGraphNode
{
}

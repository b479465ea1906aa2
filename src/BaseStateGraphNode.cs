using UnityEngine;

/// <summary>
/// BaseStateGraphNode object that serves as a base class for all state graph nodes. 
/// </summary>
public abstract class BaseStateGraphNode : BaseGraphNode 
{
}

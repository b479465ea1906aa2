using UnityEngine;

/// <summary>
/// StateGraphEdge that represents state graph edge (a transition from one state to another). 
/// </summary>
public class StateGraphEdge : BaseGraphEdge 
{
}

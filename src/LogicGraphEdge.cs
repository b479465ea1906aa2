using UnityEngine;

/// <summary>
/// LogicGraphEdge that represents logic graph edge (a connection from an OUT slot of one node to an IN slot of another). 
/// </summary>
public class LogicGraphEdge : BaseGraphEdge 
{
}

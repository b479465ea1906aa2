/*
 * Edge type that ConditionGraph requires; every connection rule comes from BaseGraphEdge.
 */
using UnityEngine;


public class ConditionGraphEdge : BaseGraphEdge
{
}

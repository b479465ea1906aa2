/*
 * A single condition node: a string ID, an order index, links to a scene graph and a scene node,
 * and a fulfilled flag that ConditionGraph reads and sets. Both slot sets are fixed at S0, so
 * every edge joins S0 to S0, and the node colour follows the flag.
 */
using System;
using UnityEngine;

public class ConditionGraphNode : BaseConditionGraphNode, IComparable<ConditionGraphNode>
{
    [SerializeField]
    private String _conditionID = String.Empty;
    [SerializeField]
    private Int32 _conditionOrderIndex = 0;
    [SerializeField]
    private SceneDefinitionGraph _sceneGraph = null;
    [SerializeField]
    private SceneDefinitionGraphNode _sceneGraphNode = null;

    /// <summary>
    /// Not marked SerializeField, so Unity does not serialize it; ConditionGraph persists it
    /// through its own text format.
    /// </summary>
    private Boolean _conditionFulfilled = false;

    public SceneDefinitionGraphNode SceneGraphNode
    {
        get
        {
            return _sceneGraphNode;
        }
        set
        {
            _sceneGraphNode = value;
        }
    }

    public SceneDefinitionGraph SceneGraph
    {
        get
        {
            return _sceneGraph;
        }
        set
        {
            _sceneGraph = value;
        }
    }

    public String ConditionID
    {
        get
        {
            return _conditionID;
        }
        set
        {
            if (value == null)
            {
                return;
            }
            _conditionID = value;
        }
    }

    public Int32 ConditionOrderIndex
    {
        get
        {
            return _conditionOrderIndex;
        }
        set
        {
            // Clamped to at least -1: setting -7 stores -1, while values of 0 and above are kept.
            _conditionOrderIndex = Mathf.Max(-1, value);
        }
    }

    public Boolean ConditionFulfilled
    {
        get
        {
            return _conditionFulfilled;
        }
        set
        {
            _conditionFulfilled = value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(150f, 125f);
        }
    }

    public override NodeSlotsFlags SlotsIN
    {
        get
        {
            return NodeSlotsFlags.S0;
        }
        // Writes are ignored, so the slot set cannot change.
        set
        {
            //nothing
        }
    }

    public override NodeSlotsFlags SlotsOUT
    {
        get
        {
            return NodeSlotsFlags.S0;
        }
        set
        {
            //nothing
        }
    }

    public override Color NodeColor
    {
        get
        {
            if (ConditionFulfilled)
            {
                return ConditionGraphColorConstants.ConditionGraphNodeColorFullfiled;
            }
            else
            {
                return ConditionGraphColorConstants.ConditionGraphNodeColorDefault;
            }
        }
    }

    public override string GetNodeHelp()
    {
        return "CID: " + ConditionID + "\nCOI: (ConditionOrderIndex) " + ConditionOrderIndex +
                "\nCondition contains true/false variable. Next linked condition can be fulfilled only when predecessors are fulfilled. " +
                " If COI is -1 this means we ignore this condition in overall order of conditions.";
    }

    public override string ToString()
    {
        return "Condition";
    }

    /// <summary>
    /// Orders by ConditionOrderIndex ascending, so a node with index -1 sorts before one with index
    /// 0.
    /// </summary>
    public int CompareTo(ConditionGraphNode other)
    {
        return this.ConditionOrderIndex.CompareTo(other.ConditionOrderIndex);
    }
}

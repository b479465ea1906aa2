/*
 * Keeps a graph's nodes and edges in two serialized lists and handles adding and removing them.
 * Adds skip null and duplicate entries and give the new part a back-reference to this graph.
 * Removing a node first removes every edge that touches it, and both removals report what they
 * took out so a caller can dispose of those objects. On enable, InitialiseGraphPart runs
 * ConsistencyCheck, which drops null entries and resizes each node window to its preferred size.
 * Subclasses override the virtual add and remove methods to restrict part types, and override the
 * save/load pair to persist state as text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseGraph : BaseGraphPart
{
    [SerializeField]
    private List<BaseGraphNode> _nodesList = new List<BaseGraphNode>();

    [SerializeField]
    private List<BaseGraphEdge> _edgesList = new List<BaseGraphEdge>();

    [SerializeField]
    private String _graphName = "GraphName";

    [SerializeField]
    private String _graphNote = String.Empty;

    public String GraphNote
    {
        get { return _graphNote; }
        set
        {
            // A null note is ignored, so this setter never makes the note null; an empty string is
            // still accepted.
            if (value == null)
            {
                return;
            }
            _graphNote = value;
        }
    }

    public List<BaseGraphNode> NodesList
    {
        get
        {
            // The list is recreated on demand if the serialized field is null, so callers can
            // always iterate and add without a null check.
            if (_nodesList == null)
            {
                _nodesList = new List<BaseGraphNode>();
            }
            return _nodesList;
        }
    }

    public List<BaseGraphEdge> EdgesList
    {
        get
        {
            if (_edgesList == null)
            {
                _edgesList = new List<BaseGraphEdge>();
            }
            return _edgesList;
        }
    }

    public String GraphName
    {
        get { return _graphName; }
        set
        {
            // Null or empty names are ignored and the previous name is kept.
            if (String.IsNullOrEmpty(value))
            {
                return;
            }
            _graphName = value;
        }
    }

    public virtual string GetGraphHelp()
    {
        return "Graph help.";
    }

    public virtual void AddGraphNode(BaseGraphNode graphNode)
    {
        if (graphNode == null)
        {
            return;
        }
        // Duplicates are found by object identity only, so two distinct node objects are both
        // accepted.
        foreach (BaseGraphNode node in NodesList)
        {
            if (node == graphNode)
            {
                return;
            }
        }
        // Only a node that is actually added gets its back-reference set.
        graphNode.GraphReference = this;
        NodesList.Add(graphNode);
    }

    public virtual void AddGraphEdge(BaseGraphEdge graphEdge)
    {
        if (graphEdge == null)
        {
            return;
        }
        foreach (BaseGraphEdge edge in EdgesList)
        {
            // Duplicates are judged by endpoints and slots, not identity, so a second edge object
            // describing the same link is rejected.
            if (this.AreEdgesTheSame(edge, graphEdge))
            {
                return;
            }
        }
        graphEdge.GraphReference = this;
        EdgesList.Add(graphEdge);
    }

    /// <summary>
    /// Two edges match if they are the same object, or if all six endpoint fields agree either in
    /// the same direction or with start and end swapped. For example, an edge from A's OUT slot to
    /// B's IN slot matches an edge from B's IN slot to A's OUT slot, so AddGraphEdge rejects the
    /// second one.
    /// </summary>
    private bool AreEdgesTheSame(BaseGraphEdge first, BaseGraphEdge second)
    {
        if (first == second)
        {
            return true;
        }
        Boolean result = true;
        result = result && (first.StartNode == second.StartNode);
        result = result && (first.StartNodeConnectedToINSlots == second.StartNodeConnectedToINSlots);
        result = result && (first.StartNodeSlotConnection == second.StartNodeSlotConnection);
        result = result && (first.EndNode == second.EndNode);
        result = result && (first.EndNodeConnectedToINSlots == second.EndNodeConnectedToINSlots);
        result = result && (first.EndNodeSlotConnection == second.EndNodeSlotConnection);
        if (result)
        {
            return result;
        }

        result = true;
        result = result && (first.StartNode == second.EndNode);
        result = result && (first.StartNodeConnectedToINSlots == second.EndNodeConnectedToINSlots);
        result = result && (first.StartNodeSlotConnection == second.EndNodeSlotConnection);
        result = result && (first.EndNode == second.StartNode);
        result = result && (first.EndNodeConnectedToINSlots == second.StartNodeConnectedToINSlots);
        result = result && (first.EndNodeSlotConnection == second.StartNodeSlotConnection);
        if (result)
        {
            return result;
        }

        return false;
    }

    public virtual bool RemoveGraphEdge(BaseGraphEdge graphEdge, out ScriptableObject[] removedParts)
    {
        removedParts = null;
        if (graphEdge == null)
        {
            return false;
        }
        List<UnityEngine.ScriptableObject> removedPartsList = new List<UnityEngine.ScriptableObject>(1);
        // removedParts stays null when the edge was not in the list; on success it holds just this
        // edge.
        bool result = EdgesList.Remove(graphEdge);
        if (result)
        {
            removedPartsList.Add(graphEdge);
            removedParts = removedPartsList.ToArray();
        }

        return result;
    }

    public virtual bool RemoveGraphNode(BaseGraphNode graphNode, out ScriptableObject[] removedParts)
    {
        removedParts = null;
        if (graphNode == null)
        {
            return false;
        }
        List<UnityEngine.ScriptableObject> removedPartsList = new List<UnityEngine.ScriptableObject>();
        // Every edge whose start or end is this node is removed first, through the virtual
        // RemoveGraphEdge, so subclass rules apply.
        for (int i = 0; i < EdgesList.Count; i++)
        {
            if ((EdgesList[i].StartNode == graphNode) || (EdgesList[i].EndNode == graphNode))
            {
                UnityEngine.ScriptableObject[] removedPartsParams;
                RemoveGraphEdge(EdgesList[i], out removedPartsParams);
                if (removedPartsParams != null)
                {
                    removedPartsList.AddRange(removedPartsParams);
                }
                // Removal shifts later edges down one place, so the index steps back to examine
                // the edge that moved into slot i.
                i--;
            }
        }
        // Edges removed above stay removed even if the node itself is not in the list; in that
        // case the result is false and removedParts is null.
        bool result = NodesList.Remove(graphNode);
        if (result)
        {
            removedPartsList.Add(graphNode);
            // The returned parts list the removed edges first and the node last.
            removedParts = removedPartsList.ToArray();
        }
        return result;
    }

    public virtual void ConsistencyCheck()
    {
        // Entries that compare equal to null are removed, which for Unity objects includes
        // destroyed ones; the index steps back as in RemoveGraphNode.
        for (int i = 0; i < NodesList.Count; i++)
        {
            if (NodesList[i] == null)
            {
                NodesList.RemoveAt(i);
                i = i - 1;
            }
            else
            {
                // Keeps the window's position but resets its width and height to the node's
                // PrefferedGUISIze.
                NodesList[i].NodeWinRect = new Rect(NodesList[i].NodeWinRect.x, NodesList[i].NodeWinRect.y, NodesList[i].PrefferedGUISIze.x, NodesList[i].PrefferedGUISIze.y);
            }
        }
        for (int i = 0; i < EdgesList.Count; i++)
        {
            if (EdgesList[i] == null)
            {
                EdgesList.RemoveAt(i);
                i = i - 1;
            }
        }
    }

    protected override void InitialiseGraphPart()
    {
        // Base setup runs first and cleanup second, so a subclass that calls this before its own
        // setup sees lists with no null entries.
        base.InitialiseGraphPart();
        ConsistencyCheck();
    }

    public virtual void LoadObjectFromSavedData(String data)
    {
        //Implement this if you want to save this object on disk
    }

    public virtual String GetObjectDataForSaving()
    {
        //Implement this if you want to save this object on disk
        return null;
    }
}

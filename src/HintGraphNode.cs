/*
 * Describes the hint setup for one scene. It points to that scene's definition node, to the
 * condition graphs whose condition nodes drive hints, and to the hint rule descriptors that map
 * those conditions to a hint target. UpdateAccordingnToCondGraphs keeps the descriptors in step
 * with the condition graphs and refills AvailableNodes with the conditions no descriptor holds
 * yet. RemoveHintRuleDescriptor hands a removed descriptor's conditions back to that pool. The
 * node has no slots, so no edge can ever attach to it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shared color read by HintGraphNode.NodeColor, built once from its RGB text when the class is
/// first used.
/// </summary>
public static class HintGraphColorConstants
{
    

    /// <summary>
    /// Node color.
    /// </summary>
    public readonly static Color HintGraphNodeColor = ColorUtil.FromRGBText("RGB(95,56,184)");


    
}
public class HintGraphNode :BaseHintGraphNode
    {
    #region private fields

    [SerializeField]
    private SceneDefinitionGraph _sceneDefGraph;

    [SerializeField]
    private SceneDefinitionGraphNode _sceneDefGraphNode;

    [SerializeField]
    private List<ConditionGraph> _conditionGraphs = new List<ConditionGraph>();

    [SerializeField]
    private Vector2 _condGraphsScroll = Vector2.zero;

    [SerializeField]
    private List<HintRuleDescriptor> _hintRuleDescriptors = new List<HintRuleDescriptor>();

    [SerializeField]
    private Vector2 _hintRulesScroll = Vector2.zero;

    /// <summary>
    /// Condition nodes from the condition graphs that no descriptor holds, as last computed by
    /// UpdateAccordingnToCondGraphs.
    /// </summary>
    [SerializeField]
    private List<ConditionGraphNode> _availableNodes = new List<ConditionGraphNode>();

    #endregion

    #region  properties

    /// <summary>
    /// Graph with scene related data.
    /// </summary>
    public SceneDefinitionGraph SceneDefGraph
    {
        get { return _sceneDefGraph; }
        set { _sceneDefGraph = value; }
    }

    /// <summary>
    /// Node wich represents this scene definidion in graph.
    /// </summary>
    public SceneDefinitionGraphNode SceneDefGraphNode
    {
        get { return _sceneDefGraphNode; }
        set { _sceneDefGraphNode = value; }
    }

    /// <summary>
    /// Condition graphs by which hint is dermined.
    /// </summary>
    public List<ConditionGraph> ConditionGraphs
    {
        get
        {
            // A null serialized list becomes an empty one, so callers can add and iterate without
            // checks; the other list properties here do the same.
            if (_conditionGraphs == null)
            {
                _conditionGraphs = new List<ConditionGraph>();
            }
            return _conditionGraphs;
        }
        set { _conditionGraphs = value; }
    }

    /// <summary>
    /// If conditions in cond graph are fulfiled then hint rules are used.
    /// </summary>
    public List<HintRuleDescriptor> HintRuleDescriptors
    {
        get
        {
            if (_hintRuleDescriptors == null)
            {
                _hintRuleDescriptors = new List<HintRuleDescriptor>();
            }
            return _hintRuleDescriptors;
        }
        set { _hintRuleDescriptors = value; }
    }

    /// <summary>
    /// Conditions which can be used.
    /// </summary>
    public List<ConditionGraphNode> AvailableNodes
    {
        get
        {
            if (_availableNodes == null)
            {
                _availableNodes = new List<ConditionGraphNode>();
            }
            return _availableNodes;
        }
        set { _availableNodes = value; }
    }

    /// <summary>
    /// Scroll navigator in hint graph node box.
    /// </summary>
    public Vector2 HintRulesScroll
    {
        get { return _hintRulesScroll; }
        set { _hintRulesScroll = value; }
    }

    /// <summary>
    /// Scroll navigator of cond graphs in hint graph.
    /// </summary>
    public Vector2 CondGraphScroll
    {
        get { return _condGraphsScroll; }
        set { _condGraphsScroll = value; }
    }

    /// <summary>
    /// Preffered size when drawing in graph.
    /// </summary>
    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(350,250);
        }
    }

    /// <summary>
    /// No input slots.
    /// </summary>
    public override NodeSlotsFlags SlotsIN
    {
        // This is always NONE and the setter discards any value, which keeps the node out of every
        // slot and edge check.
        get
        {
            return NodeSlotsFlags.NONE;
        }
        set
        {
        }
    }
    
    /// <summary>
    /// No out slots.
    /// </summary>
    public override NodeSlotsFlags SlotsOUT
    {
        get
        {
            return NodeSlotsFlags.NONE;
        }
        set
        {
        }
    }

    /// <summary>
    /// Sets and gets the window rect property
    /// </summary>
    public override Rect NodeWinRect
    {
        get
        {
            // A rect with zero width and zero height gets the preferred 350 by 250 size at the
            // origin; a rect with only one zero side is kept as is.
            if (base.NodeWinRect.width == 0)
            {
                if (base.NodeWinRect.height == 0)
                {
                    base.NodeWinRect = new Rect(0, 0, PrefferedGUISIze.x, PrefferedGUISIze.y);
                }
            }

            return base.NodeWinRect;
        }
        set
        {
            base.NodeWinRect = value;
        }
    }

    /// <summary>
    /// Node color.
    /// </summary>
    public override Color NodeColor
    {
        get { return HintGraphColorConstants.HintGraphNodeColor; }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Node help.
    /// </summary>
    /// <returns></returns>

    public override string GetNodeHelp()
    {
        return "Hint Node help";
    }

    /// <summary>
    /// Producing name of node when visualising.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return "Hint: ";
    }

    /// <summary>
    /// Adds new empty condition graph slot.
    /// </summary>
    public void AddCondGraphSlot()
    {
        // Adds a null placeholder to be filled later; the queries and UpdateAccordingnToCondGraphs
        // skip null entries.
        ConditionGraphs.Add(null);
    }

    /// <summary>
    /// Adds new hint rule descriptor.
    /// </summary>
    public void AddHintRuleDescriptor()
    {
        HintRuleDescriptors.Add(new HintRuleDescriptor());
    }

    /// <summary>
    /// Tries to remove the cond graph from list.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool RemoveCondGraphSlot(int index)
    {
        if (index < 0)
        {
            return false ;
        }
        if (index >= ConditionGraphs.Count)
        {
            return false ;
        }
        // Only the graph slot is removed; descriptors may still list its conditions until
        // UpdateAccordingnToCondGraphs drops them.
        ConditionGraphs.RemoveAt(index);
        return true ;
    }

    /// <summary>
    /// Tries to remove the hint rule descriptor from list and from nodes.
    /// </summary>
    /// <param name="index"></param>
    public bool RemoveHintRuleDescriptor(int index)
    {
        if (index < 0)
        {
            return false ;
        }
        if (index >= HintRuleDescriptors.Count)
        {
            return false ;
        }
        // The descriptor's conditions go back to the pool before it is removed, and the pool is
        // re-sorted so it stays ordered.
        if (HintRuleDescriptors[index] != null)
        {
            AvailableNodes.AddRange(HintRuleDescriptors[index].ConditionNodes);
            AvailableNodes.Sort();
        }
        HintRuleDescriptors.RemoveAt(index);
        return true ;
    }

    /// <summary>
    /// Updates available conditon nodes accordint to cond graphs.
    /// </summary>
    public void UpdateAccordingnToCondGraphs()
    {
        // Gathers all condition nodes from the non-null condition graphs; each one a descriptor
        // keeps is struck from this list, and whatever remains becomes AvailableNodes.
        List<ConditionGraphNode> addedList = new List<ConditionGraphNode>();

        foreach (ConditionGraph condGraph in ConditionGraphs)
        {
            if (condGraph == null)
            {
                continue;
            }
            foreach (BaseGraphNode node in condGraph.NodesList)
            {
                ConditionGraphNode condNode = node as ConditionGraphNode;
                if (condNode != null)
                {
                    addedList.Add(condNode);
                }
            }
        }

        for (int i = 0; i < HintRuleDescriptors.Count; i++)
        {

            // Null descriptors are removed, and the i-- stops the loop from skipping the entry
            // that shifts into this index.
            if (HintRuleDescriptors[i] == null)
            {
                HintRuleDescriptors.RemoveAt(i);
                i--;
                continue;
            }
            for (int j = 0; j < HintRuleDescriptors[i].ConditionNodes.Count; j++)
            {
                // Example: the graphs hold a, b and c; descriptor 1 lists a and x, and descriptor
                // 2 lists a. Descriptor 1 keeps a and loses x, which is in no graph. Descriptor 2
                // then loses a, because a was already struck. AvailableNodes ends as b and c, so a
                // condition found once in the graphs ends up held by at most one descriptor.
                if (addedList.Contains(HintRuleDescriptors[i].ConditionNodes[j]))
                {
                    addedList.Remove(HintRuleDescriptors[i].ConditionNodes[j]);
                }
                else
                {
                    HintRuleDescriptors[i].ConditionNodes.RemoveAt(j);
                    j--;
                }

            }
        }

        // The pool is rebuilt from scratch on every call rather than patched.
        AvailableNodes.Clear();
        AvailableNodes.AddRange(addedList);
        AvailableNodes.Sort();
    }
    #endregion
}

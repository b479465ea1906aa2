/*
 * Turns the graph into a dependency network of true/false conditions identified by ConditionID
 * strings. For a given condition, nodes linked to it through edges on its IN side act as
 * preconditions, and nodes linked through edges on its OUT side act as postconditions.
 * SetConditonFulfilled and SetConditionNOTfulfilled change a condition only when the matching
 * all-fulfilled or all-unfulfilled query allows it. The fulfilled flags are cleared by
 * InitialiseGraphPart and carried as text by GetObjectDataForSaving and LoadObjectFromSavedData.
 * The add and remove overrides keep the cached ConditionNodesIds array in step with the node list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ConditionGraph : BaseGraph
{
    /// <summary>
    /// Cache of the non-empty IDs on the condition nodes, rebuilt by UpdateConditionNodesIds.
    /// </summary>
    [SerializeField]
    private String[] _conditionNodesIds;

    public String[] ConditionNodesIds
    {
        get
        {
            // A null cache is built on first read; after that it reflects the last rebuild, not
            // later ID edits on individual nodes.
            if (_conditionNodesIds == null)
            {
                UpdateConditionNodesIds();
            }
            return _conditionNodesIds;
        }
        private set
        {
            if (value == null)
            {
                return;
            }
            _conditionNodesIds = value;
        }
    }
    
    public override string GetGraphHelp()
    {
        return "Condition Graph:\n\nEvery node represents single condition. "
        + "Conditions can be fulfilled and unfulfilled. "
        + "Condition can be fulfilled only if all preconditions (on the left side) are fulfilled. "
        + "Condition can be unfulfilled only if all postcondition (on the right side) all unfulfilled. "
        + "By default on initialisation most left conditions are marked as fulfilled!";
    }

    public void UpdateConditionNodesIds()
    {
        // Duplicate IDs are kept, and nodes that are not ConditionGraphNode or have an empty ID
        // are skipped; the array is never null, so the property setter always accepts it.
        List<String> ids = new List<String>();
        foreach (BaseGraphNode graphNode in NodesList)
        {
            ConditionGraphNode condNode = graphNode as ConditionGraphNode;
            if (condNode == null)
            {
                continue;
            }
            if (String.IsNullOrEmpty(condNode.ConditionID))
            {
                continue;
            }
            ids.Add(condNode.ConditionID);
        }
        this.ConditionNodesIds = ids.ToArray();
    }

    public override void AddGraphNode(BaseGraphNode graphNode)
    {
        // Any BaseConditionGraphNode is stored, but every condition query below looks only at
        // ConditionGraphNode instances.
        if (!(graphNode is BaseConditionGraphNode))
        {
            Debug.LogWarning("Condition graph -> trying to add node of other type than BaseConditionGraphNode!");
            return;
        }
        base.AddGraphNode(graphNode);
        // The cache is rebuilt after the base add, which may have skipped a null or duplicate
        // node.
        UpdateConditionNodesIds();
    }

    public override void AddGraphEdge(BaseGraphEdge graphEdge)
    {
        if (!(graphEdge is ConditionGraphEdge))
        {
            Debug.LogWarning("Condition graph -> trying to add edge of other type than ConditionGraphEdge!");
            return;
        }
        base.AddGraphEdge(graphEdge);
    }

    public override bool RemoveGraphEdge(BaseGraphEdge graphEdge, out ScriptableObject[] removedParts)
    {
        if (!(graphEdge is ConditionGraphEdge))
        {
            Debug.LogWarning("Condition graph -> trying to remove edge of other type than ConditionGraphEdge!");
            removedParts = null;
            return false;
        }
        return base.RemoveGraphEdge(graphEdge, out removedParts);
    }

    public override bool RemoveGraphNode(BaseGraphNode graphNode, out ScriptableObject[] removedParts)
    {
        if (!(graphNode is BaseConditionGraphNode))
        {
            Debug.LogWarning("Condition graph -> trying to remove node of other type than BaseConditionGraphNode!");
            removedParts = null;
            return false;
        }
        // Base removal also removes touching edges through the overridden RemoveGraphEdge; the ID
        // cache is rebuilt whether or not the node was found.
        Boolean result = base.RemoveGraphNode(graphNode, out removedParts);
        UpdateConditionNodesIds();
        return result;
    }

    protected override void InitialiseGraphPart()
    {
        // Base setup drops null entries first, then every condition is cleared to unfulfilled;
        // this runs on each OnEnable.
        base.InitialiseGraphPart();
        SetConditionGraphToInitState();
    }

    public void SetConditionGraphToInitState()
    {
        foreach (BaseGraphNode graphNode in NodesList)
        {
            ConditionGraphNode condNode = graphNode as ConditionGraphNode;
            if (condNode == null)
            {
                continue;
            }
            condNode.ConditionFulfilled = false;
        }
    }
    
    /// <summary>
    /// Looks at every edge whose IN side is attached to a node with this ID, and requires the node
    /// at the other end to be fulfilled; it returns false at the first one that is not. Example:
    /// edges X(OUT) to C(IN) and Y(OUT) to C(IN), with X fulfilled and Y not, give false for C. A
    /// condition with no incoming edges gives true, and an empty ID gives false.
    /// </summary>
    public bool AllPreconditionsFulfilled(String conditionID)
    {
        if (String.IsNullOrEmpty(conditionID))
        {
            return false;
        }
        Boolean fulfiled = true;
        foreach (BaseGraphEdge graphEdge in EdgesList)
        {
            ConditionGraphNode startNode = graphEdge.StartNode as ConditionGraphNode;
            ConditionGraphNode endNode = graphEdge.EndNode as ConditionGraphNode;
            // Edges whose ends are not ConditionGraphNode are ignored.
            if (startNode == null)
            {
                continue;
            }
            if (endNode == null)
            {
                continue;
            }
            if ((graphEdge.StartNodeConnectedToINSlots) && (startNode.ConditionID.Equals(conditionID)))
            {
                fulfiled = fulfiled && endNode.ConditionFulfilled;
                if (!fulfiled)
                {
                    return fulfiled;
                }
            }
            else if ((graphEdge.EndNodeConnectedToINSlots) && (endNode.ConditionID.Equals(conditionID)))
            {
                fulfiled = fulfiled && startNode.ConditionFulfilled;
                if (!fulfiled)
                {
                    return fulfiled;
                }
            }
            else
            {
                continue;
            }
        }
        return fulfiled;
    }

    /// <summary>
    /// Mirror of AllPreconditionsFulfilled over OUT-side attachments: every node linked through
    /// this condition's OUT side must be fulfilled, and the result is true when there are none.
    /// </summary>
    public Boolean AllPostconditionsFulfilled(String conditionID)
    {
        if (String.IsNullOrEmpty(conditionID))
        {
            return false;
        }
        Boolean fulfiled = true;
        foreach (BaseGraphEdge graphEdge in EdgesList)
        {
            ConditionGraphNode startNode = graphEdge.StartNode as ConditionGraphNode;
            ConditionGraphNode endNode = graphEdge.EndNode as ConditionGraphNode;
            if (startNode == null)
            {
                continue;
            }
            if (endNode == null)
            {
                continue;
            }
            if ((!graphEdge.StartNodeConnectedToINSlots) && (startNode.ConditionID.Equals(conditionID)))
            {
                fulfiled = fulfiled && endNode.ConditionFulfilled;
                if (!fulfiled)
                {
                    return fulfiled;
                }
            }
            else if ((!graphEdge.EndNodeConnectedToINSlots) && (endNode.ConditionID.Equals(conditionID)))
            {
                fulfiled = fulfiled && startNode.ConditionFulfilled;
                if (!fulfiled)
                {
                    return fulfiled;
                }
            }
            else
            {
                continue;
            }
        }
        return fulfiled;
    }


    /// <summary>
    /// Same walk as AllPreconditionsFulfilled, except that every precondition must be unfulfilled;
    /// the result is true when there are none.
    /// </summary>
    public bool AllPreconditionsNOTFulfilled(String conditionID)
    { 
        if (String.IsNullOrEmpty(conditionID))
        {
            return false;
        }
        Boolean notFulfiled = true;
        foreach (BaseGraphEdge graphEdge in EdgesList)
        {
            ConditionGraphNode startNode = graphEdge.StartNode as ConditionGraphNode;
            ConditionGraphNode endNode = graphEdge.EndNode as ConditionGraphNode;
            if (startNode == null)
            {
                continue;
            }
            if (endNode == null)
            {
                continue;
            }
            if ((graphEdge.StartNodeConnectedToINSlots) && (startNode.ConditionID.Equals(conditionID)))
            {
                notFulfiled = notFulfiled && (!endNode.ConditionFulfilled);
                if (!notFulfiled)
                {
                    return notFulfiled;
                }
            }
            else if ((graphEdge.EndNodeConnectedToINSlots) && (endNode.ConditionID.Equals(conditionID)))
            {
                notFulfiled = notFulfiled && (!startNode.ConditionFulfilled);
                if (!notFulfiled)
                {
                    return notFulfiled;
                }
            }
            else
            {
                continue;
            }
        }
        return notFulfiled;
    }

    /// <summary>
    /// Every node linked through this condition's OUT side must be unfulfilled, so
    /// SetConditionNOTfulfilled cannot clear a condition while any successor is still fulfilled.
    /// </summary>
    public bool AllPostconditionsNOTFulfilled(String conditionID)
    {
        if (String.IsNullOrEmpty(conditionID))
        {
            return false;
        }
        Boolean notFulfiled = true;
        foreach (BaseGraphEdge graphEdge in EdgesList)
        {
            ConditionGraphNode startNode = graphEdge.StartNode as ConditionGraphNode;
            ConditionGraphNode endNode = graphEdge.EndNode as ConditionGraphNode;
            if (startNode == null)
            {
                continue;
            }
            if (endNode == null)
            {
                continue;
            }
            if ((!graphEdge.StartNodeConnectedToINSlots) && (startNode.ConditionID.Equals(conditionID)))
            {
                notFulfiled = notFulfiled && (!endNode.ConditionFulfilled);
                if (!notFulfiled)
                {
                    return notFulfiled;
                }
            }
            else if ((!graphEdge.EndNodeConnectedToINSlots) && (endNode.ConditionID.Equals(conditionID)))
            {
                notFulfiled = notFulfiled && (!startNode.ConditionFulfilled);
                if (!notFulfiled)
                {
                    return notFulfiled;
                }
            }
            else
            {
                continue;
            }
        }
        return notFulfiled;
    }

    /// <summary>
    /// Returns the flag of the first node with this ID in list order; an unknown ID reads as false,
    /// the same as an unfulfilled one.
    /// </summary>
    public Boolean IsConditionFulfilled(String conditionID)
    {
        if (String.IsNullOrEmpty(conditionID))
        {
            return false;
        }
        foreach (BaseGraphNode graphNode in NodesList)
        {
            ConditionGraphNode condNode = graphNode as ConditionGraphNode;
            if (condNode == null)
            {
                continue;
            }
            if (condNode.ConditionID.Equals(conditionID))
            {
                return condNode.ConditionFulfilled;
            }
        }
        return false;
    }

    /// <summary>
    /// Only the first node carrying the ID is set, and duplicates later in the list keep their
    /// flag. Returns false when a precondition blocks the change or no node has the ID, and true
    /// even if the node was already fulfilled. Example: if C has an unfulfilled precondition X, C
    /// stays unchanged and false is returned.
    /// </summary>
    public Boolean SetConditonFulfilled(String conditionID)
    {
        if (String.IsNullOrEmpty(conditionID))
        {
            return false;
        }
        if (AllPreconditionsFulfilled(conditionID))
        {
            foreach (BaseGraphNode graphNode in NodesList)
            {
                ConditionGraphNode condNode = graphNode as ConditionGraphNode;
                if (condNode != null && condNode.ConditionID.Equals(conditionID))
                {
                    condNode.ConditionFulfilled = true;
                    return true;
                }
            }
        }
        else
        {
            return false;
        }
        return false;
    }
    
    /// <summary>
    /// Counterpart to SetConditonFulfilled, gated on AllPostconditionsNOTFulfilled instead, with
    /// the same first-match and return rules.
    /// </summary>
    public Boolean SetConditionNOTfulfilled(String conditionID)
    {
        if (String.IsNullOrEmpty(conditionID))
        {
            return false;
        }
        if (AllPostconditionsNOTFulfilled(conditionID))
        {
            foreach (BaseGraphNode graphNode in NodesList)
            {
                ConditionGraphNode condNode = graphNode as ConditionGraphNode;
                if (condNode != null && condNode.ConditionID.Equals(conditionID))
                {
                    condNode.ConditionFulfilled = false;
                    return true;
                }
            }
        }
        else
        {
            return false;
        }
        return false;
    }

    /// <summary>
    /// Nodes with empty IDs are skipped, so a null or empty query finds nothing and returns null.
    /// </summary>
    public ConditionGraphNode GetConditionNode(String conditionID)
    {
        foreach (BaseGraphNode graphNode in NodesList)
        {
            ConditionGraphNode condNode = graphNode as ConditionGraphNode;
            if (condNode == null)
            {
                continue;
            }
            if (String.IsNullOrEmpty(condNode.ConditionID))
            {
                continue;
            }
            if (condNode.ConditionID.Equals(conditionID))
            {
                return condNode;
            }
        }
        return null;
    }

    private static String CondSetLogDebug = String.Empty;
    private static Int32 CondSetLogDebugIndex = 0;

    /// <summary>
    /// Marks each condition node fulfilled exactly when its ID is in the list and clears all
    /// others; a null list resets the whole graph instead.
    /// </summary>
    private void SetDefiniteFullfiled(List<String> fullfiledIds)
    {
        if (fullfiledIds == null)
        {
            SetConditionGraphToInitState();
            return;
        }
        // Sorted in place so that BinarySearch can be used; both calls use the default string
        // comparer, and a result of 0 or more means the ID was found.
        fullfiledIds.Sort();

        foreach (BaseGraphNode graphNode in NodesList)
        {
            ConditionGraphNode condNode = graphNode as ConditionGraphNode;
            if (condNode == null)
            {
                continue;
            }
            condNode.ConditionFulfilled = false;
            Int32 index = fullfiledIds.BinarySearch(condNode.ConditionID);
            if (index >= 0)
            {
                condNode.ConditionFulfilled = true;
            }
        }
    }

    /// <summary>
    /// Reads the format written by GetObjectDataForSaving: a count line followed by that many ID
    /// lines.
    /// </summary>
    public override void LoadObjectFromSavedData(string data)
    {
        if (String.IsNullOrEmpty(data))
        {
            Debug.Log("Condition graph data is null or empty");
            // Empty data resets every condition to unfulfilled.
            InitialiseGraphPart();
            return;
        }
        StringReader strReader = null;
        List<String> fullfiledIds = null;
        try
        {
            strReader = new StringReader(data);
            // If the count line is not a number, the list stays null, and both the catch reset and
            // SetDefiniteFullfiled leave every condition unfulfilled.
            Int32 fullLines = Int32.Parse(strReader.ReadLine());
            fullfiledIds = new List<String>(fullLines);
            for (Int32 i = 0; i < fullLines; i++)
            {
                fullfiledIds.Add(strReader.ReadLine());
            }
        }
        catch
        {
            InitialiseGraphPart();
        }
        finally
        {
            if (strReader != null)
            {
                strReader.Close();
            }
        }
        // Runs after the reader is closed, whether or not parsing failed.
        SetDefiniteFullfiled(fullfiledIds);
    }

    /// <summary>
    /// Counts only ConditionGraphNode entries; GetObjectDataForSaving writes the fulfilled count as
    /// its first line.
    /// </summary>
    private void CountNodes(out Int32 fullfilled, out Int32 unfullfiled)
    {
        Int32 fulls = 0;
        Int32 unfulls = 0;
        foreach (BaseGraphNode graphNode in NodesList)
        {
            ConditionGraphNode condNode = graphNode as ConditionGraphNode;
            if (condNode == null)
            {
                continue;
            }
            if (condNode.ConditionFulfilled)
            {
                fulls++;
            }
            else
            {
                unfulls++;
            }
        }
        fullfilled = fulls;
        unfullfiled = unfulls;
    }

    public override string GetObjectDataForSaving()
    {
        // An empty graph logs an error and returns null instead of writing a zero count.
        if (NodesList.Count <= 0)
        {
            Debug.LogError("Condition graph:" + this.GraphName + " nothing to save to disk");
            return null;
        }
        Int32 fullfilled, unfullfilled;
        CountNodes(out fullfilled, out unfullfilled);
        StringBuilder strbuil = new StringBuilder();
        strbuil.AppendLine(String.Format("{0}", fullfilled));

        foreach (BaseGraphNode graphNode in NodesList)
        {
            ConditionGraphNode condNode = graphNode as ConditionGraphNode;
            if (condNode == null)
            {
                continue;
            }
            if (condNode.ConditionFulfilled)
            {
                strbuil.AppendLine(condNode.ConditionID);
            }
        }
        return strbuil.ToString();
    }
}

/*
 * Routes each incoming logic event through a list of serialized logic graphs and runs the logic
 * orders wired after any verifier node that accepts it. NewEvent walks the graphs, and
 * CheckNewEventOnLogicGraph asks each verifier node which out slots the event activates.
 * FolowSignalsPathFrom then finds the edges leaving those slots and executes a fresh copy of each
 * connected order. Each copy is kept in logicOrdersAndNodesMap until ExecutionLogicOrderFinished
 * reports it done. The entry is then removed and the signals that order returned are followed from
 * its node, so a chain of orders runs one link at a time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Architecutre component logic, with logic represented by graph. 
/// Supports event verification for execution of logic orders Graph and running them.
/// </summary>
public class GraphicArchitectureComponentLogic : ArchitectureComponentLogic
{
    #region  private fields

    /// <summary>
    /// List ofcontained logic graphs for this scene.
    /// </summary>
    [SerializeField]
    private List<LogicGraph> _logicGraphs = new List<LogicGraph>();

    /// <summary>
    /// Running logic order copies mapped to the nodes they were created from.
    /// </summary>
    private Dictionary<BaseLogicOrder, LogicOrderGraphNode> logicOrdersAndNodesMap = new Dictionary<BaseLogicOrder, LogicOrderGraphNode>(10);

    /// <summary>
    /// Reused buffer for edges found from a node.
    /// </summary>
    private List<BaseGraphEdge> foundGraphEdges = new List<BaseGraphEdge>(5);

    #endregion

    #region public properties

    /// <summary>
    /// List ofcontained logic graphs for this scene.
    /// </summary>
    public List<LogicGraph> LogicGraphs
    {
        get
        {
            // A null serialized list is replaced with an empty one, so NewEvent can iterate
            // without a null check.
            if (_logicGraphs == null)
            {
                _logicGraphs = new List<LogicGraph>();
            }
            return _logicGraphs;
        }
        private set { _logicGraphs = value; }
    }
    #endregion




    #region private methods

      
    /// <summary>
    /// Checks logic event on all event verifier nodes of the graph and follows the signals they return.
    /// </summary>
    /// <param name="logicEvent"></param>
    /// <param name="logicGraph"></param>
    private void CheckNewEventOnLogicGraph(LogicGraph logicGraph, BaseLogicEvent logicEvent)
    {
        if (logicGraph == null)
        {
            return;
        }
        if (logicEvent == null)
        {
            return;
        }
        //try to verify event on all nodes containing event verifier, if true run path following
        foreach (BaseGraphNode graphNode in logicGraph.NodesList)
        {
            // Only verifier nodes start a path; order nodes are reached only through edges from a
            // node that already fired.
            LogicEventVerifierGraphNode analyserNode = graphNode as LogicEventVerifierGraphNode;
            if (analyserNode == null)
            {
                continue;
            }
            if (analyserNode.LogicEventVerifier == null)
            {
                continue;
            }

            // The verifier runs before any order in this graph is copied below, so changes it
            // makes to those orders are carried by the copies made for this event; NONE means the
            // event was not accepted.
            NodeSlotsFlags signalsOutFound = analyserNode.LogicEventVerifier.VerifyLogicEvent(logicEvent, this, logicGraph);
            if (!NodeSlotsHelper.AtLeastOnSlotActive(signalsOutFound))
            {
                continue;
            }
            //if there are slots active, let follow the path from in graphics node
            FolowSignalsPathFrom(analyserNode, signalsOutFound);
            
            
        }

    }



    /// <summary>
    /// Folows all signals and fires logic orders on nodes where there are active signals connected with in slots of node.
    /// </summary>
    /// <param name="graphNode"></param>
    /// <param name="allSignals"></param>
    private void FolowSignalsPathFrom(BaseLogicGraphNode graphNode, NodeSlotsFlags allSignals)
    {
        if (allSignals == NodeSlotsFlags.NONE)
        {
            return;
        }
        // The edges come back as a copy of the shared buffer, so a nested call through
        // ExecutionLogicOrderFinished that refills the buffer during this loop cannot change the
        // array being walked.
        BaseGraphEdge[] foundEdges = FindEdgesFrom(graphNode, allSignals, (LogicGraph)graphNode.GraphReference);
        if (foundEdges == null)
        {
            return;
        }
        if (foundEdges.Length <= 0)
        {
            return;//step out
        }
        //execute each logic order which has logic order slot connected
        foreach (BaseGraphEdge edge in foundEdges)
        {
            // An edge may hold this node at either end; the order to run is the other end, and it
            // must be attached by an IN slot that is among the slots its node declares in SlotsIN.
            if (edge.StartNode == graphNode as BaseGraphNode)
            {
                LogicOrderGraphNode logicOrderGraphNode = edge.EndNode as LogicOrderGraphNode;
                if (logicOrderGraphNode == null)
                {
                    continue;
                }
                if (!edge.EndNodeConnectedToINSlots)
                {
                    continue;
                }
                if (!NodeSlotsHelper.IsInSlots(edge.EndNodeSlotConnection, edge.EndNode.SlotsIN))
                {
                    continue;
                }
                if (logicOrderGraphNode.LogicOrder == null)
                {
                    continue;
                }

                // Each run works on a copy, so the order stored in the graph stays a template, and
                // the copy becomes the key that ExecutionLogicOrderFinished later uses to find
                // this node.
                BaseLogicOrder logicOrderCopy = logicOrderGraphNode.LogicOrder.MakeCopyOfLogicOrder();
                if (logicOrderCopy == null)
                {
                    continue;
                }
                try
                {
                    logicOrdersAndNodesMap.Add(logicOrderCopy, logicOrderGraphNode);
                }
                catch //this catch can happen if two logic orders are the same and executed at the same time
                {
                    Debug.Log("Two identical logic orders at the same time!");
                    continue;
                }
                // The copy is registered before it is executed, so that a finish reported for it
                // can always find its node in the map.
                ExecuteLogicOrder(logicOrderCopy, edge.EndNodeSlotConnection);
            }
            else
            {
                // Mirror of the branch above, for edges stored with this node as their end node
                // and the order node as their start.
                LogicOrderGraphNode logicOrderGraphNode = edge.StartNode as LogicOrderGraphNode;
                if (logicOrderGraphNode == null)
                {
                    continue;
                }
                if (!edge.StartNodeConnectedToINSlots)
                {
                    continue;
                }
                if (!NodeSlotsHelper.IsInSlots(edge.StartNodeSlotConnection, edge.StartNode.SlotsIN))
                {
                    continue;
                }
                if (logicOrderGraphNode.LogicOrder == null)
                {
                    continue;
                }
                BaseLogicOrder logicOrderCopy = logicOrderGraphNode.LogicOrder.MakeCopyOfLogicOrder();
                if (logicOrderCopy == null)
                {
                    continue;
                }
                try
                {
                    logicOrdersAndNodesMap.Add(logicOrderCopy, logicOrderGraphNode);
                }
                catch//this catch can happen if two logic orders are the same and executed at the same time
                {
                    Debug.Log("Two identical logic orders at the same time!");
                    continue;
                }
                ExecuteLogicOrder(logicOrderCopy, edge.StartNodeSlotConnection);
            }
        }

    }


    /// <summary>
    /// Finds all edges containing slot with the pattern.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="signalPattern"></param>
    /// <param name="logicGraph"></param>
    /// <returns></returns>
    private BaseGraphEdge[] FindEdgesFrom(BaseGraphNode node, NodeSlotsFlags signalPattern, LogicGraph logicGraph)
    {
            // The buffer is shared across calls, so it is cleared first to keep earlier results
            // out of this one.
            foundGraphEdges.Clear();

        foreach (BaseGraphEdge edge in logicGraph.EdgesList)
        {
            // An edge qualifies only if this node's own end is an out connection whose slot lies
            // in signalPattern; for example, with pattern S0 an edge leaving this node from S0 is
            // kept, while an edge arriving at this node's IN slot, or leaving from another slot,
            // is skipped.
            if (edge.StartNode != node && edge.EndNode != node)
            {
                continue;
            }
            else if (edge.StartNode == node)
            {
                if (edge.StartNodeConnectedToINSlots)
                {
                    continue;
                }
                if (!NodeSlotsHelper.IsInSlots(edge.StartNodeSlotConnection, signalPattern))
                {
                    continue;
                }
                foundGraphEdges.Add(edge);
                continue;
            }
            else
            {
                if (edge.EndNodeConnectedToINSlots)
                {
                    continue;
                }
                if (!NodeSlotsHelper.IsInSlots(edge.EndNodeSlotConnection, signalPattern))
                {
                    continue;
                }
                foundGraphEdges.Add(edge);
            }

        }

            return foundGraphEdges.ToArray();
    }
    #endregion


    #region  public methods

    /// <summary>
    /// Logic event recieved.
    /// </summary>
    /// <param name="logicEvent"></param>
    public override void NewEvent(BaseLogicEvent logicEvent)
    {
        base.NewEvent(logicEvent);
        // Graphs are checked in list order, and null entries are skipped.
        foreach(LogicGraph logicGraph in LogicGraphs)
        {
            if(logicGraph == null)
            {
                continue;
            }
           CheckNewEventOnLogicGraph(logicGraph,logicEvent);
        }
    }


    /// <summary>
    /// Logic order execution finished callback, folow path from appropriate node if exist after logic order
    /// </summary>
    /// <param name="logicOrder"></param>
    /// <param name="signalOUTFlags"></param>
    protected sealed override void ExecutionLogicOrderFinished(BaseLogicOrder logicOrder, NodeSlotsFlags signalOUTFlags = NodeSlotsFlags.NONE)
    {
        LogicOrderGraphNode logicOrderGraphNode;
        // An order that this component did not start has no map entry and is ignored.
        if (!logicOrdersAndNodesMap.TryGetValue(logicOrder, out logicOrderGraphNode))
        {
            return;
        }

        // The entry is removed before following on, so the same copy is never followed twice; with
        // the default NONE signals the chain simply ends here.
        logicOrdersAndNodesMap.Remove(logicOrder);
        FolowSignalsPathFrom(logicOrderGraphNode, signalOUTFlags);
    }
    #endregion

}

/*
 * Restricts the generic graph to logic node and edge types, rejecting any other type with a
 * warning instead of passing it to the base graph. Node removal also reports the logic order or
 * event verifier object that the removed node held, so the caller receives every object that left
 * the graph. Logic orders can be looked up by their numeric ID through a linear scan of the nodes.
 */
using UnityEngine;

using System.Collections.Generic;

public class LogicGraph : BaseGraph {

    public override void AddGraphNode(BaseGraphNode graphNode)
    {
        if(!(graphNode is BaseLogicGraphNode))
        {
            Debug.LogWarning("Logic graph -> trying to add node of other type than BaseLogicGraphNode!");
            return;
        }
        base.AddGraphNode(graphNode);
    }

    public override void AddGraphEdge(BaseGraphEdge graphEdge)
    {
        if (!(graphEdge is LogicGraphEdge))
        {
            Debug.LogWarning("Logic graph -> trying to add edge of other type than LogicGraphEdge!");
            return;
        }

        base.AddGraphEdge(graphEdge);
    }

    public override bool RemoveGraphEdge(BaseGraphEdge graphEdge, out ScriptableObject[] removedParts)
    {
        if (!(graphEdge is LogicGraphEdge))
        {
            Debug.LogWarning("Logic graph -> trying to remove edge of other type than LogicGraphEdge!");
            removedParts = null;
            return false;
        }

        return base.RemoveGraphEdge(graphEdge, out removedParts);
    }

    public override bool RemoveGraphNode(BaseGraphNode graphNode, out ScriptableObject[] removedParts)
    {
        if(!(graphNode is BaseLogicGraphNode))
        {
            Debug.LogWarning("Logic graph -> trying to remove node of other type than BaseLogicGraphNode!");
            removedParts = null;
            return false;
        }

        // The base removal's parts are gathered first and the node's own payload after them, so
        // the array reaches the caller in that order.
        List<ScriptableObject> listOfRemovedParts = new List<ScriptableObject>();

        ScriptableObject[] removedThingies;
        bool toReturn = base.RemoveGraphNode(graphNode, out removedThingies);
        listOfRemovedParts.AddRange(removedThingies);

        // The payload is added only when the base graph actually removed the node; on failure just
        // the base parts are returned.
        if (toReturn == true)
        {
            LogicOrderGraphNode orderNode = graphNode as LogicOrderGraphNode;
            
            if(orderNode  != null)
            {                
                listOfRemovedParts.Add(orderNode.LogicOrder);
            }
            
            LogicEventVerifierGraphNode verifierNode = graphNode as LogicEventVerifierGraphNode;
            
            if(verifierNode  != null)
            {
                // If the node had no verifier assigned, this adds a null entry.
                listOfRemovedParts.Add(verifierNode.LogicEventVerifier);
            }
        }

        removedParts = listOfRemovedParts.ToArray();
        return toReturn;
    }

    public BaseLogicOrder GetLogicOrderByLOID(int LOID)
    {
        // ID 0 is never searched for and yields null straight away.
        if(LOID == 0)
        {
            return null;
        }

        // Returns the first order node whose order carries the ID. Nodes of other types and orders
        // left unassigned are skipped, and null comes back when nothing matches.
        foreach(BaseGraphNode node in NodesList)
        {
            LogicOrderGraphNode orderNode = node as LogicOrderGraphNode;
            
            if(orderNode  == null)
            {
                continue;
            }

            if(orderNode.LogicOrder != null && orderNode.LogicOrder.LogicOrderID == LOID)
            {
                return orderNode.LogicOrder;
            }
        }
        return null;
    }

    public override string GetGraphHelp()
    {
        return "Logic Graph:\n\nThis graph represents logic orders and how they are executed. Every path of this graph starts in EventVerifier. Logic orders can execute immediately or over time -> pay attention to single nodes helps accessible after clicking [?].";
    }

}

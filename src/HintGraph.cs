/*
 * Holds one hint node per scene and answers which in-game object or screen position to hint at
 * next for a given scene. A query finds the hint node whose scene ID matches and collects every
 * condition node from its condition graphs. It sorts them and takes the first one that has a
 * non-negative order index and is not yet fulfilled. The hint rule descriptor listing that
 * condition then supplies the hint. HintGraphQueryAdvanced also follows bridge descriptors from
 * scene to scene toward the scene that owns the condition. The graph accepts only hint nodes,
 * keeps no edges and cannot be saved or loaded.
 */
using System.Collections.Generic;

using UnityEngine;


/// <summary>
/// Graph designed to handle hint request based on set conditons.
/// </summary>
public class HintGraph : BaseGraph
    {

    #region public methods

    /// <summary>
    /// Help defining graph purpose.
    /// </summary>
    /// <returns></returns>
    public override string GetGraphHelp()
    {
        return "Hint Graph:\n\nThis Graph represent hint rules for each scene in game.";
    }
    /// <summary>
    /// Adds new graph position to graph, swallow warning if node is not hint graph node.
    /// </summary>
    /// <param name="graphNode"></param>
    public override void AddGraphNode(BaseGraphNode graphNode)
    {
        // A node of another type is refused with a warning and nothing is added; no exception is
        // thrown.
        if (!(graphNode is BaseHintGraphNode))
        {
            Debug.LogWarning("Hint Graph -> trying to add node of other type than BaseHintGraphNode!");
            return;
        }
        base.AddGraphNode(graphNode);
        
    }

    /// <summary>
    /// Does nothing since this graph doesnt need edges to work properly. Logs warning.
    /// </summary>
    /// <param name="graphEdge"></param>

    public override void AddGraphEdge(BaseGraphEdge graphEdge)
    {
        // Nothing is stored; the hint queries below never read edges.
        Debug.LogWarning("Hint graph -> trying to add edge  but Hint graph doesnt need them!");
    }

    /// <summary>
    /// Does nothing since this graph doesnt need edges to work properly. Logs warning.
    /// </summary>
    /// <param name="graphEdge"></param>
    /// <param name="removedParts"></param>
    /// <returns></returns>
    public override bool RemoveGraphEdge(BaseGraphEdge graphEdge, out ScriptableObject[] removedParts)
    {
        Debug.LogWarning("Hint graph -> trying to remove edge  but Hint graph doesnt need them!");

        // A null parts array and false tell the caller that nothing was removed.
        removedParts = null;
        return false;
    }
    /// <summary>
    /// Removes preexisting graph node, swallow warning if node is not hint graph node.
    /// </summary>
    /// <param name="graphNode"></param>
    /// <param name="removedParts"></param>
    /// <returns></returns>
    public override bool RemoveGraphNode(BaseGraphNode graphNode, out ScriptableObject[] removedParts)
    {
        // A non-hint node could never have been added by AddGraphNode, so nothing is removed and
        // false is returned.
        if (!(graphNode is BaseHintGraphNode))
        {
            Debug.LogWarning("Hint Graph -> trying to remove node of other type than BaseHintGraphNode!");
            removedParts = null;
            return false;
        }
        bool succ = base.RemoveGraphNode(graphNode, out removedParts);
        
        return succ;
    }

    protected override void InitialiseGraphPart()
    {
        base.InitialiseGraphPart();
    }

    #endregion

    #region private methods

    /// <summary>
    /// Finds the hint node defined for given scene.
    /// </summary>
    /// <param name="sceneNode"></param>
    /// <returns></returns>
    private HintGraphNode FindHintGraphNodeByScene(SceneDefinitionGraphNode sceneNode)
    {
        if (sceneNode == null)
        {
            return null;
        }
        // This is a linear scan in NodesList order: the first hint node whose scene ID equals the
        // given one wins, and nodes with no scene set are skipped.
        for(int i =0; i< NodesList.Count;i++)
        {
            HintGraphNode hintGraphNode = NodesList[i] as HintGraphNode;
            if(hintGraphNode == null)
            {
                continue;
            }
            if(hintGraphNode.SceneDefGraphNode == null)
            {
                continue;
            }
            if(hintGraphNode.SceneDefGraphNode.SceneID.Equals(sceneNode.SceneID))
            {
                return hintGraphNode;
            }
        }
        return null;
    }

    /// <summary>
    /// Get the first unfulfiled cond node from hint node.
    /// </summary>
    /// <param name="hintGraphNode"></param>
    /// <returns></returns>
    private ConditionGraphNode GetNextUnfulfiledCondNode(HintGraphNode hintGraphNode)
    {
        if(hintGraphNode == null)
        {
            return null;
        }

        // The conditions are gathered across all of the node's condition graphs; null graph slots,
        // as left by AddCondGraphSlot, are skipped.
        List<ConditionGraphNode> addedList = new List<ConditionGraphNode>();

        foreach(ConditionGraph condGraph in hintGraphNode.ConditionGraphs)
        {
            if(condGraph == null)
            {
                continue;
            }
            foreach(BaseGraphNode node in condGraph.NodesList)
            {
                ConditionGraphNode condNode = node as ConditionGraphNode;
                if(condNode != null)
                {
                    addedList.Add(condNode);
                }
            }
        }

        // The nodes are ordered by ConditionGraphNode's own comparison, so "first unfulfilled"
        // means first in that order, not first in graph order.
        addedList.Sort();

        for(int i =0; i<addedList.Count;i++)
        {
            // A negative order index takes a condition out of hinting altogether.
            if (addedList[i].ConditionOrderIndex < 0)
            {
                continue;
            }
            if(!addedList[i].ConditionFulfilled)
            {
                return addedList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Outs information about next step in Hint for given hint node and condition node.
    /// </summary>
    /// <param name="hintNode"></param>
    /// <param name="condGraphNode"></param>
    private void QueryRuleDescriptors(HintGraphNode hintNode, ConditionGraphNode condGraphNode,
        out bool isBridge, out SceneDefinitionGraphNode nextScene,
        out bool useFlatPos, out Vector2 flatPos,out BaseLayerComponent nextHintCompoennt)
    {
        // Every output gets a default first, so a missing node, a missing condition or no matching
        // descriptor yields no bridge, no scene, no flat position and no object.
        isBridge = false;
        nextScene = null;
        useFlatPos = false;
        flatPos = Vector2.zero;
        nextHintCompoennt = null;
        if(hintNode == null)
        {
            return;
        }
        if(condGraphNode == null)
        {
            return;
        }
        // The loop does not stop at a match, so when several descriptors list the condition, the
        // last one in the list supplies every value.
        foreach(HintRuleDescriptor descriptor in hintNode.HintRuleDescriptors)
        {
            if(descriptor.ConditionNodes.Contains(condGraphNode))
            {
                isBridge = descriptor.IsBridge;
                nextScene = descriptor.BridgeToGraphNode;
                useFlatPos = descriptor.UseFlatPosition; 
                flatPos = descriptor.InGamePosition;
                nextHintCompoennt = descriptor.IngameObject;
            }
        }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Works like HintGraphQuery but also walks bridge rules toward the scene that owns the next
    /// condition. It reports the number of hops, the hint target from the starting scene's
    /// descriptor, and the last main-screen scene met along the way.
    /// </summary>
    public void HintGraphQueryAdvanced(SceneDefinitionGraphNode sceneNode,out int hopNumber,out BaseLayerComponent nextHintComponent,out bool useFlatPos,out Vector2 flatPos,out SceneDefinitionGraphNode lastMainScreenInPath)
    {

        hopNumber = 0;
        nextHintComponent = null;
        // useFlatPos starts false and keeps that value when the method returns early: no scene, no
        // hint node, nothing unfulfilled, or a condition with no scene. Otherwise
        // QueryRuleDescriptors overwrites it.
        useFlatPos = false;
        flatPos = Vector2.zero;
        lastMainScreenInPath = null;

        if(sceneNode == null)
        {
            return;
        }

        // The starting scene counts as the last main screen only if it is one itself.
        lastMainScreenInPath = (sceneNode.IsMainScreen) ? sceneNode : null;

        SceneDefinitionGraphNode currScene = sceneNode;
        HintGraphNode startingHintNode = FindHintGraphNodeByScene(sceneNode);
        if(startingHintNode == null)
        {
            Debug.LogWarning("Query Hint Graph:" + GraphName + " Node not uimplemented:" + sceneNode.SceneID);
            return;
        }

        ConditionGraphNode firstNode = GetNextUnfulfiledCondNode(startingHintNode);
        if(firstNode == null)
        {
            return;
        }
        if(firstNode.SceneGraphNode == null)
        {
            return;
        }

        bool isBridge;
        SceneDefinitionGraphNode nextScene;

        // Only this first query fills the hint outputs; later hops write into throwaway variables,
        // so the object and position always come from the starting scene's descriptor.
        QueryRuleDescriptors(startingHintNode, firstNode, out isBridge, out nextScene, out useFlatPos, out flatPos, out nextHintComponent);

        // Bridges are walked while the current scene differs from the condition's scene. Example:
        // start at A, the condition belongs to C, A's rule bridges to B and B's bridges to C. The
        // first pass moves to B (hop 1) and reads B's rule; the next moves to C (hop 2) and reads
        // C's rule. The loop then ends because C's rule is not a bridge, or because the current
        // scene now compares equal to C, leaving hopNumber at 2. If the start already is the
        // condition's scene, no hop happens.
        while (isBridge && (nextScene != null && currScene.CompareTo(firstNode.SceneGraphNode) != 0))
        {
            if (nextScene != null && nextScene.IsMainScreen)
            {
                lastMainScreenInPath = nextScene;
            }
            
            currScene = nextScene;

            // A scene with no hint node ends the walk before the hop is counted, though currScene
            // has already moved to it.
            HintGraphNode currentHintNode = FindHintGraphNodeByScene(nextScene);
            if(currentHintNode == null)
            {
                break;
            }

            hopNumber++;
            // The 50-hop cap ends walks through bridge cycles such as A to B to A, which would
            // otherwise never reach the condition's scene.
            if(hopNumber >= 50)
            {
                break;
            }
            
            bool dummyBool;
            Vector2 dummyV2;
            BaseLayerComponent dummyLayerComp;
            // The same condition node is looked up in each scene's descriptors, so every scene on
            // the path must list it in a bridging rule for the walk to go on.
            QueryRuleDescriptors(currentHintNode, firstNode, out isBridge, out nextScene, out dummyBool, out dummyV2, out dummyLayerComp);

            if (nextScene != null && nextScene.IsMainScreen)
            {
                lastMainScreenInPath = nextScene;
            }
        }
    }


    /// <summary>
    /// Out info about next ingame hint to render.
    /// </summary>
    /// <returns></returns>
    public BaseLayerComponent HintGraphQuery(SceneDefinitionGraphNode sceneNode, out bool useFlatPos, out Vector2 flatPos)
    {
        useFlatPos = false;
        flatPos = Vector2.zero;
        
        if(sceneNode == null)
        {
            return null;
        }

        // This is the same lookup as FindHintGraphNodeByScene: first match by scene ID in
        // NodesList order.
        HintGraphNode foundNode = null;
        for(int i =0; i< NodesList.Count;i++)
        {
            HintGraphNode hintNode = NodesList[i] as HintGraphNode;
            if(hintNode == null)
            {
                continue;
            }
            if(hintNode.SceneDefGraphNode == null)
            {
                continue;
            }
            if (hintNode.SceneDefGraphNode.SceneID.Equals(sceneNode.SceneID))
            {
                foundNode = hintNode;
                break;
            }
        }

        if(foundNode == null)
        {
            Debug.LogWarning("Query Hint Graph:" + GraphName + " Node not uimplemented:" + sceneNode.SceneID);
            return null;
        }

        List<ConditionGraphNode> addedList = new List<ConditionGraphNode>();

        foreach(ConditionGraph condGraph in foundNode.ConditionGraphs)
        {
            if(condGraph == null)
            {
                continue;
            }
            foreach(BaseGraphNode node in condGraph.NodesList)
            {
                ConditionGraphNode condNode = node as ConditionGraphNode;
                if(condNode != null)
                {
                    addedList.Add(condNode);
                }
            }
        }

        // The same ordering and skip rules apply as in GetNextUnfulfiledCondNode.
        addedList.Sort();

        ConditionGraphNode findingCondNode = null;
        for(int i =0; i<addedList.Count;i++)
        {
            if (addedList[i].ConditionOrderIndex < 0)
            {
                continue;
            }

            if(!addedList[i].ConditionFulfilled)
            {
                findingCondNode = addedList[i];
                break;
            }
        }
        if(findingCondNode == null)
        {
            return null;
        }

        // Unlike QueryRuleDescriptors, the first descriptor listing the condition decides here,
        // and bridge settings are ignored. A flat position returns null with flatPos set;
        // otherwise the descriptor's object is returned, which may itself be null.
        foreach(HintRuleDescriptor descriptor in foundNode.HintRuleDescriptors)
        {
            if(descriptor.ConditionNodes.Contains(findingCondNode))
            {
                if(descriptor.UseFlatPosition)
                {
                    useFlatPos = true;
                    flatPos = descriptor.InGamePosition;
                    return null;
                }
                else
                {
                    return descriptor.IngameObject;
                }
            }
        }


        return null;
    }
    #endregion

    /// <summary>
    /// Loading only logs an error and leaves the graph unchanged.
    /// </summary>
    public override void LoadObjectFromSavedData(string data)
    {
        Debug.LogError("Hint Graph cannot be loaded, because cannot be saved.");
        
    }

    /// <summary>
    /// Null is returned, so there is never any data to store.
    /// </summary>
    public override string GetObjectDataForSaving()
    {
        Debug.LogError("Hint Graph cannot be saved.");
        return null;

    }
}

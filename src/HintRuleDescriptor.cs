/*
 * Serializable data for one hint rule: the condition nodes it covers, and what to hint when one of
 * them is next. That can be an in-game object, a flat screen position when UseFlatPosition is set,
 * or, when IsBridge is set, another scene node to move on to. HintGraph reads these fields, and
 * HintGraphNode edits ConditionNodes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data for one hint rule descriptor, represents objects that should be rendered as hint, position for hint
/// </summary>
[Serializable]
public class HintRuleDescriptor {

    [SerializeField]
    private BaseLayerComponent _ingameObject;

    [SerializeField]
    private bool _useFlatPosition;

    [SerializeField]
    private Vector2 _ingamePosition;

    [SerializeField]
    private bool _IsBridge;

    [SerializeField]
    private SceneDefinitionGraph _bridgeToGraph;

    [SerializeField]
    private SceneDefinitionGraphNode _bridgeToGraphNode;


    [SerializeField]
    private string _ruleName = "RuleName";

    [SerializeField]
    private List<ConditionGraphNode> _conditionNodes = new List<ConditionGraphNode>();


    /// <summary>
    /// name of the hint rule descriptor
    /// </summary>
    public string RuleName
    {
        // A null name read back from serialization becomes empty, and the setter ignores null, so
        // RuleName never returns null.
        get { if (_ruleName == null) { _ruleName = String.Empty; }  return _ruleName; }
        set {
            if (value == null)
            {
                return;
            }
            _ruleName = value; }
    }

    /// <summary>
    /// Object in game which should be used as hint rule.
    /// </summary>
    public BaseLayerComponent IngameObject
    {
        get { return _ingameObject; }
        set { _ingameObject = value; }
    }

    /// <summary>
    /// Condition in condtion graph nodes and time where hint should be rendered.
    /// </summary>
    public List<ConditionGraphNode> ConditionNodes
    {
        get {
            if (_conditionNodes == null)
            {
                // Replacing null here keeps ConditionNodes non-null for the Contains checks in
                // HintGraph.
                _conditionNodes = new List<ConditionGraphNode>();
            }
            return _conditionNodes; }
        set { _conditionNodes = value; }
    }

    /// <summary>
    /// Determins if position for rendered hint is stored as flat pos.
    /// </summary>
    public bool UseFlatPosition
    {
        // HintGraph.HintGraphQuery checks this before IngameObject: when it is true the object is
        // not returned, only InGamePosition.
        get { return _useFlatPosition; }
        set { _useFlatPosition = value; }
    }

    /// <summary>
    /// Hint in game position
    /// </summary>
    public Vector2 InGamePosition
    {
        get { return _ingamePosition; }
        set { _ingamePosition = value; }
    }

    /// <summary>
    /// Scene grpah node to which bridge should go.
    /// </summary>
    public SceneDefinitionGraphNode BridgeToGraphNode
    {
        get { return _bridgeToGraphNode; }
        set { _bridgeToGraphNode = value; }
    }

    /// <summary>
    /// Scene graph to which bridge go.
    /// </summary>
    public SceneDefinitionGraph BridgeToGraph
    {
        get { return _bridgeToGraph; }
        set { _bridgeToGraph = value; }
    }

    /// <summary>
    ///  Dermins if hint should be bridging. 
    /// </summary>
    public bool IsBridge
    {
        get { return _IsBridge; }
        set { _IsBridge = value; }
    }



}

// Builds scenes in code the way a Unity scene holds them: template (prefab) trees of layer components
// with their logic graphs, and the managers the scripts look up. Used by the start program and the tests.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SceneBuilder
{
    /// <summary>A template (prefab) layer component with its ID, size and centre coordinate in its parent.</summary>
    public static T Template<T>(string id, float width, float height, float x, float y, params BaseLayerComponent[] children) where T : BaseLayerComponent
    {
        T component = Host.NewAsset(id, typeof(T)).GetComponent<T>();
        component.ArchitectureComponentID = id;
        component.LayerComponentSize = new Vector2(width, height);
        component.LayerComponentCoord = new Vector2(x, y);
        if (children.Length > 0) component.LayerSystemCache.AddComponentsToThisLayer(new List<BaseLayerComponent>(children));
        return component;
    }

    /// <summary>Adds a child template to a parent template's layer system.</summary>
    public static void AddChild(BaseLayerComponent parent, BaseLayerComponent child)
    {
        parent.LayerSystemCache.AddComponentsToThisLayer(new List<BaseLayerComponent> { child });
    }

    /// <summary>The managers of a scene; GameVisualisationManager shows the root template's tree on start.</summary>
    public static GameVisualisationManager Managers(BaseLayerComponent root)
    {
        GameVisualisationManager gvm = new GameObject("GameVisualisationManager").AddComponent<GameVisualisationManager>();
        gvm.LayerSystemVisualiseOnStart = root.LayerSystemCache;
        new GameObject("ComponentManager").AddComponent<ComponentManager>();
        new GameObject("ProfileManager").AddComponent<ProfileManager>();
        new GameObject("InputManager").AddComponent<InputManager>();
        return gvm;
    }

    /// <summary>A logic graph added to the object's logic.</summary>
    public static LogicGraph Graph(BaseArchitectureComponent owner, string name)
    {
        LogicGraph graph = ScriptableObject.CreateInstance<LogicGraph>();
        graph.GraphName = name;
        (owner.ArchitectureComponentLogic as GraphicArchitectureComponentLogic).LogicGraphs.Add(graph);
        return graph;
    }

    public static LogicEventVerifierGraphNode Verifier(LogicGraph graph, BaseGUILogicEventVerifier verifier)
    {
        LogicEventVerifierGraphNode node = ScriptableObject.CreateInstance<LogicEventVerifierGraphNode>();
        node.LogicEventVerifier = verifier;
        graph.AddGraphNode(node);
        return node;
    }

    public static LogicOrderGraphNode Order(LogicGraph graph, BaseGUILogicOrder order)
    {
        LogicOrderGraphNode node = ScriptableObject.CreateInstance<LogicOrderGraphNode>();
        node.LogicOrder = order;
        graph.AddGraphNode(node);
        return node;
    }

    /// <summary>A graph on the object where the verifier starts the orders one after another, each by the S0 of the one before.</summary>
    public static LogicOrderGraphNode[] On(BaseArchitectureComponent owner, BaseGUILogicEventVerifier verifier, params BaseGUILogicOrder[] chain)
    {
        LogicGraph graph = Graph(owner, owner.ArchitectureComponentID + verifier.GetType().Name);
        BaseLogicGraphNode last = Verifier(graph, verifier);
        LogicOrderGraphNode[] nodes = new LogicOrderGraphNode[chain.Length];
        for (int i = 0; i < chain.Length; i++)
        {
            nodes[i] = Order(graph, chain[i]);
            Link(graph, last, NodeSlotsFlags.S0, nodes[i]);
            last = nodes[i];
        }
        return nodes;
    }

    /// <summary>Joins an out slot of one node to an in slot of the next.</summary>
    public static void Link(LogicGraph graph, BaseLogicGraphNode from, NodeSlotsFlags outSlot, BaseLogicGraphNode to, NodeSlotsFlags inSlot = NodeSlotsFlags.S0)
    {
        LogicGraphEdge edge = ScriptableObject.CreateInstance<LogicGraphEdge>();
        if (!edge.EdgeSetup(from, false, outSlot, to, true, inSlot)) throw new ArgumentException("edge not allowed: " + outSlot + " -> " + inSlot);
        graph.AddGraphEdge(edge);
    }

    public static T Make<T>(Action<T> setup) where T : ScriptableObject
    {
        T made = ScriptableObject.CreateInstance<T>();
        setup(made);
        return made;
    }

    public static MouseClickEventVerifier LeftClick()
    {
        return Make<MouseClickEventVerifier>(v => v.AcceptLeftClick = true);
    }

    public static SignalEventVerifier Signal(string signal)
    {
        return Make<SignalEventVerifier>(v => v.SignalString = signal);
    }

    public static DebugLogicOrder Print(string message)
    {
        return Make<DebugLogicOrder>(o => o.DebugMessage = message);
    }
}

using UnityEngine;

public class InvokeHintLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private HintGraph _hintGraph;

    [SerializeField]
    private SceneDefinitionGraph _sceneDefinitionGraph;

    [SerializeField]
    private HintJumpsComponent _hintJumpComponent;

    [SerializeField]
    private string _globalParticleName = string.Empty;

    [SerializeField]
    private string _hintSound = string.Empty;

    [SerializeField]
    private int _MinHopsToJump = 2;

/// <summary>
/// Gets or sets the scene definition graph.
/// </summary>
/// <value>
/// The scene definition graph.
/// </value>		
    public SceneDefinitionGraph SceneDefinitionGraph
    {
        get { return _sceneDefinitionGraph; }
        set { _sceneDefinitionGraph = value; }
    }
/// <summary>
/// Gets or sets the hint graph.
/// </summary>
/// <value>
/// The hint graph.
/// </value>		
    public HintGraph HintGraph
    {
        get { return _hintGraph; }
        set { _hintGraph = value; }
    }

/// <summary>
/// Gets or sets the name of the global particle.
/// </summary>
/// <value>
/// The name of the global particle.
/// </value>		
    public string GlobalParticleName
    {
        get { return _globalParticleName; }
        set
        {
            if (value == null)
                return;

            _globalParticleName = value;
        }
    }
/// <summary>
/// Gets or sets the hints sound.
/// </summary>
/// <value>
/// The hints sound.
/// </value>		
    public string HintSound
    {
        get { return _hintSound; }
        set
        {
            if (value == null)
                return;

            _hintSound = value;
        }
    }
/// <summary>
/// Gets or sets the hints jump component.
/// </summary>
/// <value>
/// The hints jump component.
/// </value>		
    public HintJumpsComponent  HintJumpComponent
    {
        get { return _hintJumpComponent; }
        set { _hintJumpComponent = value; }
    }

/// <summary>
/// Gets or sets the min jump count.
/// </summary>
/// <value>
/// The min jump count.
/// </value>		
    public int MinHopsToJump
    {
        get { return _MinHopsToJump; }
        set { _MinHopsToJump = Mathf.Max(0,value); }
    }

/// <summary>
/// Gets the preffered GUI SIze.
/// </summary>
/// <value>
/// The preffered GUI SIze.
/// </value>		
    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 140); }
    }

/// <summary>
/// Gets the color of the node.
/// </summary>
/// <value>
/// The color of the node.
/// </value>		
    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.InvokeHintLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return  "Invoke Hint\n" +
                "General: \n" +
                "GUI: .\n" +
                "LODuration: Immediately.\n" +
                "SlotsOut: S0 always.";
    }

/// <summary>
/// Starts the order execution.
/// </summary>
/// <param name="timeStart">The time start.</param>
/// <param name="signalINFlags">The signal i n flags.</param>
/// <param name="logic">The logic.</param>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (SceneDefinitionGraph == null) return;
        if (HintGraph == null) return;
        if (string.IsNullOrEmpty(GlobalParticleName)) return;
        if (HintJumpComponent == null) return;

        int distance;
        BaseLayerComponent visibleNode;
        bool forcedNeutralize;
        Vector2 forcedVisiblePosition;
        SceneDefinitionGraphNode forcedDestinationSDGNode;
        HintGraph.HintGraphQueryAdvanced(      
            SceneDefinitionGraph.CurrentSceneDefinitionNode,
            out distance,
            out visibleNode,
            out forcedNeutralize,
            out forcedVisiblePosition,
            out forcedDestinationSDGNode                        
            );

        if (distance >= MinHopsToJump)
        {
            BaseGameComponent baseGameComponent;
            if (!ComponentManager.RetrieveBaseGameComponent(
                HintJumpComponent.ArchitectureComponentID,
                out baseGameComponent))
                return;

            HintJumpsComponent targetComponent = baseGameComponent as HintJumpsComponent;
            if (targetComponent == null) return;

            HintJumpsComponentLogic logic2 = targetComponent.ArchitectureComponentLogic as HintJumpsComponentLogic;
            if (logic2 == null) return;

            Vector2 position;
            bool success = logic2.Show(forcedDestinationSDGNode, out position);
            if (success)
            {
                MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(GlobalParticleName, (Vector3)position);
                AudioManager.PlaySound(HintSound);
            }
        }
        else
        {
            if (forcedNeutralize)
            {
                //Show particle on given location
                MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(GlobalParticleName,
                    (Vector3)forcedVisiblePosition);
                AudioManager.PlaySound(HintSound);
            }
            else
            {
                if (visibleNode == null) return;

                //Show particle over the node
                MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(GlobalParticleName,
                    visibleNode);
                AudioManager.PlaySound(HintSound);
            }
        }
    }

/// <summary>
/// Orders the execution finish.
/// </summary>
/// <returns>
/// All available flags to be fired
/// </returns>
    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }

/// <summary>
/// Initialises the logic order.
/// </summary>
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
        OrderDuration = 0; //immediately
    }

/// <summary>
/// Makes the copy of logic order.
/// </summary>
/// <returns>
/// Made copy of stored logic order.
/// </returns>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        InvokeHintLogicOrder copy = ScriptableObject.CreateInstance<InvokeHintLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;

        copy.GlobalParticleName = GlobalParticleName;
        copy.HintGraph = HintGraph;
        copy.SceneDefinitionGraph = SceneDefinitionGraph;
        copy.HintSound = HintSound;
        copy.HintJumpComponent = HintJumpComponent;
        copy.MinHopsToJump = MinHopsToJump;

        return copy;
    }

    public override string ToString()
    {
        return "Invoke Hint";
    }
}

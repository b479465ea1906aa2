using UnityEngine;

public class LoadUnitySceneLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private string _sceneToLoad = string.Empty;

/// <summary>
/// Gets or sets the scene to load.
/// </summary>
/// <value>
/// The scene to load.
/// </value>		
    public string SceneToLoad
    {
        get { return _sceneToLoad; }
        set
        {
            if (value == null)
                return;
            _sceneToLoad = value;
        }
    }

/// <summary>
/// Gets the preffered GUI SIze.
/// </summary>
/// <value>
/// The preffered GUI SIze.
/// </value>		
    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 90); }
    }

/// <summary>
/// Gets the color of the node.
/// </summary>
/// <value>
/// The color of the node.
/// </value>		
    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.UnitySceneLoadLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return "Unity Scene Load\n" +
               "General: Loads specified unity scene.\n" +
               "GUI: Scene to Load-Name of the scene which to load.\n" +
               "LODuration: Immediately.\n" +
               "SlotsOut: S0 but object will probably be destroyed.";
    }

/// <summary>
/// Starts the order execution.
/// </summary>
/// <param name="timeStart">The time start.</param>
/// <param name="signalINFlags">The signal i n flags.</param>
/// <param name="logic">The logic.</param>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        Handheld.StartActivityIndicator();
        Application.LoadLevel(SceneToLoad);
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
        LoadUnitySceneLogicOrder copy = ScriptableObject.CreateInstance<LoadUnitySceneLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;

        copy.SceneToLoad = SceneToLoad;

        return copy;
    }

    public override string ToString()
    {
        return "Load Unity Scene";
    }
}

using UnityEngine;

/// <summary>
/// Mouse input manipulator logic order
/// </summary>
public class MouseInputSetLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private bool _enableMouseInput = true;

    [SerializeField]
    private bool _setDefaultCursorWhenDisablingMouseInput = true;

 /// <summary>
/// Gets or sets a value indicating whether [set default cursor when disabling mouse input].
/// </summary>
/// <value>
///   <c>true</c> if [set default cursor when disabling mouse input]; otherwise, <c>false</c>.
/// </value>		
    public bool SetDefaultCursorWhenDisablingMouseInput
    {
        get { return _setDefaultCursorWhenDisablingMouseInput; }
        set { _setDefaultCursorWhenDisablingMouseInput = value; }
    }

/// <summary>
/// Gets or sets a value indicating whether [enable mouse input].
/// </summary>
/// <value>
///   <c>true</c> if [enable mouse input]; otherwise, <c>false</c>.
/// </value>		
    public bool EnableMouseInput
    {
        get { return _enableMouseInput; }
        set { _enableMouseInput = value; }
    }

/// <summary>
/// Gets the preffered GUI SIze.
/// </summary>
/// <value>
/// The preffered GUI SIze.
/// </value>		
    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(245, 80); }
    }

/// <summary>
/// Gets the color of the node.
/// </summary>
/// <value>
/// The color of the node.
/// </value>		
    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.MouseInputSetLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return "Mouse Input Set\n" +
               "General: Can activate or deactivate mouse input in VisualisationManager.\n" +
               "GUI: EnableMouseInput- what to do with mouse input.\n" +
               "LODuration: Immediately.\n" +
               "SlotsOut: S0-Always.";
    }

/// <summary>
/// Starts the order execution.
/// </summary>
/// <param name="timeStart">The time start.</param>
/// <param name="signalINFlags">The signal i n flags.</param>
/// <param name="logic">The logic.</param>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        //Set Input
        MonoSingleton<GameVisualisationManager>.Instance.MouseInputEnabled = EnableMouseInput;

        if (!EnableMouseInput && SetDefaultCursorWhenDisablingMouseInput)
        {
            MonoSingleton<CursorManager>.Instance.ShowCursor(
                MonoSingleton<CursorManager>.Instance.DefaultCursorID, false);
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
        MouseInputSetLogicOrder copy = ScriptableObject.CreateInstance<MouseInputSetLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;

        copy.OrderDuration = OrderDuration;
        copy.EnableMouseInput = EnableMouseInput;
        copy.SetDefaultCursorWhenDisablingMouseInput = SetDefaultCursorWhenDisablingMouseInput;

        return copy;
    }

    public override string ToString()
    {
        return "Mouse Input Set";
    }
}

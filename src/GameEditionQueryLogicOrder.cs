using UnityEngine;

public class GameEditionQueryLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private GameEditionEnum _editionQuery = GameEditionEnum.CollectorsEdition;

    private NodeSlotsFlags _result = NodeSlotsFlags.S1;

    public GameEditionEnum EditionQuery
    {
        get { return _editionQuery; }
        set { _editionQuery = value; }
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
        get { return LogicGraphColorConstants.ProfileDifficultySetFlagQueryLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return  "GameEdition Query\n" +
                "General: Asks for game edition\n" +
                "GUI: .\n" +
                "LODuration: Immediately.\n" +
                "SlotsOut: S0 True S1 False.";
    }

/// <summary>
/// Starts the order execution.
/// </summary>
/// <param name="timeStart">The time start.</param>
/// <param name="signalINFlags">The signal i n flags.</param>
/// <param name="logic">The logic.</param>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (MonoSingleton<ProfileManager>.Instance.GameEdition == EditionQuery)
            _result = NodeSlotsFlags.S0;
        else
            _result = NodeSlotsFlags.S1;
    }

/// <summary>
/// Orders the execution finish.
/// </summary>
/// <returns>
/// All available flags to be fired
/// </returns>
    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return _result;
    }

/// <summary>
/// Initialises the logic order.
/// </summary>
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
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
        GameEditionQueryLogicOrder copy = ScriptableObject.CreateInstance<GameEditionQueryLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;

        copy.EditionQuery = EditionQuery;

        return copy;
    }

    public override string ToString()
    {
        return "GameEdition Query";
    }
}

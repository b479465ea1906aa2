using UnityEngine;

public class MatchMinigameControlLogicOrder : BaseGUILogicOrder
{
	#region Exposed parameters

	/// <summary>
	/// The match minigame comp.
	/// </summary>
	[SerializeField]
	private MatchMinigameComponent _matchMinigameComp;

	/// <summary>
	/// The match minigame action.
	/// </summary>
	[SerializeField]
	private MatchMinigameActionEnum _matchMinigameAction;

	#endregion

	#region proterties

	/// <summary>
	/// Gets or sets the match minigame comp.
	/// </summary>
	/// <value>The match minigame comp.</value>
	public MatchMinigameComponent MatchMinigameComp
	{
		get
		{
			return _matchMinigameComp;
		}
		set
		{
			_matchMinigameComp = value;
		}
	}

	/// <summary>
	/// Gets or sets the match action.
	/// </summary>
	/// <value>The match action.</value>
	public MatchMinigameActionEnum MatchAction
	{
		get
		{
			return _matchMinigameAction;
		}
		set
		{
			_matchMinigameAction = value;
		}
	}

	/// <summary>
	/// Gets the prefferd GUI sise.
	/// </summary>
	/// <value>The prefferd GUI sise.</value>
	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(250, 90);
		}
	}

	/// <summary>
	/// Gets the color of the node.
	/// </summary>
	/// <value>The color of the node.</value>
	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.MatchMinigameActionOrderColor;
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// Gets the help string.
	/// </summary>
	/// <returns>The help string.</returns>
	public override string GetHelpString()
	{
		return "Match Minigame action." +
			"\nGeneral: ." +
			"\nGUI: ." +
			"\nLODuration: Immediately." +
			"\nSlotsOut: S0-allways.";
	}

	/// <summary>
	/// Ons the order execution start and allows for delayed logic excecution finish time calculation.
	/// </summary>
	/// <param name="timeStart">Time start.</param>
	/// <param name="signalINFlags">Signal in flags.</param>
	/// <param name="logic">Logic.</param>
	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		if (MatchMinigameComp == null)
		{
			return;
		}

		if (logic == null)
		{
			return;
		}

		BaseGameComponent tmpComponent = null;

		if (!ComponentManager.RetrieveBaseGameComponent(MatchMinigameComp.ArchitectureComponentID, out tmpComponent))
		{
			return;
		}

		var tmpBassicLogic = tmpComponent as MatchMinigameComponent;

		if (tmpBassicLogic == null)
		{
			return;
		}

		MatchMinigameComponentLogic tmpLogic = tmpBassicLogic.ArchitectureComponentLogic as MatchMinigameComponentLogic;

		if (tmpLogic == null)
		{
			return;
		}

		//determine what ation to do and do it.... 
		switch (MatchAction)
		{
		case MatchMinigameActionEnum.ObjectClick:
			tmpLogic.ObjectClickAction(logic.ArchitectureComponentID);
			break;
		case MatchMinigameActionEnum.SkipMinigame:
			tmpLogic.SkipMinigameGame();
			break;
		default:
			Debug.LogError("Not all  MatchMinigameControlLogicOrder in Sum15MinigameControlLogicOrder are implemented!");
			break;
		}
	}

	/// <summary>
	/// Ons the order execution finish.
	/// </summary>
	/// <returns>The order execution finish.</returns>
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

		OrderDuration = 0f;
	}

	/// <summary>
	/// Makes the copy of logic order.
	/// </summary>
	/// <returns>The copy of logic order.</returns>
	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		var copy = ScriptableObject.CreateInstance<MatchMinigameControlLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;
		copy.MatchMinigameComp = this.MatchMinigameComp;
		copy.MatchAction = this.MatchAction;
		return copy;
	}

	/// <summary>
	/// To the string.
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString()
	{
		return "Match Minigame Action";
	}
	#endregion
}

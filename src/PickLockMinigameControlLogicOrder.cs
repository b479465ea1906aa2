using UnityEngine;

public class PickLockMinigameControlLogicOrder : BaseGUILogicOrder
{
	#region Exposed parameters

	/// <summary>
	/// The pick lock minigame comp.
	/// </summary>
	[SerializeField]
	private PickLockGameComponent _pickLockMinigameComp;

	/// <summary>
	/// The pick lock minigame action.
	/// </summary>
	[SerializeField]
	private PickLockObjectActionEnum _pickLockAction;

	#endregion

	#region proterties

	/// <summary>
	/// Gets or sets the pick lock minigame comp.
	/// </summary>
	/// <value>The pick lock minigame comp.</value>
	public PickLockGameComponent PickLockMinigameComp
	{
		get
		{
			return _pickLockMinigameComp;
		}
		set
		{
			_pickLockMinigameComp = value;
		}
	}

	/// <summary>
	/// Gets or sets the pick lock action.
	/// </summary>
	/// <value>The pick lock action.</value>
	public PickLockObjectActionEnum PickLockAction
	{
		get
		{
			return _pickLockAction;
		}
		set
		{
			_pickLockAction = value;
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
			return LogicGraphColorConstants.PickLockMinigameActionOrderColor;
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
		return "PickLock Minigame action." +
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
		if (PickLockMinigameComp == null)
		{
			return;
		}

		if (logic == null)
		{
			return;
		}

		BaseGameComponent tmpComponent = null;

		if (!ComponentManager.RetrieveBaseGameComponent(PickLockMinigameComp.ArchitectureComponentID, out tmpComponent))
		{
			return;
		}

		var tmpBassicLogic = tmpComponent as PickLockGameComponent;

		if (tmpBassicLogic == null)
		{
			return;
		}

		PickLockComponentLogic tmpLogic = tmpBassicLogic.ArchitectureComponentLogic as PickLockComponentLogic;

		if (tmpLogic == null)
		{
			return;
		}

		//determine what ation to do and do it.... 
		switch (PickLockAction)
		{
		case PickLockObjectActionEnum.CylinderClick:
			tmpLogic.CylinderClick(logic.ArchitectureComponentID);
			break;
		case PickLockObjectActionEnum.Skip:
			tmpLogic.SkipMinigameGame();
			break;
		default:
			Debug.LogError("Not all  PickLockObjectActionEnum in PickLockMinigameControlLogicOrder are implemented!");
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
		var copy = ScriptableObject.CreateInstance<PickLockMinigameControlLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;
		copy.PickLockMinigameComp = this.PickLockMinigameComp;
		copy.PickLockAction = this.PickLockAction;
		return copy;
	}

	/// <summary>
	/// To the string.
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString()
	{
		return "PickLock Minigame Action";
	}
	#endregion
}

using UnityEngine;

/// <summary>
/// The padlock control logic order.
/// </summary>
public class PadlockControlLogicOrder : BaseGUILogicOrder
{
	#region Exposed parameters

	/// <summary>
	/// The padlock game component.
	/// </summary>
	[SerializeField]
	private PadlockGameComponent _padlockGameComponent;

	/// <summary>
	/// The padlock action.
	/// </summary>
	[SerializeField]
	private PadlockActionEnum _padlockAction;

	/// <summary>
	/// The override time.
	/// </summary>
	[SerializeField]
	private bool _overideTime;

	/// <summary>
	/// The overriden time value.
	/// </summary>
	[SerializeField]
	private float _overridenTimeValue;

	#endregion

	#region Propertyes

	/// <summary>
	/// Gets or sets the padlock component.
	/// </summary>
	public PadlockGameComponent PadlockGameComponent
	{
		get
		{
			return _padlockGameComponent;
		}
		set
		{
			_padlockGameComponent = value;
		}
	}

	/// <summary>
	/// Gets or sets the padlock action.
	/// </summary>
	public PadlockActionEnum PadlockAction
	{
		get
		{
			return _padlockAction;
		}
		set
		{
			_padlockAction = value;
		}
	}

	/// <summary>
	/// Gets or sets the overriden time value.
	/// </summary>
	public float OverridenTimeValue
	{
		get
		{
			return _overridenTimeValue;
		}
		set
		{
			_overridenTimeValue = Mathf.Max(0f, value);
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="PadlockControlLogicOrder"/> override time.
	/// </summary>
	public bool OverrideTime
	{
		get
		{
			return _overideTime;
		}
		set
		{
			_overideTime = value;
		}
	}

	/// <summary>
	/// Gets the prefferd GUI sise.
	/// </summary>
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
	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.PadlockActionOrderColor;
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
		return "Padlock action." +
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
		if (PadlockGameComponent == null)
		{
			return;
		}

		if (logic == null)
		{
			return;
		}

		BaseGameComponent tmpComponent = null;

		if (!ComponentManager.RetrieveBaseGameComponent(PadlockGameComponent.ArchitectureComponentID, out tmpComponent))
		{
			return;
		}

		var tmpBassicLogic = tmpComponent as PadlockGameComponent;

		if (tmpBassicLogic == null)
		{
			return;
		}

		PadlockComponentLogic tmpLogic = tmpBassicLogic.ArchitectureComponentLogic as PadlockComponentLogic;

		if (tmpLogic == null)
		{
			return;
		}

		//determine what ation to do and do it.... 
		switch (PadlockAction)
		{
		case PadlockActionEnum.Item1Click:
			tmpLogic.ItemClickByIndex(0, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item2Click:
			tmpLogic.ItemClickByIndex(1, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item3Click:
			tmpLogic.ItemClickByIndex(2, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item4Click:
			tmpLogic.ItemClickByIndex(3, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item5Click:
			tmpLogic.ItemClickByIndex(4, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item6Click:
			tmpLogic.ItemClickByIndex(5, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item7Click:
			tmpLogic.ItemClickByIndex(6, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item8Click:
			tmpLogic.ItemClickByIndex(7, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item9Click:
			tmpLogic.ItemClickByIndex(8, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item10Click:
			tmpLogic.ItemClickByIndex(9, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item11Click:
			tmpLogic.ItemClickByIndex(10, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item12Click:
			tmpLogic.ItemClickByIndex(11, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item13Click:
			tmpLogic.ItemClickByIndex(12, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item14Click:
			tmpLogic.ItemClickByIndex(13, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item15Click:
			tmpLogic.ItemClickByIndex(14, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.Item16Click:
			tmpLogic.ItemClickByIndex(15, OverrideTime ? OverridenTimeValue : tmpLogic.ItemAnimationTime);
			break;
		case PadlockActionEnum.SkipGame:
			tmpLogic.SkipMinigameGame();
			break;
		default:
			Debug.LogError("Not all  PadlockAction in PadlockControlLogicOrder are implemented!");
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
		var copy = ScriptableObject.CreateInstance<PadlockControlLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;
		copy.PadlockGameComponent = this.PadlockGameComponent;
		copy.PadlockAction = this.PadlockAction;
		copy.OverrideTime = this.OverrideTime;
		copy.OverridenTimeValue = this.OverridenTimeValue;

		return copy;
	}

	/// <summary>
	/// To the string.
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString()
	{
		return "Padlock Action";
	}
	#endregion
}

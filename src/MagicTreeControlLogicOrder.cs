using UnityEngine;

/// <summary>
/// The magic tree control logic order.
/// </summary>
public class MagicTreeControlLogicOrder : BaseGUILogicOrder
{
	#region Exposed parameters

	/// <summary>
	/// The magic tree game component.
	/// </summary>
	[SerializeField]
	private MagicTreeGameComponent _magicTreeGameComponent;

	/// <summary>
	/// The magic tree action.
	/// </summary>
	[SerializeField]
	private MagicTreeActionEnum _magicTreeAction;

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
	/// Gets or sets the magic tree component.
	/// </summary>
	public MagicTreeGameComponent MagicTreeComponent
	{
		get
		{
			return _magicTreeGameComponent;
		}
		set
		{
			_magicTreeGameComponent = value;
		}
	}

	/// <summary>
	/// Gets or sets the magic tree action.
	/// </summary>
	public MagicTreeActionEnum MagicTreeAction
	{
		get
		{
			return _magicTreeAction;
		}
		set
		{
			_magicTreeAction = value;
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
	/// Gets or sets a value indicating whether this <see cref="MagicTreeControlLogicOrder"/> override time.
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
			return LogicGraphColorConstants.MagicTreeControlOrderColor;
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
		return "magic Tree action." +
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
		if (MagicTreeComponent == null)
		{
			return;
		}

		if (logic == null)
		{
			return;
		}

		BaseGameComponent tmpComponent = null;
		if (!ComponentManager.RetrieveBaseGameComponent(MagicTreeComponent.ArchitectureComponentID, out tmpComponent))
		{
			return;
		}

		var tmpBassicLogic = tmpComponent as MagicTreeGameComponent;

		if (tmpBassicLogic == null)
		{
			return;
		}

		MagicTreeComponentLogic tmpLogic = tmpBassicLogic.ArchitectureComponentLogic as MagicTreeComponentLogic;

		if (tmpLogic == null)
		{
			return;
		}

		//determine what ation to do and do it.... 
		switch (MagicTreeAction)
		{
		case MagicTreeActionEnum.innerRingClick:
			tmpLogic.InnerRing_CCW_Action(OverrideTime ? OverridenTimeValue : tmpLogic.RingAnimationTime);
			break;
		case MagicTreeActionEnum.middleRingClick:
			tmpLogic.MiddleRing_CCW_Action(OverrideTime ? OverridenTimeValue : tmpLogic.RingAnimationTime);
			break;
		case MagicTreeActionEnum.outerRingClick:
			tmpLogic.OuterRing_CCW_Action(OverrideTime ? OverridenTimeValue : tmpLogic.RingAnimationTime);
			break;
		case MagicTreeActionEnum.SkipGame:
			tmpLogic.SkipMinigameGame();
			break;
		default:
			Debug.LogError("Not all  MagicTreeActionEnum in MagicTreeControlLogicOrder are implemented!");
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
		var copy = ScriptableObject.CreateInstance<MagicTreeControlLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;
		copy.MagicTreeComponent = this.MagicTreeComponent;
		copy.MagicTreeAction = this.MagicTreeAction;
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
		return "MagicTree Action";
	}
	#endregion
}

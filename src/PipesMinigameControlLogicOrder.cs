using UnityEngine;

/// <summary>
/// The pipes minigame control logic order.
/// </summary>
public class PipesMinigameControlLogicOrder : BaseGUILogicOrder
{
	#region Exposed parameters

	/// <summary>
	/// The pipes minigame comp.
	/// </summary>
	[SerializeField]
	private PipesMinigameComponent _pipesMinigameComp;

	/// <summary>
	/// The pipes minigame action.
	/// </summary>
	[SerializeField]
	private PipesMinigameActionEnum _pipesMinigameAction;

	[SerializeField]
	private bool _overideTime;

	[SerializeField]
	private float _overridenTimeValue;

	[SerializeField]
	private bool _overideStoneID;

	[SerializeField]
	private string _overrideStoneIDValue = string.Empty;

	#endregion

	#region proterties

	/// <summary>
	/// Gets or sets the pipes minigame comp.
	/// </summary>
	/// <value>The pipes minigame comp.</value>
	public PipesMinigameComponent PipesMinigameComp
	{
		get
		{
			return _pipesMinigameComp;
		}
		set
		{
			_pipesMinigameComp = value;
		}
	}

	/// <summary>
	/// Gets or sets the pipes action.
	/// </summary>
	/// <value>The pipes action.</value>
	public PipesMinigameActionEnum PipesAction
	{
		get
		{
			return _pipesMinigameAction;
		}
		set
		{
			_pipesMinigameAction = value;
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
			return LogicGraphColorConstants.PipesMinigameActionOrderColor;
		}
	}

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

	public string OverridenStoneIDValue
	{
		get
		{
			return _overrideStoneIDValue;
		}
		set
		{
			if (value == null)
			{
				return;
			}
			_overrideStoneIDValue = value;
		}
	}

	public bool OverideStoneID
	{
		get
		{
			return _overideStoneID;
		}
		set
		{
			_overideStoneID = value;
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
		return "Pipes Minigame action." +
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
		if (PipesMinigameComp == null)
		{
			return;
		}

		if (logic == null)
		{
			return;
		}

		BaseGameComponent tmpComponent = null;

		if (!ComponentManager.RetrieveBaseGameComponent(PipesMinigameComp.ArchitectureComponentID, out tmpComponent))
		{
			return;
		}

		var tmpBassicLogic = tmpComponent as PipesMinigameComponent;

		if (tmpBassicLogic == null)
		{
			return;
		}

		PipesMinigameComponentLogic tmpLogic = tmpBassicLogic.ArchitectureComponentLogic as PipesMinigameComponentLogic;

		if (tmpLogic == null)
		{
			return;
		}

		//determine what ation to do and do it.... 
		switch (PipesAction)
		{
		case PipesMinigameActionEnum.ObjectClick:
			tmpLogic.ObjectClickAction(OverideStoneID ? OverridenStoneIDValue : logic.ArchitectureComponentID, OverrideTime ? OverridenTimeValue : tmpLogic.AnimationTime);
			break;
		case PipesMinigameActionEnum.SkipMinigame:
			tmpLogic.SkipMinigameGame();
			break;
		default:
			Debug.LogError("Not all  PipesMinigameActionEnum in Sum15MinigameControlLogicOrder are implemented!");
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
		var copy = ScriptableObject.CreateInstance<PipesMinigameControlLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;
		copy.PipesMinigameComp = this.PipesMinigameComp;
		copy.PipesAction = this.PipesAction;
		copy.OverideStoneID = this.OverideStoneID;
		copy.OverridenStoneIDValue = this.OverridenStoneIDValue;
		copy.OverridenTimeValue = this.OverridenTimeValue;
		copy.OverrideTime = this.OverrideTime;
		return copy;
	}

	/// <summary>
	/// To the string.
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString()
	{
		return "Pipes Minigame Action";
	}
	#endregion
}

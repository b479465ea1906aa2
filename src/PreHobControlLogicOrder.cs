using UnityEngine;

/// <summary>
/// The PreHOB object control logic order.
/// </summary>
public class PreHobControlLogicOrder : BaseGUILogicOrder
{
	#region Exposed parameters

	/// <summary>
	/// The PreHOB game component.
	/// </summary>
	[SerializeField]
	private PreHOBComponent _preHOBGameComponent;

	/// <summary>
	/// The PreHOB object action.
	/// </summary>
	[SerializeField]
	private PreHOBObjectActionEnum _objectAction;

	#endregion

	#region proterties

	/// <summary>
	/// Gets or sets the PreHOB game component.
	/// </summary>
	/// <value>The PreHOB game component.</value>
	public PreHOBComponent PreHOBGameComponent
	{
		get
		{
			return _preHOBGameComponent;
		}
		set
		{
			_preHOBGameComponent = value;
		}
	}

	/// <summary>
	/// Gets or sets the object action.
	/// </summary>
	/// <value>The object action.</value>
	public PreHOBObjectActionEnum ObjectAction
	{
		get
		{
			return _objectAction;
		}
		set
		{
			_objectAction = value;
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
			return LogicGraphColorConstants.PreHOBObjectOrderColor;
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
		return "PreHOB object action." +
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
		if (PreHOBGameComponent == null)
		{
			return;
		}

		if (logic == null)
		{
			return;
		}

		BaseGameComponent tmpComponent = null;

		if (!ComponentManager.RetrieveBaseGameComponent(PreHOBGameComponent.ArchitectureComponentID, out tmpComponent))
		{
			return;
		}

		var tmpBassicLogic = tmpComponent as PreHOBComponent;

		if (tmpBassicLogic == null)
		{
			return;
		}

		PreHOBComponentLogic tmpLogic = tmpBassicLogic.ArchitectureComponentLogic as PreHOBComponentLogic;

		if (tmpLogic == null)
		{
			return;
		}

		//determine what ation to do and do it.... 
		switch (ObjectAction)
		{
		case PreHOBObjectActionEnum.CollectItem:
			tmpLogic.CollectItem(logic.ArchitectureComponentID);
			break;
		case PreHOBObjectActionEnum.PlaceItem:
			tmpLogic.PlaceItem(logic.ArchitectureComponentID);
			break;
		case PreHOBObjectActionEnum.SilhouetteEnter:
			tmpLogic.SilhouetteEnter(logic.ArchitectureComponentID);
			break;
		case PreHOBObjectActionEnum.SilhouetteExit:
			tmpLogic.SilhouetteExit(logic.ArchitectureComponentID);
			break;
		case PreHOBObjectActionEnum.TakeItemIntoHand:
			tmpLogic.TakeItemIntoHand(logic.ArchitectureComponentID);
			break;
		default:
			Debug.LogError("Not all  PreHOBObjectActionEnum in FapObjectLogicOrder are implemented!");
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
		var copy = ScriptableObject.CreateInstance<PreHobControlLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;
		copy.PreHOBGameComponent = this.PreHOBGameComponent;
		copy.ObjectAction = this.ObjectAction;

		return copy;
	}

	/// <summary>
	/// To the string.
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString()
	{
		return "PreHob Object Action";
	}
	#endregion
}

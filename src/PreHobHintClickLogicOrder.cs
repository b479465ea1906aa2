using UnityEngine;

public class PreHobHintClickLogicOrder : BaseGUILogicOrder
{
	#region Exposed parameters

	/// <summary>
	/// The PreHOB game component.
	/// </summary>
	[SerializeField]
	private PreHOBComponent _prHOBGameComponent;

	#endregion

	#region proterties

	/// <summary>
	/// Gets or sets the PreHOB game component.
	/// </summary>
	/// <value>The PreHOB game component.</value>
	public PreHOBComponent PreHobGameComponent
	{
		get
		{
			return _prHOBGameComponent;
		}
		set
		{
			_prHOBGameComponent = value;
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
			return LogicGraphColorConstants.PreHOBHintClickOrderColor;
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
		return "PREHOB Hint Click." +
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
		if (PreHobGameComponent == null)
		{
			return;
		}

		BaseGameComponent tmpComponent = null;
		if (!ComponentManager.RetrieveBaseGameComponent(PreHobGameComponent.ArchitectureComponentID, out tmpComponent))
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

		tmpLogic.HintClick();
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
		var copy = ScriptableObject.CreateInstance<PreHobHintClickLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;
		copy.PreHobGameComponent = this.PreHobGameComponent;

		return copy;
	}

	/// <summary>
	/// To the string.
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString()
	{
		return "PreHOB Hint Click";
	}
	#endregion
}

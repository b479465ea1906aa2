/*
 * Logic-graph node that sends a MouseClickLogicEvent holding the configured click type to a target
 * component. The target is resolved through ComponentManager by its ArchitectureComponentID.
 * OrderExecutionStart records S0 when the event is posted, or S1 when the reference is missing or
 * the lookup fails. OrderExecutionFinish returns that recorded value.
 */
using UnityEngine;


public class EventCreatorMouseClickLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private BaseArchitectureComponent _architectureComponent;

	[SerializeField]
	private MouseClickType _clickType;

	/// <summary>
	/// Defaults to S1, so calling Finish before any Start reports failure.
	/// </summary>
	private NodeSlotsFlags _result = NodeSlotsFlags.S1;

	public EventCreatorMouseClickLogicOrder()
	{
		;
	}

	public BaseArchitectureComponent ArchitercureComponent
	{
		get{ return _architectureComponent; }
		set{ _architectureComponent = value; }
	}

	public MouseClickType ClickType
	{
		get{ return _clickType; }
		set{ _clickType = value; }
	}

	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(240, 90);
		}
	}

	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.CreateEventMouseClickOrderColor;
		}
	}

	public override string GetHelpString()
	{
		return "Mouse Click Event Creator\n" +
			"General: Creates event for mouse click.\n" +
			"GUI: ComponentID: for who is the new event, ClickType - what click the event is going to hold.\n" +
			"LODuration: Immediately.\n" +
			"SlotsOut: S0-Event successfully sent, S1-Object not found";
	}
		
	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		if(ArchitercureComponent == null)
		{
			_result = NodeSlotsFlags.S1;
			return;
		}
			
		BaseArchitectureComponent receiver;
		// An unregistered ID gives the same S1 as a missing reference, so the two cases cannot be
		// told apart downstream.
		if(!ComponentManager.RetrieveAnyObject(ArchitercureComponent.ArchitectureComponentID, out receiver))
		{
			_result = NodeSlotsFlags.S1;
			return;
		}

		// The event carries the executing logic and the configured click type.
		receiver.ArchitectureComponentLogic.NewEvent(new MouseClickLogicEvent(logic,ClickType));

		_result = NodeSlotsFlags.S0;
	}

	public override NodeSlotsFlags OrderExecutionFinish()
	{
		return _result;
	}

	public override void InitialiseLogicOrder()
	{
		base.InitialiseLogicOrder();
		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
		OrderDuration = 0f;
	}

	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		var copy = ScriptableObject.CreateInstance<EventCreatorMouseClickLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;

		copy.ArchitercureComponent = this.ArchitercureComponent;
		// The copy targets the same component reference; _result is not copied, so the copy starts
		// at S1.
		copy.ClickType = ClickType;

		return copy;
	}

	public override string ToString()
	{
		return "Mouse Click Event Creator";
	}

}

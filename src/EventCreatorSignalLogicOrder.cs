/*
 * Logic-graph node that sends a SignalEvent carrying SignalString to a receiver found through
 * ComponentManager. The lookup ID comes either from a typed StringID or from the referenced
 * component's ID. It can optionally be suffixed with the executing logic's
 * ArchitectureComponentIDI. OrderExecutionStart records S0 when the event is posted and S1
 * otherwise, and OrderExecutionFinish returns that value.
 */
using UnityEngine;


public class EventCreatorSignalLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private BaseArchitectureComponent _architectureComponent;

	/// <summary>
	/// When true, StringID replaces the component reference as the source of the lookup ID.
	/// </summary>
	[SerializeField]
	private bool _useString = false;

	/// <summary>
	/// When true, the executing logic's ArchitectureComponentIDI is appended to the ID before
	/// lookup.
	/// </summary>
	[SerializeField]
	private bool _useIDI = false;

	[SerializeField]
	private string _stringID = string.Empty;

	[SerializeField]
	private string _SignalString = string.Empty;

	private NodeSlotsFlags _result = NodeSlotsFlags.S1;

	public EventCreatorSignalLogicOrder()
	{
		;
	}

	public bool UseString
	{
		get{ return _useString; }
		set{ _useString = value; }
	}

	public string StringID
	{
		get{ return _stringID; }
		set 
		{ 
			if(value == null)
			{
				return;
			}
			_stringID = value; 
		}
	}

	public BaseArchitectureComponent ArchitercureComponent
	{
		get{ return _architectureComponent; }
		set{ _architectureComponent = value; }
	}

	public bool UseIDI
	{
		get{ return _useIDI; }
		set{ _useIDI = value; }
	}

	public string SignalString
	{
		get { return _SignalString; }
		set 
		{ 
			if(value == null)
			{
				return;
			}
			_SignalString = value;
		}
	}

	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(240, 140);
		}
	}

	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.CreateEventSignalOrderColor;
		}
	}

	public override string GetHelpString()
	{
		return "Signal Event Creator\n" +
			"General: Creates event for signal.\n" +
			"GUI: ComponentID: for who is the new event, UseIDI - if we want to use this object IDI in searching for architectureComponent, SignalString - additional information about the signal.\n" +
			"LODuration: Immediately.\n" +
			"SlotsOut: S0-Event successfully sent, S1-Object not found";
	}
		
	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// The component reference is required only when UseString is false.
		if(!this.UseString && ArchitercureComponent == null)
		{
			_result = NodeSlotsFlags.S1;
			return;
		}

		BaseArchitectureComponent receiver;
		// Example: with StringID "Door", UseIDI set and an executing logic whose IDI is "_2", the
		// lookup ID is "Door_2"; with UseIDI off, it is just "Door".
		if(!ComponentManager.RetrieveAnyObject((this.UseString ? StringID : ArchitercureComponent.ArchitectureComponentID) + (UseIDI ? logic.ArchitectureComponentIDI : string.Empty), out receiver))
		{
			_result = NodeSlotsFlags.S1;
			return;
		}

		// The event carries the executing logic and the free-form SignalString.
		receiver.ArchitectureComponentLogic.NewEvent(new SignalEvent(logic,SignalString));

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
		var copy = ScriptableObject.CreateInstance<EventCreatorSignalLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;

		copy.ArchitercureComponent = this.ArchitercureComponent;
		copy.UseIDI = this.UseIDI;
		copy.SignalString = this.SignalString;
		// UseString and StringID are both copied, so the copy builds the same lookup ID as the
		// original.
		copy.UseString = this.UseString;
		copy.StringID = this.StringID;

		return copy;
	}

	public override string ToString()
	{
		return "Signal Event Creator";
	}

}

/*
 * Logic-graph node that sends a DisplayTextLogicEvent to a target component found through
 * ComponentManager by its ArchitectureComponentID. The event carries the configured text, key
 * flag, duration and duration-algorithm flag. OrderExecutionStart records S0 once the event is
 * posted, or S1 when the reference is missing or the lookup fails. OrderExecutionFinish returns
 * that recorded value. The setters reject null text and clamp negative durations.
 */
using UnityEngine;


public class EventCreatorDisplayTextLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private BaseArchitectureComponent _architectureComponent;

	[SerializeField]
	private string _textToDisplay = string.Empty;

	[SerializeField]
	private bool _textAsKey = true;

	[SerializeField]
	private float _displayDuration = 1f;

	[SerializeField]
	private bool _useDurationAlg = true;

	/// <summary>
	/// Defaults to S1, so calling Finish before any Start reports failure.
	/// </summary>
	private NodeSlotsFlags _result = NodeSlotsFlags.S1;

	public EventCreatorDisplayTextLogicOrder()
	{
		;
	}

	public BaseArchitectureComponent ArchitercureComponent
	{
		get{ return _architectureComponent; }
		set{ _architectureComponent = value; }
	}

	public string TextToDisplay
	{
		get { return _textToDisplay; }
		set 
		{ 
			// A null value leaves the current text unchanged, which starts as an empty string.
			if(value == null)
			{
				return;
			}
			_textToDisplay = value;
		}
	}

	public bool TextAsKey
	{
		get{ return _textAsKey; }
		set{ _textAsKey = value; }
	}

	public float DisplayDuration
	{
		get{ return _displayDuration; }
		// Negative values are clamped; for example, -2 is stored as 0.
		set{ _displayDuration = Mathf.Max(0f, value); }
	}

	public bool UseDurationAlg
	{
		get{ return _useDurationAlg; }
		set{ _useDurationAlg = value; }
	}

	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(240, 150);
		}
	}

	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.CreateEventDisplayTextOrderColor;
		}
	}

	public override string GetHelpString()
	{
		return "Display Text Event Creator\n" +
			"General: Creates event for displaying text.\n" +
			"GUI: ComponentID - for who is the new event, TextToDisplay - displayed text, TextAsKey - is text a key from localisation, DisplayDuration - duration that the event carries.\n" +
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
		// The serialized reference supplies only the ID; the event goes to whichever object is
		// registered under it.
		if(!ComponentManager.RetrieveAnyObject(ArchitercureComponent.ArchitectureComponentID, out receiver))
		{
			_result = NodeSlotsFlags.S1;
			return;
		}

		// The executing logic is passed as the event's first argument, alongside the configured
		// settings.
		receiver.ArchitectureComponentLogic.NewEvent(new DisplayTextLogicEvent(logic,TextToDisplay, TextAsKey, DisplayDuration, UseDurationAlg));

		// S0 is recorded only after the event has been handed to the receiver's logic.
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
		var copy = ScriptableObject.CreateInstance<EventCreatorDisplayTextLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;

		// The copy goes through the setters, so the null check and the duration clamp are applied
		// again.
		copy.ArchitercureComponent = this.ArchitercureComponent;
		copy.TextToDisplay = this.TextToDisplay;
		copy.TextAsKey = this.TextAsKey;
		copy.DisplayDuration = this.DisplayDuration;
		copy.UseDurationAlg = this.UseDurationAlg;

		return copy;
	}

	public override string ToString()
	{
		return "Display Text Event Creator";
	}

}

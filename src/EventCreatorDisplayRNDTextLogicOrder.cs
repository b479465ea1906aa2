/*
 * Logic-graph node that picks one key at random from a configured list and sends it in a
 * DisplayTextLogicEvent to a target component. The RegularReactionCount setter keeps the key array
 * and its count in step: it clamps the count to 0..10 and reallocates the array, keeping the
 * existing leading entries. The RegularReactionKeys getter creates an empty array when none has
 * been serialized. OrderExecutionStart resolves the receiver through ComponentManager and posts an
 * event only if there is at least one key. OrderExecutionFinish returns S0 even when nothing was
 * sent.
 */
using UnityEngine;


public class EventCreatorDisplayRNDTextLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private BaseArchitectureComponent _receiverComponent;

	[SerializeField]
	private string[] _regularReactionKeys;

	[SerializeField]
	private Vector2 _scrollVectorForRregular;

	/// <summary>
	/// Starts at 1 while the array is still null; the first count set or keys read allocates the
	/// array.
	/// </summary>
	[SerializeField]
	private int _regularReactionCount = 1;

	public EventCreatorDisplayRNDTextLogicOrder()
	{
		;
	}

	public BaseArchitectureComponent ReceiverComponent
	{
		get{ return _receiverComponent; }
		set{ _receiverComponent = value; }
	}

	public string[] RegularReactionKeys
	{
		get
		{
			// Example: on a fresh instance the count is 1 and the array is null, so this read sets
			// the count to 0 and allocates a zero-length array, never returning null.
			if(_regularReactionKeys == null)
			{
				this.RegularReactionCount = 0;
			}

			return _regularReactionKeys;
		}

		private set
		{
			_regularReactionKeys = value;
		}
	}

	public int RegularReactionCount
	{
		get{ return _regularReactionCount; }
		set
		{
			// Example: setting 15 clamps to 10, and with 3 existing keys the new array keeps keys
			// 0..2 and leaves slots 3..9 null.
			int clampedValue = Mathf.Clamp(value, 0, 10);

			if(_regularReactionKeys == null)
			{
				_regularReactionCount = clampedValue;
				RegularReactionKeys = new string[_regularReactionCount];
			}
			else
			{
				// An unchanged count leaves the existing array untouched instead of reallocating
				// it.
				if(clampedValue == _regularReactionCount)
					return;

				_regularReactionCount = clampedValue;

				string[] oldRegularKeys = RegularReactionKeys;
				RegularReactionKeys = new string[_regularReactionCount];
				// When shrinking, for example from 5 to 2, only the first two keys survive.
				int minLength = Mathf.Min(oldRegularKeys.Length, RegularReactionKeys.Length);
				for(int i = 0; i < minLength; i ++)
				{
					RegularReactionKeys[i] = oldRegularKeys[i];
				}
			}
		}
	}

	public Vector2 SrollVectorForRegular
	{
		get{ return _scrollVectorForRregular; }
		set{ _scrollVectorForRregular = value; }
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
			return LogicGraphColorConstants.CreateEventDisplayRNDTextOrderColor;
		}
	}

	public override string GetHelpString()
	{
		return "Display RNDText Event Creator\n" +
			"General: Creates event for displaying text from more possibilities. WE use only keys and duration is determined by duration algorithm\n" +
			"GUI: .\n" +
			"LODuration: Immediately.\n" +
			"SlotsOut: S0 always";
	}
		
	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		if(ReceiverComponent == null)
		{
			return;
		}
			
		BaseArchitectureComponent receiver;
		// The target is resolved again by ID at run time; a failed lookup sends nothing and still
		// ends in S0.
		if(!ComponentManager.RetrieveAnyObject(ReceiverComponent.ArchitectureComponentID, out receiver))
		{
			return;
		}

		if(RegularReactionCount > 0)
		{
			// Following the constructor order seen in the display-text node, the key is flagged as
			// a localisation key, with duration 1 and the duration algorithm enabled.
			receiver.ArchitectureComponentLogic.NewEvent(
				new DisplayTextLogicEvent(logic, RegularReactionKeys[RandomGenerators.MultipurposeRandomGenerator.Next(0, RegularReactionCount)], true, 1, true));
		}
	}

	public override NodeSlotsFlags OrderExecutionFinish()
	{
		return NodeSlotsFlags.S0;
	}

	public override void InitialiseLogicOrder()
	{
		base.InitialiseLogicOrder();
		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0;
		OrderDuration = 0f;
	}

	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		var copy = ScriptableObject.CreateInstance<EventCreatorDisplayRNDTextLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;

		copy.ReceiverComponent = this.ReceiverComponent;
		// Setting the count first allocates a fresh array; the next line replaces it with a clone,
		// so the copy does not share the original's keys array.
		copy.RegularReactionCount = this.RegularReactionCount;
		copy.RegularReactionKeys = (string[])this.RegularReactionKeys.Clone();

		return copy;
	}

	public override string ToString()
	{
		return "Display RND Text Event Creator";
	}

}

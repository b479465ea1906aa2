/*
 * Logic-graph node that posts a text reaction depending on which inventory item is in hand. Two
 * parallel arrays pair item IDs with reaction keys; SpecificReactionCount (0..100) sizes them
 * together. A separate default key array is sized by DefaultReactionCount (0..10).
 * OrderExecutionStart resolves the receiver and the inventory game component through
 * ComponentManager and stops if the hand is empty. It then collects the keys of every specific
 * entry whose item is in hand and sends one at random. If no entry matched, it sends a random
 * default key instead. Every early exit is silent, and OrderExecutionFinish always returns S0.
 */
using System.Collections.Generic;
using UnityEngine;


public class InvItemReactionDisplayTextLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private InventoryGameComponent _inventoryGameComponent;

	[SerializeField]
	private BaseArchitectureComponent _displayTextReceiver;

	[SerializeField]
	private string[] _defaultReactionKeys;

	/// <summary>
	/// Paired with _specificReactionKey by index: key i is a candidate when item i is in hand.
	/// </summary>
	[SerializeField]
	private string[] _specificReactionItemID;

	[SerializeField]
	private string[] _specificReactionKey;

	[SerializeField]
	private Vector2 _scrollVectorForDefault;

	[SerializeField]
	private Vector2 _scrollVectorForSpecific;

	/// <summary>
	/// Both counts start at 1 while the arrays are null; the first count set or array read
	/// allocates the arrays.
	/// </summary>
	[SerializeField]
	private int _defaultReactionCount = 1;

	[SerializeField]
	private int _specificReactionCount = 1;

	public InvItemReactionDisplayTextLogicOrder()
	{
		;
	}

	public InventoryGameComponent InventoryGameComponent
	{
		get{ return _inventoryGameComponent; }
		set{ _inventoryGameComponent = value; }
	}

	public BaseArchitectureComponent DisplayTextReceiver
	{
		get{ return _displayTextReceiver; }
		set{ _displayTextReceiver = value; }
	}

	public string[] DefaultReactionKeys
	{
		get
		{
			// On a fresh instance this read drops the count from 1 to 0 and allocates an empty
			// array, so the getter never returns null.
			if(_defaultReactionKeys == null)
			{
				this.DefaultReactionCount = 0;
			}

			return _defaultReactionKeys;
		}

		private set
		{
			_defaultReactionKeys = value;
		}
	}

	public int DefaultReactionCount
	{
		get{ return _defaultReactionCount; }
		set
		{
			// Example: setting 12 stores 10; an unchanged count with an existing array returns
			// early without reallocating.
			int clampedValue = Mathf.Clamp(value, 0, 10);

			if(_defaultReactionKeys == null)
			{
				_defaultReactionCount = clampedValue;
				DefaultReactionKeys = new string[_defaultReactionCount];
			}
			else
			{
				if(clampedValue == _defaultReactionCount)
					return;

				_defaultReactionCount = clampedValue;

				string[] oldDefaultKeys = DefaultReactionKeys;
				DefaultReactionKeys = new string[_defaultReactionCount];
				// Only the leading entries that fit are kept; shrinking from 4 to 2 keeps keys 0
				// and 1.
				int minLength = Mathf.Min(oldDefaultKeys.Length, DefaultReactionKeys.Length);
				for(int i = 0; i < minLength; i ++)
				{
					DefaultReactionKeys[i] = oldDefaultKeys[i];
				}
			}
		}
	}

	public string[] SpecificReactionItemID
	{
		get
		{
			//simple way to secure against nulls..
			if(_specificReactionItemID == null)
			{
				// Either specific getter can trigger this, and the count setter then replaces both
				// specific arrays at once.
				this.SpecificReactionCount = 0;
			}

			return _specificReactionItemID;
		}

		private set
		{
			_specificReactionItemID = value;
		}
	}

	public string[] SpecificReactionKey
	{
		get
		{
			if(_specificReactionKey == null)
			{
				this.SpecificReactionCount = 0;
			}

			return _specificReactionKey;
		}

		private set
		{
			_specificReactionKey = value;
		}
	}

	public int SpecificReactionCount
	{
		get{ return _specificReactionCount; }
		set
		{
			int clampedValue = Mathf.Clamp(value, 0, 100);

			// If only one of the two arrays is null, both are recreated empty at the clamped
			// length, and the other array's entries are discarded.
			if(_specificReactionItemID == null || _specificReactionKey == null)
			{
				_specificReactionCount = clampedValue;
				SpecificReactionItemID = new string[_specificReactionCount];
				SpecificReactionKey = new string[_specificReactionCount];
			}
			else
			{
				if(clampedValue == _specificReactionCount)
					return;

				_specificReactionCount = clampedValue;

				string[] oldReactionItemID = SpecificReactionItemID;
				SpecificReactionItemID = new string[_specificReactionCount];

				string[] oldReactionKey = SpecificReactionKey;
				SpecificReactionKey = new string[_specificReactionCount];

				// Both arrays are resized together and copied by the same index, so item i stays
				// matched with key i. For example, shrinking from 4 to 3 drops only the last pair.
				int minLength = Mathf.Min(oldReactionItemID.Length, SpecificReactionItemID.Length);
				for(int i = 0; i < minLength; i ++)
				{
					SpecificReactionItemID[i] = oldReactionItemID[i];
					SpecificReactionKey[i] = oldReactionKey[i];
				}
			}
		}
	}

	public Vector2 ScrollVectorForSpecific
	{
		get{ return _scrollVectorForSpecific; }
		set{ _scrollVectorForSpecific = value; }
	}

	public Vector2 ScrollVectorForDefault
	{
		get{ return _scrollVectorForDefault; }
		set{ _scrollVectorForDefault = value; }
	}

	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(260, 250);
		}
	}

	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.InvItemReactionDisplayTextOrderColor;
		}
	}

	public override string GetHelpString()
	{
		return "InvItem Reaction DisplayText Event Creator\n" +
			"General: Creates event for displaying text as reaction to items in hand in inventory game component. When item is in hand  we check if specific item is in hand and post text (We can have multiple responses to one item). if no item is found we use default.  Items from Default and Responses are randomized if more than one is issued\n" +
			"GUI:\n" +
			"LODuration: Immediately.\n" +
			"SlotsOut: S0 always";
	}
		
	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		if(DisplayTextReceiver == null)
		{
			return;
		}

		if(InventoryGameComponent == null)
		{
			return;
		}


		// Arrays of unequal length cannot be paired by index, so execution stops before any
		// lookup.
		if(SpecificReactionItemID.Length != SpecificReactionKey.Length)
		{
			return;
		}
			
		BaseArchitectureComponent receiver;
		if(!ComponentManager.RetrieveAnyObject(DisplayTextReceiver.ArchitectureComponentID, out receiver))
		{
			return;
		}

		BaseGameComponent invGC;
		// The inventory is looked up as a game component and must actually be an
		// InventoryGameComponent to continue.
		if(!ComponentManager.RetrieveBaseGameComponent(InventoryGameComponent.ArchitectureComponentID, out invGC))
		{
			return;
		}
		var invGCOnPath = invGC as InventoryGameComponent;

		if(invGCOnPath == null)
		{
			return;
		}

		var invLogic = invGCOnPath.ArchitectureComponentLogic as InventoryComponentLogic;

		// An empty hand produces no text at all, not even a default reaction.
		if(invLogic.IsHandEmpty())
		{
			return;
		}


		//lets see if we have some specific item in hand
		bool foundSpecific = false;
		if(SpecificReactionCount > 0)
		{
			List<string> foundSpecificReactions = new List<string>();

			// Every matching entry adds a candidate, so a repeated item ID weights its keys.
			// Example: IDs [A, B, A] with keys [k1, k2, k3] and A in hand collects [k1, k3], and
			// one of them is chosen.
			for(int i = 0; i < SpecificReactionItemID.Length; i ++)
			{
				if(invLogic.IsInventoryItemInHand(SpecificReactionItemID[i]))
				{
					foundSpecific = true;
					foundSpecificReactions.Add(SpecificReactionKey[i]);
				}
			}

			if(foundSpecific)
				receiver.ArchitectureComponentLogic.NewEvent(
					new DisplayTextLogicEvent(logic,foundSpecificReactions[RandomGenerators.MultipurposeRandomGenerator.Next(0, foundSpecificReactions.Count)], true, 1, true));
		}

		//if we didnt find any specific reaction response, we resoort to default, but only if we have any default
		if(!foundSpecific && DefaultReactionKeys.Length > 0)
		{
			receiver.ArchitectureComponentLogic.NewEvent(
				new DisplayTextLogicEvent(logic,DefaultReactionKeys[RandomGenerators.MultipurposeRandomGenerator.Next(0, DefaultReactionKeys.Length)], true, 1, true));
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
		var copy = ScriptableObject.CreateInstance<InvItemReactionDisplayTextLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;

		copy.InventoryGameComponent = this.InventoryGameComponent;
		copy.DisplayTextReceiver = this.DisplayTextReceiver;
		copy.DefaultReactionCount = this.DefaultReactionCount;
		// Setting the count first allocates a fresh array; the clone then replaces it, so the copy
		// owns its own keys.
		copy.DefaultReactionKeys = (string[])this.DefaultReactionKeys.Clone();

		// The specific count allocates both arrays first; the two clones then replace them with
		// copies of the original pairs.
		copy.SpecificReactionCount = this.SpecificReactionCount;
		copy.SpecificReactionKey = (string[])this.SpecificReactionKey.Clone();
		copy.SpecificReactionItemID = (string[])this.SpecificReactionItemID.Clone();

		return copy;
	}

	public override string ToString()
	{
		return "InvItem Reaction Display Text Event Creator";
	}

}

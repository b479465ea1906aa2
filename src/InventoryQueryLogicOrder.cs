/*
 * Answers yes or no about one item: S0 when the condition holds and S1 otherwise, including when
 * the inventory cannot be found. CheckInCollectedItems chooses whether the item is looked for
 * among collected items or in the hand. CheckLastStack adds a last-stack test in either case.
 * OrderExecutionStart stores the answer in _result, and OrderExecutionFinish returns it.
 */
using UnityEngine;


public class InventoryQueryLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private InventoryGameComponent _inventoryGameComponent;

	[SerializeField]
	private bool _checkInCollectedItems = false;

	[SerializeField]
	private bool _checkLastStack = false;

	[SerializeField]
    private string _ItemIDInHand = string.Empty;

	/// <summary>
	/// Overwritten on every path of OrderExecutionStart. It stays S1 until the first run.
	/// </summary>
	NodeSlotsFlags _result = NodeSlotsFlags.S1;

	#region BASE

    public InventoryQueryLogicOrder() : base()
    {
    }

    #region Properties

	public InventoryGameComponent InventoryGameComponent
	{
		get { return _inventoryGameComponent; }
		set { _inventoryGameComponent = value; }
	}

	public string ItemIDInHand
	{
		get { return _ItemIDInHand; }
		set 
		{
		    if(value == null)
		        return;
		    
		    _ItemIDInHand = value;
		}
	}

	public bool CheckInCollectedItems
	{
		get { return _checkInCollectedItems; }
		set { _checkInCollectedItems = value; }
	}

	public bool CheckLastStack
	{
		get { return _checkLastStack; }
		set { _checkLastStack = value; }
	}

	public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250, 130); }
    }

	public override Color NodeColor
    {
        get { return LogicGraphColorConstants.InventoryQueryOrderColor; }
    }

    #endregion


    public override string GetHelpString()
    {
        return "Inventory Query." +
               "\nGeneral: Asks inventory component if specific item is in hand or in actual collected items." +
               "\nGUI: InventoryComponentID: InventoryComponent we are asking, ItemIDInHand-item we are interested in." +
               "\nLODuration: Immediately." +
               "\nSlotsOut: S0-We are holding aked item, S1-Inventory component not found or we are not using such an item.";
    }

	#endregion

	#region Execution

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		if (InventoryGameComponent == null)
		{
			_result = NodeSlotsFlags.S1;
		    return;
		}

		BaseGameComponent baseGameComponent;
		if (!ComponentManager.RetrieveBaseGameComponent(InventoryGameComponent.ArchitectureComponentID, out baseGameComponent))
		{
			_result = NodeSlotsFlags.S1;
		    return;
		}

		InventoryGameComponent inventoryGC = baseGameComponent as InventoryGameComponent;
		if (inventoryGC == null)
		{
			_result = NodeSlotsFlags.S1;
		    return;
		}

		InventoryComponentLogic inventoryComponentLogic = inventoryGC.ArchitectureComponentLogic as InventoryComponentLogic;
		if (inventoryComponentLogic == null)
		{
			_result = NodeSlotsFlags.S1;
		    return;
		}

		// The two branches differ only in the first test: IsItemInActualInventory or
		// IsInventoryItemInHand.
		if (CheckInCollectedItems)
		{
			if (inventoryComponentLogic.IsItemInActualInventory(ItemIDInHand))
            {
				if (!CheckLastStack)
				{
					_result = NodeSlotsFlags.S0;
				}
				else
				{
					// Example: if the item is collected, CheckLastStack is on and the item is not
					// on the last stack, the result is S1. That is the same slot a missing
					// component produces.
					_result = inventoryComponentLogic.ItemIsOnLastStackFromCurrentItems(ItemIDInHand) ? NodeSlotsFlags.S0 : NodeSlotsFlags.S1;
				}
			}
			else
			{
			    _result = NodeSlotsFlags.S1;
			}
		}
		else
        {
			if (inventoryComponentLogic.IsInventoryItemInHand(ItemIDInHand))
            {
				if (!CheckLastStack)
				{
					_result = NodeSlotsFlags.S0;
				}
				else
				{
					_result = inventoryComponentLogic.ItemIsOnLastStackFromCurrentItems(ItemIDInHand) ? NodeSlotsFlags.S0 : NodeSlotsFlags.S1;
				}
			}
			else
			{
			    _result = NodeSlotsFlags.S1;
			}
		}
	}

	public override NodeSlotsFlags OrderExecutionFinish()
	{
	    return _result;
	}

	#endregion


	#region Initialisation

	public override void InitialiseLogicOrder()
	{
        base.InitialiseLogicOrder();
        
        AvailableSignalsIN = NodeSlotsFlags.S0;
		// S1 covers both a failed lookup and a negative answer, so a graph cannot tell them apart
		// from this order.
		AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
        OrderDuration = 0;
    }

	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
        // All four configured values are copied, and _result starts again at S1.
        InventoryQueryLogicOrder co = ScriptableObject.CreateInstance<InventoryQueryLogicOrder>();

        co.LogicOrderID = this.LogicOrderID;
        co.AvailableSignalsIN = this.AvailableSignalsIN;
        co.AvailableSignalsOUT = this.AvailableSignalsOUT;
        co.OrderDuration = this.OrderDuration;
 
		co.InventoryGameComponent = this.InventoryGameComponent;
		co.ItemIDInHand = this.ItemIDInHand;
		co.CheckInCollectedItems = this.CheckInCollectedItems;
		co.CheckLastStack = this.CheckLastStack;

		return co;
    }

	public override string ToString()
    {
        return "Inventory Query";
    }

	#endregion
}

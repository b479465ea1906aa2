/*
 * Sorts the state of an inventory, for one item, into six output slots. OrderExecutionStart finds
 * the live inventory logic through ComponentManager, then checks the hand first and the rest of
 * the inventory second. The chosen slot is kept in _result for OrderExecutionFinish to return, so
 * Finish reflects the most recent Start. Every lookup failure gives S4.
 */
using UnityEngine;


public class InventoryQueryAdvancedLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private InventoryGameComponent _inventoryGameComponent;

	[SerializeField]
	private bool _checkLastStack = false;

	[SerializeField]
	private string _ItemIDOfInterest = string.Empty;

	/// <summary>
	/// Starts at S4, so calling Finish before any run reports the not-found slot. Every path in
	/// Start overwrites it.
	/// </summary>
	NodeSlotsFlags _result = NodeSlotsFlags.S4;

	#region BASE

    public InventoryQueryAdvancedLogicOrder() : base()
    {
    }

    #region Properties

	public InventoryGameComponent InventoryGameComponent
	{
		get { return _inventoryGameComponent; }
		set { _inventoryGameComponent = value; }
	}

	public string ItemIDOfInterest
	{
		get { return _ItemIDOfInterest; }
		set 
		{
		    if(value == null)
		        return;
		    
		    _ItemIDOfInterest = value;
		}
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
        get { return LogicGraphColorConstants.InventoryQueryAdvancedOrderColor; }
    }

    #endregion


    public override string GetHelpString()
    {
        return "Inventory Query Advanced." +
               "\nGeneral: Asks inventory component about spcecific item." +
               "\nGUI: InventoryComponentID: InventoryComponent we are asking, ItemIDInHand-item we are interested in." +
               "\nLODuration: Immediately." +
               "\nSlotsOut: S0- Item is in hand," + 
               "S1 Another item is in hand," + 
                "S2 Nothing is in hand but query item is in Inventory," + 
                "S3 Nothing is in hand and query item is no tin inventory ,"+ 
				  "S4-Inventory component not found. S5- Item in hand but not full of stacks";
    }

	#endregion

	#region Execution

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		if (InventoryGameComponent == null)
		{
			_result = NodeSlotsFlags.S4;
		    return;
		}

		BaseGameComponent baseGameComponent;
		if (!ComponentManager.RetrieveBaseGameComponent(InventoryGameComponent.ArchitectureComponentID, out baseGameComponent))
		{
			_result = NodeSlotsFlags.S4;
		    return;
		}

		InventoryGameComponent inventoryGC = baseGameComponent as InventoryGameComponent;
		if (inventoryGC == null)
		{
			_result = NodeSlotsFlags.S4;
		    return;
		}

		InventoryComponentLogic inventoryComponentLogic = inventoryGC.ArchitectureComponentLogic as InventoryComponentLogic;
		if (inventoryComponentLogic == null)
		{
			_result = NodeSlotsFlags.S4;
		    return;
		}

		// If the item is held and CheckLastStack is off, the result is S0. If it is held and
		// CheckLastStack is on, the result is S0 only when ItemIsOnLastStackFromCurrentItems
		// returns true, and S5 otherwise.
		if (inventoryComponentLogic.IsInventoryItemInHand(ItemIDOfInterest))
        {
			if (!CheckLastStack)
			{
				_result = NodeSlotsFlags.S0;
			}
			else
			{
				_result = inventoryComponentLogic.ItemIsOnLastStackFromCurrentItems(ItemIDOfInterest) ? NodeSlotsFlags.S0 : NodeSlotsFlags.S5;
			}
		}
		else
		{
		    // The item is not held here. A different held item gives S1 without checking the
		    // inventory. Only an empty hand goes on to the inventory check, which gives S2 if the
		    // item is found and S3 if not.
		    bool handNotEmpty = !inventoryComponentLogic.IsHandEmpty();
		    if (handNotEmpty)
		    {
                _result = NodeSlotsFlags.S1;
            }
            else
            {
                if (inventoryComponentLogic.IsItemInActualInventory(ItemIDOfInterest))
                {
                    _result = NodeSlotsFlags.S2;
                }
                else
                {
                    _result = NodeSlotsFlags.S3;
                }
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
		// All six slots are offered, because Start can set each of S0 to S5.
		AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1 | NodeSlotsFlags.S2 | NodeSlotsFlags.S3 | NodeSlotsFlags.S4 | NodeSlotsFlags.S5;
        OrderDuration = 0;
    }

	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
        // _result is not copied, so the copy reports S4 until it runs.
        InventoryQueryAdvancedLogicOrder co = ScriptableObject.CreateInstance<InventoryQueryAdvancedLogicOrder>();

        co.LogicOrderID = this.LogicOrderID;
        co.AvailableSignalsIN = this.AvailableSignalsIN;
        co.AvailableSignalsOUT = this.AvailableSignalsOUT;
        co.OrderDuration = this.OrderDuration;
 
		co.InventoryGameComponent = this.InventoryGameComponent;
		co.ItemIDOfInterest = this.ItemIDOfInterest;
		co.CheckLastStack = this.CheckLastStack;

		return co;
    }

	public override string ToString()
    {
        return "Inventory Query Addvanced";
    }

	#endregion
}

/*
 * Removes an item from an inventory and reports S0 on success or S1 otherwise. OrderExecutionStart
 * finds the live inventory logic through ComponentManager, using the configured component's
 * ArchitectureComponentID. It then calls RemoveItemFromInventory and records the slot in _result.
 * OrderExecutionFinish returns that field, so it must follow Start to reflect the current run.
 */
using UnityEngine;

public class RemoveItemFromInventoryLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private InventoryGameComponent _inventoryGameComponent;

	[SerializeField]
	private string _itemToRemove = string.Empty;

	/// <summary>
	/// S1 until the first run. Every path in Start overwrites it.
	/// </summary>
	private NodeSlotsFlags _result = NodeSlotsFlags.S1;
	#region BASE

    public RemoveItemFromInventoryLogicOrder() : base()
    {
    }

    #region Properties

	public string ItemToRemove
	{
		get { return _itemToRemove; }
		set 
		{
		    // Assigning null leaves the previous item ID in place.
		    if(value == null)
		        return;
		    
		    _itemToRemove = value;
		}
	}

	public InventoryGameComponent InventoryGameComponent
	{
		get { return _inventoryGameComponent; }
		set { _inventoryGameComponent = value; }
	}

	public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250, 90); }
    }

	public override Color NodeColor
    {
        get { return LogicGraphColorConstants.RemoveItemToInventoryOrderColor; }
    }

    #endregion


    public override string GetHelpString()
    {
        return "Remove Item from Inventory." +
               "\nGeneral: Removes specified item from inventory." +
               "\nGUI: InventoryComponentID: InventoryComponent we are removing item from, ItemToRemove-ItemID we want to remove." +
               "\nLODuration: Immediately." +
               "\nSlotsOut: S0-Item successfully remvoed, S1-InventoryComponent not fount or item not removed.";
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

        // Success is whatever RemoveItemFromInventory returns. A false result and a failed lookup
        // both end in S1.
        if (inventoryComponentLogic.RemoveItemFromInventory(ItemToRemove))
        {
            _result = NodeSlotsFlags.S0;
        }
        else
        {
            _result = NodeSlotsFlags.S1;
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
		AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
        OrderDuration = 0;
    }

	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
        // _result is not copied. The copy shares the component reference and receives the item ID
        // through the setter, which ignores null.
        RemoveItemFromInventoryLogicOrder co = ScriptableObject.CreateInstance<RemoveItemFromInventoryLogicOrder>();

        co.LogicOrderID = this.LogicOrderID;
        co.AvailableSignalsIN = this.AvailableSignalsIN;
        co.AvailableSignalsOUT = this.AvailableSignalsOUT;
        co.OrderDuration = this.OrderDuration;
 
		co.InventoryGameComponent = this.InventoryGameComponent;
		co.ItemToRemove = this.ItemToRemove;

		return co;
    }

	public override string ToString()
    {
        return "Remove Inventory Item";
    }

	#endregion
}

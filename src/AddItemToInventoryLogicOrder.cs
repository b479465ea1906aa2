/*
 * Adds an item to an inventory when the graph runs this order, then sends the result to slot S0 on
 * success or S1 on any failure. OrderExecutionStart finds the live inventory logic through
 * ComponentManager and calls AddItemToInventory. On success it plays up to two global particles.
 * It stores the chosen slot in _result, and OrderExecutionFinish returns that field, so Finish
 * shows the current run only after Start has run.
 */
using UnityEngine;

public class AddItemToInventoryLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private bool _showInPopup = true;

    [SerializeField]
	private InventoryGameComponent _inventoryGameComponent;

	[SerializeField]
	private string _itemToAdd = string.Empty;

    [SerializeField]
    private string _particle = "takeItem";

    [SerializeField]
    private string _particlePoint2 = "MK_scene_pick";

    [SerializeField]
    private bool _particleStartPosAsMouse = true;

    [SerializeField]
    private Vector2 _particleStartPos = new Vector2(0, 130);

    /// <summary>
    /// Carries the slot chosen by OrderExecutionStart to OrderExecutionFinish. Every path through
    /// Start overwrites it, and before any run Finish reports the initial S1.
    /// </summary>
    NodeSlotsFlags _result = NodeSlotsFlags.S1;

	#region BASE

    public AddItemToInventoryLogicOrder() : base()
    {
    }

    #region Properties

    public string ParticlePoint
    {
        get { return _particlePoint2; }
        set { _particlePoint2 = value; }
    }

    public Vector2 ParticleStartPos
    {
        get { return _particleStartPos; }
        set { _particleStartPos = value; }
    }

    public string Particle
    {
        get { return _particle; }
        set { _particle = value; }
    }

    public bool ParticleStartPosAsMouse
    {
        get { return _particleStartPosAsMouse; }
        set { _particleStartPosAsMouse = value; }
    }

	public bool ShowInPopup
    {
        get { return _showInPopup; }
        set { _showInPopup = value; }
    }

	public string ItemToAdd
    {
        get { return _itemToAdd; }
        set
        {
            // Null is ignored, so the field keeps its previous value and is never null. An empty
            // string is still accepted.
            if(value == null)
                return;    
             
            _itemToAdd = value;
        }
    }

	public InventoryGameComponent InventoryGameComponent
	{
		get { return _inventoryGameComponent; }
		set { _inventoryGameComponent = value; }
	}

	public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250, 180); }
    }

	public override Color NodeColor
    {
        get { return LogicGraphColorConstants.AddItemToInventoryOrderColor; }
    }

    #endregion


    public override string GetHelpString()
    {
        return "Add Item to Inventory." +
               "\nGeneral: Adds specified item to inventory." +
               "\nGUI: InventoryComponentID: InventoryComponent we are adding item to, ItemToAdd-ItemID we want to add." +
               "\nLODuration: Immediately." +
               "\nSlotsOut: S0-Item successfully added, S1-InventoryComponent not fount - item not added.";
    }

    #endregion

    #region Execution

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Only the configured component's ArchitectureComponentID is used, because the live
        // component is looked up again below. Every failed step ends with S1 and leaves the
        // inventory unchanged.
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

        Vector3 pos;
        // pos is filled by the inventory logic and becomes the end point of the first particle. It
        // is read only when the add succeeded.
        if (inventoryComponentLogic.AddItemToInventory(ItemToAdd, ShowInPopup, out pos))
        {
            _result = NodeSlotsFlags.S0;

            if (!string.IsNullOrEmpty(Particle))
            {
                // The start point is the mouse position when ParticleStartPosAsMouse is set.
                // Otherwise it is the fixed ParticleStartPos, which is (0, 130) by default.
                GlobalParticleManager.Instance.ShowGlobalParticle(Particle, ParticleStartPosAsMouse ? GlobalParticleManager.MousePositionForGlobalParticle() : ParticleStartPos, pos);
            }

            // The second particle is shown independently of the first, with the same start point
            // but no target. An empty name skips only this one.
            if (!string.IsNullOrEmpty(ParticlePoint))
            {
                GlobalParticleManager.Instance.ShowGlobalParticle(ParticlePoint, ParticleStartPosAsMouse ? GlobalParticleManager.MousePositionForGlobalParticle() : ParticleStartPos);
            }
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
        
        // These are set after base initialisation, so they are the values that remain: one input
        // slot, two output slots and zero duration.
        AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
        OrderDuration = 0;
    }

	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
        // The copy is a new ScriptableObject. _result is not copied, so the copy reports S1 until
        // it runs. Component references are shared with the original, not duplicated.
        AddItemToInventoryLogicOrder co = ScriptableObject.CreateInstance<AddItemToInventoryLogicOrder>();

        co.LogicOrderID = this.LogicOrderID;
        co.AvailableSignalsIN = this.AvailableSignalsIN;
        co.AvailableSignalsOUT = this.AvailableSignalsOUT;
        co.OrderDuration = this.OrderDuration;
 
		co.InventoryGameComponent = this.InventoryGameComponent;
		co.ItemToAdd = this.ItemToAdd;
        co.ShowInPopup = this.ShowInPopup;

        co.Particle = this.Particle;
        co.ParticlePoint = this.ParticlePoint;
        co.ParticleStartPos = this.ParticleStartPos;
        co.ParticleStartPosAsMouse = this.ParticleStartPosAsMouse;
        
		return co;
    }

	public override string ToString()
    {
        return "Add Inventory Item";
    }

	#endregion
}

using System;
using UnityEngine;

/// <summary>
/// Logic order for setting software cursors.
/// </summary>
public class SoftwareCursorsLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// If set, then software cursors should be used
    /// </summary>
    [SerializeField]
    private bool _enableSoftwareCursors;
    
	/// <value>
	/// If set, then software cursors should be used.
	/// </value>
	public bool EnableSoftwareCursors
	{
		get
		{
            return _enableSoftwareCursors;
		}
		set
		{
			_enableSoftwareCursors = value;
		}
	}

	
		
	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(230, 80);
		}
	}

	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.CustomCursorsLogicOrderColor;
		}
	}

	/// <summary>
	/// Gets the help string.
	/// </summary>
	/// <returns>Helpt string</returns>
	public override string GetHelpString()
    {
        return "Software Cursors\nGeneral: Sets if we want to use custom cursors or not.\n" +
        	"GUI: \n" +
        	"LODuration: Instant\nSlotsOut: S0-Always returned.";
    }
	
    /// <summary>
    /// Starts the execution of the logic order.
    /// </summary>
    /// <param name="timeStart">Time of starting the logic order.</param>
    /// <param name="signalINFlags">Flags for incoming signal</param>
    /// <param name="logic">Logic.</param>
    public override void OrderExecutionStart (float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
		CursorManager.SoftwareCursorsEnabled = EnableSoftwareCursors;
	}
	
	/// <summary>
	/// Finishs the execution of logic order.
	/// </summary>
	/// <returns>SLots out, result of order</returns>
	public override NodeSlotsFlags OrderExecutionFinish ()
    {
        return NodeSlotsFlags.S0;
	}
    

    /// <summary>
    /// Initialises the logic order.
    /// </summary>
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    /// <summary>
    /// Makes the copy of logic order.
    /// </summary>
    /// <returns>The copy of logic order</returns>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        SoftwareCursorsLogicOrder returnOrder = ScriptableObject.CreateInstance<SoftwareCursorsLogicOrder>();

		returnOrder.LogicOrderID = LogicOrderID;
		returnOrder.AvailableSignalsIN = AvailableSignalsIN;
		returnOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        returnOrder.OrderDuration = OrderDuration;
		returnOrder.EnableSoftwareCursors = EnableSoftwareCursors;
		
        return returnOrder;
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="SoftwareCursorsLogicOrder"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="SoftwareCursorsLogicOrder"/>.</returns>
    public override string ToString()
    {
        return "Software Cursors";
    }
}

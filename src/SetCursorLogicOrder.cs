/*
 * Changes the cursor through CursorManager.Instance.ShowCursor as soon as the order starts.
 * ShowDefaultCursor selects the manager's DefaultCursorID instead of CursorID, and
 * ChangeWhenNothingInHand is passed through as the second argument. Finishing always yields S0.
 */
using UnityEngine;

public class SetCursorLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    bool _showDefaultCursor;

    [SerializeField]
    string _cursorID = string.Empty;

    /// <summary>
    /// Defaults to true; this class forwards the value to ShowCursor unchanged.
    /// </summary>
    [SerializeField]
    bool _changeWhenNothingInHand = true;

    public bool ShowDefaultCursor
    {
        get { return _showDefaultCursor; }
        set { _showDefaultCursor = value; }
    }

    public bool ChangeWhenNothingInHand
    {
        get { return _changeWhenNothingInHand; }
        set { _changeWhenNothingInHand = value; }
    }

    public string CursorID
    {
        get { return _cursorID; }
        set
        {
            // Null is ignored and the previous ID kept, leaving the empty-string default in place.
            if(value == null) return;
            _cursorID = value;
        }
    }

    #region implemeted abstract members of BaseLogicOrder

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 110); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.SetCursorLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return
@"Set Cursor
General: .
GUI: 
LODuration: Instant
SlotsOut: S0-always.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // The two branches differ only in the boolean passed, which always equals
        // ChangeWhenNothingInHand. For example, with ShowDefaultCursor true and
        // ChangeWhenNothingInHand false, the call is ShowCursor(DefaultCursorID, false), and
        // CursorID is not consulted.
        if (ChangeWhenNothingInHand)
            CursorManager.Instance.ShowCursor(ShowDefaultCursor ? CursorManager.Instance.DefaultCursorID : CursorID, true);
        else
            CursorManager.Instance.ShowCursor(ShowDefaultCursor ? CursorManager.Instance.DefaultCursorID : CursorID, false);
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
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = CreateInstance<SetCursorLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;
        copy.ShowDefaultCursor = ShowDefaultCursor;
        copy.CursorID = CursorID;
        // All three settings are copied, so the copy picks the same cursor with the same flag.
        copy.ChangeWhenNothingInHand = ChangeWhenNothingInHand;

        return copy;
    }
    #endregion

    public override string ToString()
    {
        return "Set Cursor";
    }
}

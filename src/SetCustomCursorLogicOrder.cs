/*
 * Shows or hides a texture used as a custom cursor through CursorManager.Instance. When
 * HideCustomCursor is set, start calls HideCustomItemAsCursor and ignores the texture and offset.
 * Otherwise it passes both to ShowCustomItemAsCursor. Finishing always yields S0.
 */
using UnityEngine;

public class SetCustomCursorLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// May be unassigned (null) on a new node; this class passes it to ShowCustomItemAsCursor
    /// without checking.
    /// </summary>
    [SerializeField]
    Texture2D _customCursorTexture;

    /// <summary>
    /// Sent together with the texture; defaults to (0, 0).
    /// </summary>
    [SerializeField]
    Vector2 _customCursorOffset;

    [SerializeField]
    bool _hideCustomCursor;

    public Vector2 CustomCursorOffset
    {
        get { return _customCursorOffset; }
        set { _customCursorOffset = value; }
    }

    public Texture2D CustomCursorTexture
    {
        get { return _customCursorTexture; }
        set { _customCursorTexture = value; }
    }

    public bool HideCustomCursor
    {
        get { return _hideCustomCursor; }
        set { _hideCustomCursor = value; }
    }

    #region implemeted abstract members of BaseLogicOrder

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 160); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.SetCustomCursorLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return
@"Set Custom Cursor
General: .
GUI: 
LODuration: Instant
SlotsOut: S0-always.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Hiding takes priority, so the texture and offset can stay filled in while the node only
        // hides.
        if(HideCustomCursor)
            CursorManager.Instance.HideCustomItemAsCursor();
        else
            CursorManager.Instance.ShowCustomItemAsCursor(CustomCursorTexture, CustomCursorOffset);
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
        var copy = CreateInstance<SetCustomCursorLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;
        // The copy refers to the same Texture2D asset rather than duplicating the image.
        copy.CustomCursorTexture = CustomCursorTexture;
        copy.CustomCursorOffset = CustomCursorOffset;
        copy.HideCustomCursor = HideCustomCursor;

        return copy;
    }
    #endregion

    public override string ToString()
    {
        return "Set Custom Cursor";
    }
}

/*
 * Applies an immediate change to one layer component's size, coordinates and coordinate offset
 * when the order starts. OrderExecutionStart resolves the live layer object through
 * ComponentManager and stores it in _layerComponentCache. It then applies each enabled change,
 * either as a replacement value or as a vector added to the current value. OrderExecutionUpdate
 * does nothing. OrderExecutionFinish reports S1 when no layer object was cached and S0 otherwise.
 */
using UnityEngine;

public class ChangePositionLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    BaseLayerComponent _layerComponent;
    [SerializeField]
    bool _changeSize;
    /// <summary>
    /// Each of the three changes has its own enable flag and absolute flag. Absolute replaces the
    /// current value; relative adds the stored vector to it.
    /// </summary>
    [SerializeField]
    bool _SizeAbsolute = true;
    [SerializeField]
    Vector2 _newSize;
    [SerializeField]
    bool _changeCoords = true;
    [SerializeField]
    bool _CoordsAbsolute = true;
    [SerializeField]
    Vector2 _newCoords;
    [SerializeField]
    bool _changeCoordsOffset;
    [SerializeField]
    bool _CoordsOffsetAbsolute = true;
    [SerializeField]
    Vector2 _newCoordsOffset;

    [SerializeField]
    Vector2 _scrollView;

    #region BaseGUILogicOrderFramework
    public Vector2 ScrollView
    {
        get { return _scrollView; }
        set { _scrollView = value; }
    }
    #endregion

    #region MoveOrderProperies
    public bool ChangeSize
    {
        get { return _changeSize; }
        set { _changeSize = value; }
    }

    public bool SizeAbsolute
    {
        get { return _SizeAbsolute; }
        set { _SizeAbsolute = value; }
    }

    public Vector2 NewSize
    {
        get { return _newSize; }
        set { _newSize = value; }
    }

    public bool ChangeCoords
    {
        get { return _changeCoords; }
        set { _changeCoords = value; }
    }

    public bool CoordsAbsolute
    {
        get { return _CoordsAbsolute; }
        set { _CoordsAbsolute = value; }
    }

    public Vector2 NewCoords
    {
        get { return _newCoords; }
        set { _newCoords = value; }
    }

    public bool ChangeCoordsOffset
    {
        get { return _changeCoordsOffset; }
        set { _changeCoordsOffset = value; }
    }

    public bool CoordsOffsetAbsolute
    {
        get { return _CoordsOffsetAbsolute; }
        set { _CoordsOffsetAbsolute = value; }
    }

    public Vector2 NewCoordsOffset
    {
        get { return _newCoordsOffset; }
        set { _newCoordsOffset = value; }
    }

    public BaseLayerComponent LayerComponent
    {
        get { return _layerComponent; }
        set { _layerComponent = value; }
    }
    #endregion

    /// <summary>
    /// Written on each start and read by OrderExecutionFinish to choose the output slot.
    /// </summary>
    BaseLayerComponent _layerComponentCache;

    #region BaseGUILogicOrderProperties
    public override Vector2 PrefferedGUISIze => new(260, 250);

    public override Color NodeColor => LogicGraphColorConstants.ChangePositionOrderColor;
    #endregion

    public override string GetHelpString()
    {
        return
            "Changes Position.\nGeneral: Changes position on specified LayerObject.\nGUI:\nSlotsOut: S0-Successfully changed, S1-Not found.";
    }
    public override void OrderExecutionUpdate(float deltaTime)
    {
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags,
        ArchitectureComponentLogic logic)
    {
        if (LayerComponent == null)
        {
            // Clearing the cache here makes Finish report S1 instead of reusing a result from an
            // earlier run.
            _layerComponentCache = null;
            return;
        }
        // The lookup uses the configured component's ID alone, with no IDI suffix. Finish checks
        // only whether the cache is null, not the value this call returns.
        if (!ComponentManager.RetrieveLayerObject(LayerComponent.ArchitectureComponentID,
            out _layerComponentCache))
        {
            return;
        }
        if (_layerComponentCache == null)
        {
            return;
        }
        if (ChangeSize)
        {
            if (SizeAbsolute)
            {
                _layerComponentCache.LayerComponentSize = NewSize;
            }
            else
            {
                // Relative example: a current size of (100, 50) plus NewSize (20, -10) gives (120,
                // 40).
                _layerComponentCache.LayerComponentSize = new Vector2(_layerComponentCache.LayerComponentSize.x + NewSize.x,
                    _layerComponentCache.LayerComponentSize.y + NewSize.y);
            }
        }
        // The three groups are independent and run in this order, so any mix of size, coordinates
        // and offset can change in one start.
        if (ChangeCoords)
        {
            if (CoordsAbsolute)
            {
                _layerComponentCache.LayerComponentCoord = NewCoords;
            }
            else
            {
                _layerComponentCache.LayerComponentCoord = new Vector2(
                    _layerComponentCache.LayerComponentCoord.x + NewCoords.x,
                    _layerComponentCache.LayerComponentCoord.y + NewCoords.y);
            }
        }
        if (ChangeCoordsOffset)
        {
            if (CoordsOffsetAbsolute)
            {
                _layerComponentCache.LayerComponentCoordOffset = NewCoordsOffset;
            }
            else
            {
                _layerComponentCache.LayerComponentCoordOffset = new Vector2(
                    _layerComponentCache.LayerComponentCoordOffset.x + NewCoordsOffset.x,
                    _layerComponentCache.LayerComponentCoordOffset.y + NewCoordsOffset.y);
            }
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        if (_layerComponentCache == null)
        {
            return NodeSlotsFlags.S1;
        }
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder()
    {
        AvailableSignalsIN = NodeSlotsFlags.S0;
        // The two outputs match the two results of OrderExecutionFinish: S0 when the layer object
        // was found, S1 when it was not.
        AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        ChangePositionLogicOrder newOrder =
            CreateInstance<ChangePositionLogicOrder>();
        newOrder.LogicOrderID = LogicOrderID;
        newOrder.AvailableSignalsIN = AvailableSignalsIN;
        newOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        newOrder.OrderDuration = OrderDuration;
        // Both orders point at the same layer component, which is only used as a lookup key at
        // start.
        newOrder.LayerComponent = LayerComponent;
        newOrder.ChangeSize = ChangeSize;
        newOrder.SizeAbsolute = SizeAbsolute;
        newOrder.NewSize = NewSize;
        newOrder.ChangeCoords = ChangeCoords;
        newOrder.CoordsAbsolute = CoordsAbsolute;
        newOrder.NewCoords = NewCoords;
        newOrder.ChangeCoordsOffset = ChangeCoordsOffset;
        newOrder.CoordsOffsetAbsolute = CoordsOffsetAbsolute;
        newOrder.NewCoordsOffset = NewCoordsOffset;
        return newOrder;
    }

    public override string ToString()
    {
        return "Change Position";
    }
}

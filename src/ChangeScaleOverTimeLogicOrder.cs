/*
 * Scales a set of plane visuals from their current scale to NewScale over ChangeDuration seconds.
 * The X and Y axes follow separate animation curves. OrderExecutionStart resolves each configured
 * entry through ComponentManager by ID, optionally suffixed with the running logic's IDI, and
 * keeps the live visuals with their starting scales in parallel arrays. OrderExecutionUpdate
 * accumulates elapsed time and interpolates each axis. OrderExecutionFinish applies the curves'
 * values at 1 and always returns S0.
 */
using UnityEngine;

public class ChangeScaleOverTimeLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    Vector2 _newScale = Vector2.zero;
    [SerializeField]
    AnimationCurve _xCurve = AnimationCurve.Linear(0, 0, 1, 1);
    /// <summary>
    /// Both curves are evaluated at the same time factor, so width and height can ease differently
    /// within one duration.
    /// </summary>
    [SerializeField]
    AnimationCurve _yCurve = AnimationCurve.Linear(0, 0, 1, 1);
    [SerializeField]
    float _changeDuration;
    [SerializeField]
    int _affectedObjectsCount = 1;
    [SerializeField]
    PlaneObjectVisual[] _affectedObjects;

    [SerializeField]
    bool _useIDI;

    [SerializeField]
    Vector2 _scrollVectorForObjectsArray;

    #region BaseLogicOrderFramework

    public bool UseIDI
    {
        get { return _useIDI; }
        set { _useIDI = value; }
    }

    public PlaneObjectVisual[] AffectedObjectsArray
    {
        get
        {
            // Never returns null: the assigned 0 is clamped to 1, and a one-slot array is created.
            if (_affectedObjects == null)
            {
                AffectedObjectsCount = 0;
            }
            return _affectedObjects;
        }
        private set { _affectedObjects = value; }
    }

    public int AffectedObjectsCount
    {
        get { return _affectedObjectsCount; }
        set
        {
            // Example: -5 becomes 1 and 120 becomes 100. Entries below the smaller of the old and
            // new lengths survive a resize; new slots start null.
            int newcount = Mathf.Clamp(value, 1, 100);
            if (_affectedObjects == null)
            {
                _affectedObjectsCount = newcount;
                AffectedObjectsArray = new PlaneObjectVisual[_affectedObjectsCount];
            }
            else
            {
                if (newcount == _affectedObjectsCount)
                {
                    return;
                }
                _affectedObjectsCount = newcount;
                PlaneObjectVisual[] tempHolder = AffectedObjectsArray;
                AffectedObjectsArray = new PlaneObjectVisual[_affectedObjectsCount];
                for (int i = 0, loopTo = Mathf.Min(tempHolder.Length, AffectedObjectsArray.Length) - 1; i <= loopTo; i++)
                {
                    AffectedObjectsArray[i] = tempHolder[i];
                }
            }
        }
    }

    public Vector2 ScrollVectorForObjectArray
    {
        get { return _scrollVectorForObjectsArray; }
        set { _scrollVectorForObjectsArray = value; }
    }

    #endregion

    #region LogicOrderDuration
    public float ChangeDuration
    {
        get { return _changeDuration; }
        set
        {
            // Clamped at 0 and mirrored into OrderDuration, so the order's length always equals
            // the scaling time.
            _changeDuration = Mathf.Max(0, value);
            OrderDuration = _changeDuration;
        }
    }
    #endregion

    #region MoveOrderProperies
    public Vector2 NewScale
    {
        get { return _newScale; }
        set { _newScale = value; }
    }
    public AnimationCurve XCurve
    {
        get { return _xCurve; }
        set { _xCurve = value; }
    }
    public AnimationCurve YCurve
    {
        get { return _yCurve; }
        set { _yCurve = value; }
    }
    #endregion

    /// <summary>
    /// Runtime state from the latest start, indexed like AffectedObjectsArray. A null slot means
    /// that entry did not resolve to a PlaneObjectVisual.
    /// </summary>
    PlaneObjectVisual[] _visualObjectsArray;
    Vector2[] _startingScale;
    float _elapsedTime;

    #region GUILogicOrderProperies
    public override Vector2 PrefferedGUISIze => new(240, 200);

    public override Color NodeColor => LogicGraphColorConstants.ChangeCoordsOverTimeOrderColor;
    #endregion

    public override string GetHelpString()
    {
        return
            "Changes Scale over time.\nGeneral:.\nGUI:.\nLODuration: The same as ChangeDuration.\nSlotsOut: S0-Always returned.";
    }

    public override void OrderExecutionUpdate(float deltaTime)
    {
        // Zero duration was fully applied at start, and skipping here keeps the division below
        // from using 0.
        if (ChangeDuration == 0f)
        {
            return;
        }
        if (_visualObjectsArray == null)
        {
            return;
        }
        _elapsedTime += deltaTime;
        // Example: ChangeDuration 4 with 2 seconds elapsed gives t 0.5. With linear curves, a
        // start of (1, 1) and NewScale (3, 2) then give (2, 1.5). Mathf.Lerp clamps its factor, so
        // curve values outside 0..1 stop at the ends.
        float t = Mathf.Clamp01(_elapsedTime / ChangeDuration);
        for (int i = 0, loopTo = _visualObjectsArray.Length - 1; i <= loopTo; i++)
        {
            if (_visualObjectsArray[i] == null)
            {
                continue;
            }
            _visualObjectsArray[i].PlaneObjectScale = new Vector2(
                Mathf.Lerp(_startingScale[i].x, _newScale.x, _xCurve.Evaluate(t)),
                Mathf.Lerp(_startingScale[i].y, _newScale.y, _yCurve.Evaluate(t)));
        }
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags,
        ArchitectureComponentLogic logic)
    {
        _elapsedTime = 0f;
        _visualObjectsArray = new PlaneObjectVisual[AffectedObjectsArray.Length];
        _startingScale = new Vector2[AffectedObjectsArray.Length];
        for (int i = 0, loopTo = AffectedObjectsArray.Length - 1; i <= loopTo; i++)
        {
            if (AffectedObjectsArray[i] == null)
            {
                continue;
            }
            // The configured entry supplies only the ID; the scale is read from and written to the
            // object returned here. The cast leaves the slot null for anything that is not a
            // PlaneObjectVisual.
            ComponentManager.RetrievePlaneObject(
                AffectedObjectsArray[i].ArchitectureComponentID + (UseIDI ? logic.ArchitectureComponentIDI : string.Empty),
                out PlaneObject retrievedObject);
            PlaneObjectVisual temp = retrievedObject as PlaneObjectVisual;
            if ((temp != null))
            {
                _visualObjectsArray[i] = temp;
                _startingScale[i] = temp.PlaneObjectScale;
            }
        }
        // Zero duration snaps straight to NewScale. Otherwise each axis starts at its curve's
        // value at 0, which may differ from the recorded starting scale.
        if (ChangeDuration == 0)
        {
            foreach (PlaneObjectVisual component in _visualObjectsArray)
            {
                if (component == null)
                {
                    continue;
                }
                component.PlaneObjectScale = NewScale;
            }
        }
        else
        {
            for (int i = 0, loopTo1 = _visualObjectsArray.Length - 1; i <= loopTo1; i++)
            {
                if (_visualObjectsArray[i] == null)
                {
                    continue;
                }
                _visualObjectsArray[i].PlaneObjectScale = new Vector2(
                    Mathf.Lerp(_startingScale[i].x, _newScale.x, _xCurve.Evaluate(0)),
                    Mathf.Lerp(_startingScale[i].y, _newScale.y, _yCurve.Evaluate(0)));
            }
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        if (_visualObjectsArray == null)
        {
            return NodeSlotsFlags.S0;
        }
        if (ChangeDuration == 0f)
        {
            return NodeSlotsFlags.S0;
        }
        // Evaluating both curves at 1 fixes the end scale regardless of how much time the last
        // Update covered.
        for (int i = 0, loopTo = _visualObjectsArray.Length - 1; i <= loopTo; i++)
        {
            if (_visualObjectsArray[i] == null)
            {
                continue;
            }
            _visualObjectsArray[i].PlaneObjectScale = new Vector2(
                Mathf.Lerp(_startingScale[i].x, _newScale.x, _xCurve.Evaluate(1)),
                Mathf.Lerp(_startingScale[i].y, _newScale.y, _yCurve.Evaluate(1)));
        }
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder()
    {
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        ChangeScaleOverTimeLogicOrder newOrder =
            CreateInstance<ChangeScaleOverTimeLogicOrder>();
        newOrder.LogicOrderID = LogicOrderID;
        newOrder.AvailableSignalsIN = AvailableSignalsIN;
        newOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        newOrder.OrderDuration = OrderDuration;
        newOrder.ChangeDuration = ChangeDuration;
        newOrder.NewScale = NewScale;
        newOrder.XCurve = XCurve;
        newOrder.YCurve = YCurve;
        newOrder.AffectedObjectsCount = AffectedObjectsCount;
        // The clone is a new array holding the same visual references, so resizing one order's
        // list leaves the other's alone. The curves, by contrast, are shared instances.
        newOrder.AffectedObjectsArray = (PlaneObjectVisual[])AffectedObjectsArray.Clone();
        newOrder.UseIDI = UseIDI;
        return newOrder;
    }

    public override string ToString()
    {
        return "Change Scale over time";
    }
}

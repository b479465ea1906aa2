/*
 * Tints a set of GUI-bearing components from their current colour to a target colour over
 * ChangeDuration seconds, shaped by an animation curve. The configured components serve only as
 * lookup keys. OrderExecutionStart resolves each one through ComponentManager, caches the live
 * instance, and records its starting colour in a parallel array. OrderExecutionUpdate advances
 * elapsed time and blends each cached colour. OrderExecutionFinish writes the curve's end value.
 * Start must run first, because Update and Finish read the arrays it builds.
 */
using UnityEngine;

public class ChangeGUIColorOverTimeLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    Color _newTintColor = Color.white;
    [SerializeField]
    AnimationCurve _curve = AnimationCurve.Linear(0, 0, 1, 1);
    [SerializeField]
    float _changeDuration;
    [SerializeField]
    int _affectedObjectsCount = 1;
    [SerializeField]
    WithGUIElementsComponent[] _affectedObjects;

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

    public WithGUIElementsComponent[] AffectedObjectsArray
    {
        get
        {
            // A null array is repaired here rather than returned: the assigned 0 is clamped up to
            // 1, so callers get a one-slot array.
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
            // Example: 0 becomes 1 and 250 becomes 100. Resizing keeps the first min(old, new)
            // entries, so going from 3 to 2 drops the third slot, and going from 2 to 4 adds two
            // null slots.
            int newcount = Mathf.Clamp(value, 1, 100);
            if (_affectedObjects == null)
            {
                _affectedObjectsCount = newcount;
                AffectedObjectsArray = new WithGUIElementsComponent[_affectedObjectsCount];
            }
            else
            {
                if (newcount == _affectedObjectsCount)
                {
                    return;
                }
                _affectedObjectsCount = newcount;
                WithGUIElementsComponent[] tempHolder = AffectedObjectsArray;
                AffectedObjectsArray = new WithGUIElementsComponent[_affectedObjectsCount];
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
            // Negative values become 0, and OrderDuration is kept equal to ChangeDuration so the
            // order lasts exactly as long as the tint.
            _changeDuration = Mathf.Max(0, value);
            OrderDuration = _changeDuration;
        }
    }
    #endregion

    #region MoveOrderProperies
    public Color NewTintColor
    {
        get { return _newTintColor; }
        set { _newTintColor = value; }
    }
    public AnimationCurve Curve
    {
        get { return _curve; }
        set { _curve = value; }
    }
    #endregion

    /// <summary>
    /// Rebuilt by every OrderExecutionStart. Both arrays share indices with AffectedObjectsArray,
    /// and a slot that failed to resolve stays null.
    /// </summary>
    WithGUIElementsComponent[] _layeredObjectsArray;
    Color[] _startingTintColors;
    float _elapsedTime;

    #region GUILogicOrderProperties
    public override Vector2 PrefferedGUISIze => new(240, 200);

    public override Color NodeColor => LogicGraphColorConstants.ChangeGUIColorOverTimeOrderColor;
    #endregion

    public override string GetHelpString()
    {
        return
            "Changes GUI Color over time.\nGeneral:.\nGUI:.\nLODuration: The same as ChangeDuration.\nSlotsOut: S0-Always returned.";
    }

    public override void OrderExecutionUpdate(float deltaTime)
    {
        // A zero duration was already applied in full at start; returning here also avoids
        // dividing by zero.
        if (ChangeDuration == 0f)
        {
            return;
        }
        if (_layeredObjectsArray == null)
        {
            return;
        }
        _elapsedTime += deltaTime;
        // Example: with ChangeDuration 2 and 0.5 seconds elapsed, t is 0.25; after 2 seconds t
        // stays at 1. Color.Lerp clamps its factor to 0..1, so curve values outside that range
        // hold at the start or target colour.
        float t = Mathf.Clamp01(_elapsedTime / ChangeDuration);
        for (int i = 0, loopTo = _layeredObjectsArray.Length - 1; i <= loopTo; i++)
        {
            if (_layeredObjectsArray[i] == null)
            {
                continue;
            }
            _layeredObjectsArray[i].GUIColor = Color.Lerp(_startingTintColors[i], _newTintColor, _curve.Evaluate(t));
        }
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags,
        ArchitectureComponentLogic logic)
    {
        _elapsedTime = 0f;
        _layeredObjectsArray = new WithGUIElementsComponent[AffectedObjectsArray.Length];
        _startingTintColors = new Color[AffectedObjectsArray.Length];
        for (int i = 0, loopTo = AffectedObjectsArray.Length - 1; i <= loopTo; i++)
        {
            if (AffectedObjectsArray[i] == null)
            {
                continue;
            }
            ComponentManager.RetrieveAnyObject(
                AffectedObjectsArray[i].ArchitectureComponentID + (UseIDI ? logic.ArchitectureComponentIDI : string.Empty),
                out BaseArchitectureComponent retrievedObject);
            WithGUIElementsComponent temp = retrievedObject as WithGUIElementsComponent;
            // A missing object, or one of another type, leaves its slot null, and every later loop
            // skips it.
            if ((temp != null))
            {
                _layeredObjectsArray[i] = temp;
                _startingTintColors[i] = temp.GUIColor;
            }
        }
        // With no duration the target colour is set at once. Otherwise each component gets the
        // curve's value at 0, which need not equal its starting colour.
        if (ChangeDuration == 0)
        {
            foreach (WithGUIElementsComponent component in _layeredObjectsArray)
            {
                if (component == null)
                {
                    continue;
                }
                component.GUIColor = NewTintColor;
            }
        }
        else
        {
            for (int i = 0, loopTo1 = _layeredObjectsArray.Length - 1; i <= loopTo1; i++)
            {
                if (_layeredObjectsArray[i] == null)
                {
                    continue;
                }
                _layeredObjectsArray[i].GUIColor = Color.Lerp(_startingTintColors[i], _newTintColor, _curve.Evaluate(0f));
            }
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        if (_layeredObjectsArray == null)
        {
            return NodeSlotsFlags.S0;
        }
        if (ChangeDuration == 0f)
        {
            return NodeSlotsFlags.S0;
        }
        // Evaluating at exactly 1 makes the final colour independent of how far the last Update
        // got.
        for (int i = 0, loopTo = _layeredObjectsArray.Length - 1; i <= loopTo; i++)
        {
            if (_layeredObjectsArray[i] == null)
            {
                continue;
            }
            _layeredObjectsArray[i].GUIColor = Color.Lerp(_startingTintColors[i], _newTintColor, _curve.Evaluate(1f));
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
        ChangeGUIColorOverTimeLogicOrder newOrder =
            CreateInstance<ChangeGUIColorOverTimeLogicOrder>();
        newOrder.LogicOrderID = LogicOrderID;
        newOrder.AvailableSignalsIN = AvailableSignalsIN;
        newOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        newOrder.OrderDuration = OrderDuration;
        newOrder.ChangeDuration = ChangeDuration;
        newOrder.NewTintColor = NewTintColor;
        newOrder.Curve = Curve;
        // The count is set before the array. The array is then replaced by a shallow clone: it
        // refers to the same components but is a separate array.
        newOrder.AffectedObjectsCount = AffectedObjectsCount;
        newOrder.AffectedObjectsArray = (WithGUIElementsComponent[])AffectedObjectsArray.Clone();
        newOrder.UseIDI = UseIDI;
        return newOrder;
    }

    public override string ToString()
    {
        return "Change GUI Color over time";
    }
}

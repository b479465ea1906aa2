/*
 * Blends the TintColor of a list of PlaneObjectVisual objects from their current colors to
 * NewTintColor over ChangeDuration, shaped by an AnimationCurve. OrderExecutionStart looks up each
 * listed object in ComponentManager by ID and records its starting color in a parallel array.
 * OrderExecutionUpdate advances the blend each frame, and OrderExecutionFinish writes the curve's
 * end value. A zero duration sets the color at once in Start. The count property keeps the
 * serialized list sized to its count between 1 and 100.
 */
using UnityEngine;
using System.Linq;

public class ChangeTintColorOverTimeLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private Color _newTintColor = Color.white;
    public bool UseIDI
    {
        get
        {
            return _useIDI;
        }
        set
        {
            _useIDI = value;
        }
    }
    [SerializeField]
    private float _changeDuration;
    [SerializeField]
    private PlaneObjectVisual[] _affectedObjects;
    [SerializeField]
    private AnimationCurve _curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    [SerializeField]
    private bool _useIDI;
    [SerializeField]
    private int _affectedObjectsCount = 1;
    [SerializeField]
    private Vector2 _scrollVectorForObjectsArray;
    private float _elapsedTime;
    /// <summary>
    /// Run-time targets, matching AffectedObjectsArray index for index; slots stay null where the
    /// lookup did not give a PlaneObjectVisual.
    /// </summary>
    private PlaneObjectVisual[] _layeredObjectsArray;
    /// <summary>
    /// Colors read at start for each target; index i belongs to target i and stays default where
    /// the target is null.
    /// </summary>
    private Color[] _startingTintColors;
    /// <summary>
    /// A null array is replaced through AffectedObjectsCount = 0. That value is raised to 1 and
    /// gives a one-slot array, so this never returns null.
    /// </summary>
    public PlaneObjectVisual[] AffectedObjectsArray
    {
        get
        {
            if (_affectedObjects == null)
            {
                AffectedObjectsCount = 0;
            }
            return _affectedObjects;
        }
        private set
        {
            _affectedObjects = value;
        }
    }
    /// <summary>
    /// Resizing keeps existing entries up to the new length: 4 to 6 adds two null slots, and 4 to 1
    /// keeps only the first.
    /// </summary>
    public int AffectedObjectsCount
    {
        get
        {
            return _affectedObjectsCount;
        }
        set
        {
            int newValue = Mathf.Clamp(value, 1, 100);
            if (_affectedObjects == null)
            {
                _affectedObjectsCount = newValue;
                AffectedObjectsArray = new PlaneObjectVisual[_affectedObjectsCount];

            }
            else
            {
                if (newValue == _affectedObjectsCount)
                {
                    return;
                }
                _affectedObjectsCount = newValue;
                PlaneObjectVisual[] tmpArray = AffectedObjectsArray;
                AffectedObjectsArray = new PlaneObjectVisual[_affectedObjectsCount];
                for (int i = 0, count = Mathf.Min(tmpArray.Length, AffectedObjectsArray.Length); i < count; i++)
                {
                    AffectedObjectsArray[i] = tmpArray[i];
                }
            }
        }
    }
    public Vector2 ScrollVectorForObjectArray
    {
        get
        {
            return _scrollVectorForObjectsArray;
        }
        set
        {
            _scrollVectorForObjectsArray = value;
        }
    }
    /// <summary>
    /// Mirrors the value into OrderDuration so the graph runs the order for the full change;
    /// negative input is stored as 0.
    /// </summary>
    public float ChangeDuration
    {
        get
        {
            return _changeDuration;
        }
        set
        {
            _changeDuration = Mathf.Max(0f, value);
            OrderDuration = _changeDuration;
        }
    }
    public Color NewTintColor
    {
        get
        {
            return _newTintColor;
        }
        set
        {
            _newTintColor = value;
        }
    }
    public AnimationCurve Curve
    {
        get
        {
            return _curve;
        }
        set
        {
            _curve = value;
        }
    }
    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(240f, 200f);
        }
    }
    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.ChangeTintColorOverTimeOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return @"Changes TintColor over time.
General:.
GUI:.
LODuration: The same as ChangeDuration.
SlotsOut: S0-Always returned.";
    }


    /// <summary>
    /// Zero duration means the color was already set in Start. A null target array means Start has
    /// not run.
    /// </summary>
    public override void OrderExecutionUpdate(float deltaTime)
    {
        if (ChangeDuration == 0f)
        {
            return;
        }
        if (_layeredObjectsArray == null)
        {
            return;
        }

        _elapsedTime += deltaTime;
        // Example: ChangeDuration 4 after 1 elapsed gives t = 0.25. With the linear default, a
        // start of black blending to white gives grey at 0.25 per channel, alpha included.
        float t = Mathf.Clamp01(_elapsedTime / ChangeDuration);

        for (int i = 0; i < _layeredObjectsArray.Length; i++)
        {
            if (_layeredObjectsArray[i] == null)
            {
                continue;
            }
            _layeredObjectsArray[i].TintColor = Color.Lerp(_startingTintColors[i], _newTintColor, _curve.Evaluate(t));
        }

    }

    /// <summary>
    /// Resets the elapsed time and rebuilds both arrays on each start, so a repeated run blends
    /// from the colors present at that moment.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        _elapsedTime = 0f;
        _layeredObjectsArray = new PlaneObjectVisual[AffectedObjectsArray.Length];
        _startingTintColors = new Color[AffectedObjectsArray.Length];
        for (int i = 0; i < AffectedObjectsArray.Length; i++)
        {
            if (AffectedObjectsArray[i] == null)
            {
                continue;
            }
            // The ID gets logic's ArchitectureComponentIDI appended when UseIDI is set, so the
            // same order can point at a per-instance object.
            ComponentManager.RetrievePlaneObject(AffectedObjectsArray[i].ArchitectureComponentID + (UseIDI ? logic.ArchitectureComponentIDI : string.Empty), out PlaneObject planeObject);
            if (planeObject is PlaneObjectVisual planeObjectVisual)
            {
                _layeredObjectsArray[i] = planeObjectVisual;
                _startingTintColors[i] = planeObjectVisual.TintColor;
            }
        }
        // Zero duration skips the curve and sets the final color immediately; Update and Finish
        // then return early.
        if (ChangeDuration == 0f)
        {
            foreach (PlaneObjectVisual planeObjectVisual in _layeredObjectsArray)
            {
                if (planeObjectVisual == null)
                {
                    continue;
                }
                planeObjectVisual.TintColor = NewTintColor;
            }
        }
        else
        {
            // Writes the curve's value at t = 0 at once, so the blend's first frame is not left at
            // the old color when the curve starts above 0.
            for (int i = 0; i < _layeredObjectsArray.Length; i++)
            {
                if (_layeredObjectsArray[i] == null)
                {
                    continue;
                }
                _layeredObjectsArray[i].TintColor = Color.Lerp(_startingTintColors[i], _newTintColor, _curve.Evaluate(0f));
            }
        }
    }

    /// <summary>
    /// Returns S0 on every path. For timed changes it writes the value at t = 1, so the final color
    /// does not depend on frame timing.
    /// </summary>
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
        for (int i = 0; i < _layeredObjectsArray.Length; i++)
        {
            if (_layeredObjectsArray[i] == null)
            {
                continue;
            }
            _layeredObjectsArray[i].TintColor = Color.Lerp(_startingTintColors[i], _newTintColor, _curve.Evaluate(1f));
        }
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder()
    {
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    /// <summary>
    /// The AnimationCurve and the objects listed in the array are shared with the source. The array
    /// itself is a new copy made by Clone.
    /// </summary>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        ChangeTintColorOverTimeLogicOrder baseLogicOrder = CreateInstance<ChangeTintColorOverTimeLogicOrder>();
        baseLogicOrder.LogicOrderID = LogicOrderID;
        baseLogicOrder.AvailableSignalsIN = AvailableSignalsIN;
        baseLogicOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        baseLogicOrder.OrderDuration = OrderDuration;
        baseLogicOrder.ChangeDuration = ChangeDuration;
        baseLogicOrder.NewTintColor = NewTintColor;
        baseLogicOrder.Curve = Curve;
        // The count is set first so the setter allocates; the cloned array then replaces that
        // allocation.
        baseLogicOrder.AffectedObjectsCount = AffectedObjectsCount;
        baseLogicOrder.AffectedObjectsArray = (PlaneObjectVisual[])AffectedObjectsArray.Clone();
        baseLogicOrder.UseIDI = UseIDI;
        return baseLogicOrder;
    }
    public override string ToString()
    {
        return "Change TintColor over time";
    }
}

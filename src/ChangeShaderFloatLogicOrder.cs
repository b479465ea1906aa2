/*
 * Sets a named float shader property on a group of PlaneObjectVisual objects, either at once or
 * eased over ChangeDuration with an AnimationCurve. Targets come either from a hand-filled array
 * of plane objects, looked up by ID in ComponentManager, or from every visual under a start layer
 * object, minus an exclusion list. OrderExecutionStart collects the targets and their starting
 * values into two parallel arrays. OrderExecutionUpdate advances the blend each frame, and
 * OrderExecutionFinish writes the curve's end value. The count properties keep the serialized
 * arrays sized to their counts, keeping existing entries on resize.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ChangeShaderFloatLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Target value, held between 0 and 1 by the NewValue setter.
    /// </summary>
    [SerializeField]
    private float _newValue = 0.5f;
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
    private string _shaderPropertyName;
    /// <summary>
    /// Editor-assigned targets used when the hierarchical mode is off. Their IDs are used for
    /// lookup; the objects themselves are not changed.
    /// </summary>
    [SerializeField]
    private PlaneObjectVisual[] _affectedObjects;
    [SerializeField]
    private AnimationCurve _curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    [SerializeField]
    private bool _useIDI;
    [SerializeField]
    private bool _hierarchicalEffectOnSceneChildren;
    [SerializeField]
    private BaseLayerComponent _hierarchicalStartObject;
    [SerializeField]
    private BaseLayerComponent[] _excludeFromHierarchy;
    /// <summary>
    /// Sized from 0, unlike the affected-object count, so the exclusion list may be empty.
    /// </summary>
    [SerializeField]
    private int _excludeFromHierarchyCount;

    [SerializeField]
    private int _affectedObjectsCount = 1;
    [SerializeField]
    private Vector2 _scrollVectorForObjectsArray;
    /// <summary>
    /// Run-time state filled by OrderExecutionStart and read by Update and Finish; it is not
    /// serialized.
    /// </summary>
    private float _elapsedTime;
    private PlaneObjectVisual[] _planeObjectVisualArray;
    /// <summary>
    /// Runs parallel to _planeObjectVisualArray: index i holds the value read from visual i at
    /// start, and stays 0 where the visual is null.
    /// </summary>
    private float[] _startingFloatValues;
    public bool HierarchicalEffectOnSceneChildren
    {
        get
        {
            return _hierarchicalEffectOnSceneChildren;
        }
        set
        {
            _hierarchicalEffectOnSceneChildren = value;
        }
    }
    public BaseLayerComponent HierarchicalStartObject
    {
        get
        {
            return _hierarchicalStartObject;
        }
        set
        {
            _hierarchicalStartObject = value;
        }
    }
    public string ShaderPropertyName
    {
        get
        {
            return _shaderPropertyName;
        }
        set
        {
            _shaderPropertyName = value;
        }
    }
    /// <summary>
    /// Never returns null: a null array triggers AffectedObjectsCount = 0, which is raised to 1 and
    /// allocates a one-slot array.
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
    /// Resizing keeps the leading entries. Example: going from 3 to 5 keeps items 0 to 2 and adds
    /// two null slots, while going from 5 to 2 drops items 2 to 4. Values are held between 1 and
    /// 100.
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
       /// <summary>
       /// A null array is replaced by an empty one through ExcludeFromHierarchyCount = 0, so
       /// callers get an array of length 0 instead of null.
       /// </summary>
       public BaseLayerComponent[] ExcludeFromHierarchyArray
    {
        get
        {
            if (_excludeFromHierarchy == null)
            {
                ExcludeFromHierarchyCount = 0;
            }
            return _excludeFromHierarchy;
        }
        private set
        {
            _excludeFromHierarchy = value;
        }
    }
    /// <summary>
    /// Works like AffectedObjectsCount, but clamps to 0..100, so 0 gives an empty exclusion array.
    /// </summary>
    public int ExcludeFromHierarchyCount
    {
        get
        {
            return _excludeFromHierarchyCount;
        }
        set
        {
            int newValue = Mathf.Clamp(value, 0, 100);
            if (_excludeFromHierarchy == null)
            {
                _excludeFromHierarchyCount = newValue;
                ExcludeFromHierarchyArray = new BaseLayerComponent[_excludeFromHierarchyCount];

            }
            else
            {
                if (newValue == _excludeFromHierarchyCount)
                {
                    return;
                }
                _excludeFromHierarchyCount = newValue;
                BaseLayerComponent[] tmpArray = ExcludeFromHierarchyArray;
                ExcludeFromHierarchyArray = new BaseLayerComponent[_excludeFromHierarchyCount];
                for (int i = 0, count = Mathf.Min(tmpArray.Length, ExcludeFromHierarchyArray.Length); i < count; i++)
                {
                    ExcludeFromHierarchyArray[i] = tmpArray[i];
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
    /// Writing here also sets OrderDuration, so the graph waits for the whole change; negative
    /// input becomes 0.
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
    public float NewValue
    {
        get
        {
            return _newValue;
        }
        set
        {
            _newValue = Mathf.Clamp01(value);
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
            return new Vector2(240f, 220f);
        }
    }
    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.ChangeShaderFloatOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return @"Changes Shader Float Prop.
General: .
GUI: .
SlotsOut: S0-Always returned.";
    }

    /// <summary>
    /// With zero duration the value was already set in OrderExecutionStart. A null target array
    /// means Start found no start object.
    /// </summary>
    public override void OrderExecutionUpdate(float deltaTime)
    {
        if (ChangeDuration == 0f)
        {
            return;
        }
        if (_planeObjectVisualArray == null)
        {
            return;
        }

        _elapsedTime += deltaTime;
        // Example: ChangeDuration 2 after 0.5 elapsed gives t = 0.25; with the default linear
        // curve, a start of 0 and a target of 0.8 give 0.2. Clamping holds t at 1 once time runs
        // past the duration.
        float t = Mathf.Clamp01(_elapsedTime / ChangeDuration);

        for (int i = 0; i < _planeObjectVisualArray.Length; i++)
        {
            if (_planeObjectVisualArray[i] == null)
            {
                continue;
            }
            _planeObjectVisualArray[i].SetShaderFloatProperty(ShaderPropertyName, Mathf.Lerp(_startingFloatValues[i], NewValue, Curve.Evaluate(t)));
        }

    }

    /// <summary>
    /// Resets the elapsed time and target list first, so a restarted order blends again from the
    /// current values instead of reusing the last run.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        _elapsedTime = 0f;
        _planeObjectVisualArray = null;
        // In hierarchical mode a missing start object, or a failed lookup of it, returns with the
        // target array still null. Update and Finish then do nothing.
        if (HierarchicalEffectOnSceneChildren)
        {
            if (HierarchicalStartObject == null)
            {
                return;
            }
            List<PlaneObjectVisual> layeredVisualObjectsList = new List<PlaneObjectVisual>(30);
            // The lookup key is the start object's ID, with logic's ArchitectureComponentIDI
            // appended when UseIDI is set. This lets one order target a per-instance copy of the
            // object.
            ComponentManager.RetrieveLayerObject(HierarchicalStartObject.ArchitectureComponentID + (UseIDI ? logic.ArchitectureComponentIDI : string.Empty), out BaseLayerComponent bLayerObject);
            if (bLayerObject == null)
            {
                return;
            }
            // Gathers every PlaneObjectVisual under the found layer object into the list, skipping
            // those in the exclusion array.
            bLayerObject.LayerSystemCache.CollectAllPlaneObjectVisualFromChildren(ref layeredVisualObjectsList, ExcludeFromHierarchyArray);
            _planeObjectVisualArray = layeredVisualObjectsList.ToArray();
            _startingFloatValues = new float[_planeObjectVisualArray.Length];
            for (int i = 0; i < _planeObjectVisualArray.Length; i++)
            {
                if (_planeObjectVisualArray[i] == null)
                {
                    continue;
                }
                _startingFloatValues[i] = _planeObjectVisualArray[i].GetShaderFloatProperty(ShaderPropertyName);
            }
        }
        else
        {
            // The target array matches AffectedObjectsArray index for index. Unset slots and
            // lookups that do not give a PlaneObjectVisual stay null and are skipped later.
            _planeObjectVisualArray = new PlaneObjectVisual[AffectedObjectsArray.Length];
            _startingFloatValues = new float[AffectedObjectsArray.Length];
            for (int i = 0; i < AffectedObjectsArray.Length; i++)
            {
                if (AffectedObjectsArray[i] == null)
                {
                    continue;
                }
                ComponentManager.RetrievePlaneObject(AffectedObjectsArray[i].ArchitectureComponentID + (UseIDI ? logic.ArchitectureComponentIDI : string.Empty), out PlaneObject planeObject);
                // The "as" cast leaves null when the retrieved plane object is not a visual, so
                // those entries are never read or written.
                _planeObjectVisualArray[i] = planeObject as PlaneObjectVisual;
                if (_planeObjectVisualArray[i] != null)
                {
                    _startingFloatValues[i] = _planeObjectVisualArray[i].GetShaderFloatProperty(ShaderPropertyName);
                }
            }
        }

        // Zero duration jumps straight to NewValue, leaving the curve unused.
        if (ChangeDuration == 0f)
        {
            foreach (PlaneObjectVisual planeObjectVisual in _planeObjectVisualArray)
            {
                if (planeObjectVisual == null)
                {
                    continue;
                }
                planeObjectVisual.SetShaderFloatProperty(ShaderPropertyName, NewValue);
            }
        }
        else
        {
            // Applies the curve at t = 0 right away, so a curve that does not start at 0 takes
            // effect on the first frame.
            for (int i = 0; i < _planeObjectVisualArray.Length; i++)
            {
                if (_planeObjectVisualArray[i] == null)
                {
                    continue;
                }
                _planeObjectVisualArray[i].SetShaderFloatProperty(ShaderPropertyName, Mathf.Lerp(_startingFloatValues[i], NewValue, Curve.Evaluate(0f)));
            }
        }



    }

    /// <summary>
    /// Returns S0 on every path. For a timed change it writes the curve's value at t = 1, so the
    /// last value does not depend on how frame times added up.
    /// </summary>
    public override NodeSlotsFlags OrderExecutionFinish()
    {
        if (_planeObjectVisualArray == null)
        {
            return NodeSlotsFlags.S0;
        }
        if (ChangeDuration == 0f)
        {
            return NodeSlotsFlags.S0;
        }
        for (int i = 0; i < _planeObjectVisualArray.Length; i++)
        {
            if (_planeObjectVisualArray[i] == null)
            {
                continue;
            }
            _planeObjectVisualArray[i].SetShaderFloatProperty(ShaderPropertyName, Mathf.Lerp(_startingFloatValues[i], NewValue, Curve.Evaluate(1f)));
        }

        return NodeSlotsFlags.S0;
    }

    /// <summary>
    /// Only the signal slots are set here; OrderDuration follows ChangeDuration through its setter.
    /// </summary>
    public override void InitialiseLogicOrder()
    {

        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    /// <summary>
    /// Setting ChangeDuration after OrderDuration overwrites OrderDuration with ChangeDuration in
    /// the copy. The copy shares the same AnimationCurve instance.
    /// </summary>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        ChangeShaderFloatLogicOrder baseLogicOrder = CreateInstance<ChangeShaderFloatLogicOrder>();
        baseLogicOrder.LogicOrderID = LogicOrderID;
        baseLogicOrder.AvailableSignalsIN = AvailableSignalsIN;
        baseLogicOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        baseLogicOrder.OrderDuration = OrderDuration;
        baseLogicOrder.ChangeDuration = ChangeDuration;
        baseLogicOrder.NewValue = NewValue;
        baseLogicOrder.ShaderPropertyName = ShaderPropertyName;
        baseLogicOrder.Curve = Curve;
        // The count is set before the array so the setter sizes things first. ToArray then gives
        // the copy its own array holding the same object references.
        baseLogicOrder.AffectedObjectsCount = AffectedObjectsCount;
        baseLogicOrder.AffectedObjectsArray = AffectedObjectsArray.ToArray();
        baseLogicOrder.UseIDI = UseIDI;
        baseLogicOrder.HierarchicalEffectOnSceneChildren = HierarchicalEffectOnSceneChildren;
        baseLogicOrder.HierarchicalStartObject = HierarchicalStartObject;
        // The same order applies to the exclusion list, so editing either array on the copy leaves
        // the source's arrays unchanged.
        baseLogicOrder.ExcludeFromHierarchyCount = ExcludeFromHierarchyCount;
        baseLogicOrder.ExcludeFromHierarchyArray = ExcludeFromHierarchyArray.ToArray();

        return baseLogicOrder;
    }
    public override string ToString()
    {
        return "Change Shader Float Prop.";
    }
}

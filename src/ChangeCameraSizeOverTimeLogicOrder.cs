/*
 * Animates the camera's size from its value at order start to NewSize over ChangeDuration seconds,
 * shaped by SizeCurve. It follows the same Start/Update/Finish pattern as the position version.
 * Start stores the size and resets the timer, Update writes interpolated sizes to
 * GameVisualisationManager.Instance.CameraSize, and Finish applies the curve's end value. A zero
 * duration sets NewSize at once.
 */
using UnityEngine;

public class ChangeCameraSizeOverTimeLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    float _changeDuration;

    /// <summary>
    /// Runtime progress timer; it is not serialized or copied, and Start resets it.
    /// </summary>
    float _elapsedTime;

    [SerializeField]
    float _newSize = 384.5f;

    [SerializeField]
    AnimationCurve _sizeCurve = AnimationCurve.Linear(0, 0, 1, 1);

    /// <summary>
    /// Reference size for every interpolation, read from the camera in OrderExecutionStart.
    /// </summary>
    float _startingSize;

    public float ChangeDuration
    {
        get { return _changeDuration; }
        set
        {
            // Clamped at zero and copied into OrderDuration, so the graph waits exactly for the
            // resize.
            _changeDuration = Mathf.Max(0f, value);
            OrderDuration = _changeDuration;
        }
    }

    public float NewSize
    {
        get { return _newSize; }
        set { _newSize = value; }
    }

    public AnimationCurve SizeCurve
    {
        get { return _sizeCurve; }
        set { _sizeCurve = value; }
    }
    #region implemeted abstract members of BaseLogicOrder

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(240, 110); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.ChangeCameraSizeOverTimeOrderColor; }
    }

    public override string GetHelpString()
    {
        return
@"Changes Camera Size over time.
General:.
GUI:.
LODuration: The same as ChangeDuration.
SlotsOut: S0-Always returned.";
    }

    public override void OrderExecutionUpdate(float deltaTime)
    {
        // Zero duration was already handled in Start; skipping here also keeps the division below
        // from dividing by zero.
        if (ChangeDuration == 0f)
            return;

        _elapsedTime += deltaTime;
        // Example: from size 100 toward 200 with a linear curve and duration 4, 1 s elapsed gives
        // time 0.25 and size 125.
        float time = Mathf.Clamp01(_elapsedTime / ChangeDuration);

        GameVisualisationManager.Instance.CameraSize = Mathf.Lerp(_startingSize, _newSize, _sizeCurve.Evaluate(time));
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        _elapsedTime = 0f;
        _startingSize = GameVisualisationManager.Instance.CameraSize;

        // A zero duration writes NewSize directly, bypassing the curve.
        if (ChangeDuration == 0f)
            GameVisualisationManager.Instance.CameraSize = NewSize;
        else
            GameVisualisationManager.Instance.CameraSize = Mathf.Lerp(_startingSize, _newSize, _sizeCurve.Evaluate(0));
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        if (ChangeDuration == 0f)
            return NodeSlotsFlags.S0;

        // The final size comes from the curve at 1, so a curve ending below 1 stops short of
        // NewSize.
        GameVisualisationManager.Instance.CameraSize = Mathf.Lerp(_startingSize, _newSize, _sizeCurve.Evaluate(1f));

        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder()
    {
        AvailableSignalsIN = NodeSlotsFlags.S0;

        AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = CreateInstance<ChangeCameraSizeOverTimeLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;
        copy.ChangeDuration = ChangeDuration;
        copy.NewSize = NewSize;
        // Shares the same AnimationCurve object with the copy rather than duplicating its keys.
        copy.SizeCurve = SizeCurve;

        return copy;
    }
    #endregion

    public override string ToString()
    {
        return "Change Camera Size over time";
    }
}

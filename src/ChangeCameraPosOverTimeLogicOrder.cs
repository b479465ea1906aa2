/*
 * Moves the camera from where it is when the order starts to NewPos over ChangeDuration seconds,
 * with separate curves shaping X and Y progress. Start records the starting position and resets
 * the timer. Each Update adds the frame's delta and writes an interpolated position to
 * GameVisualisationManager.Instance.CameraPosition. Finish snaps to the curves' end values. A zero
 * duration turns the move into an instant jump.
 */
using UnityEngine;

public class ChangeCameraPosOverTimeLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    float _changeDuration;

    float _elapsedTime;

    [SerializeField]
    Vector2 _newPos = Vector2.zero;

    [SerializeField]
    AnimationCurve _xCurve = AnimationCurve.Linear(0, 0, 1, 1);

    [SerializeField]
    AnimationCurve _yCurve = AnimationCurve.Linear(0, 0, 1, 1);

    /// <summary>
    /// Captured at start and not serialized; every interpolation runs from this value, not from the
    /// camera's current position.
    /// </summary>
    Vector2 _startingPos = Vector2.zero;

    public float ChangeDuration
    {
        get { return _changeDuration; }
        set
        {
            // Clamped at zero and mirrored into OrderDuration, so the node lasts exactly as long
            // as the move.
            _changeDuration = Mathf.Max(0f, value);
            OrderDuration = _changeDuration;
        }
    }

    public Vector2 NewPos
    {
        get { return _newPos; }
        set { _newPos = value; }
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

    #region implemeted abstract members of BaseLogicOrder

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(240, 140); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.ChangeCameraPosOverTimeOrderColor; }
    }

    public override string GetHelpString()
    {
        return
@"Changes Camera Position over time.
General:.
GUI:.
LODuration: The same as ChangeDuration.
SlotsOut: S0-Always returned.";
    }

    public override void OrderExecutionUpdate(float deltaTime)
    {
        // With zero duration, Start has already placed the camera at NewPos; returning here also
        // avoids dividing by zero below.
        if (ChangeDuration == 0f)
            return;

        _elapsedTime += deltaTime;
        // With ChangeDuration 2 and 0.5 s elapsed, time is 0.25, and each axis uses its own curve
        // at 0.25. Clamp01 holds later frames at 1, and Mathf.Lerp clamps its factor, so curve
        // values outside 0..1 stop at the ends.
        float time = Mathf.Clamp01(_elapsedTime / ChangeDuration);

        GameVisualisationManager.Instance.CameraPosition = new Vector2(Mathf.Lerp(_startingPos.x, _newPos.x, _xCurve.Evaluate(time)),
            Mathf.Lerp(_startingPos.y, _newPos.y, _yCurve.Evaluate(time)));
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        _elapsedTime = 0f;
        _startingPos = GameVisualisationManager.Instance.CameraPosition;

        // Uses the curves at 0 instead of assuming the start position, so a curve that does not
        // begin at 0 makes the camera jump immediately.
        if (ChangeDuration == 0f)
            GameVisualisationManager.Instance.CameraPosition = NewPos;
        else
            GameVisualisationManager.Instance.CameraPosition = new Vector2(Mathf.Lerp(_startingPos.x, _newPos.x, _xCurve.Evaluate(0)),
                Mathf.Lerp(_startingPos.y, _newPos.y, _yCurve.Evaluate(0)));
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        if (ChangeDuration == 0f)
            return NodeSlotsFlags.S0;

        // Forces the value at curve time 1, completing a move whose last update stopped short of
        // full progress.
        GameVisualisationManager.Instance.CameraPosition = new Vector2(Mathf.Lerp(_startingPos.x, _newPos.x, _xCurve.Evaluate(1f)),
            Mathf.Lerp(_startingPos.y, _newPos.y, _yCurve.Evaluate(1f)));

        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder()
    {
        AvailableSignalsIN = NodeSlotsFlags.S0;

        AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = CreateInstance<ChangeCameraPosOverTimeLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;
        copy.ChangeDuration = ChangeDuration;
        copy.NewPos = NewPos;
        // The copy refers to the same AnimationCurve objects, so editing keys on one node's curve
        // also changes the other's.
        copy.XCurve = XCurve;
        copy.YCurve = YCurve;

        return copy;
    }
    #endregion

    public override string ToString()
    {
        return "Change Camera Pos over time";
    }
}

/*
 * Sets up a camera fade node in the logic graph. When the order starts, it passes the start
 * colour, end colour and fade duration to GameVisualisationManager.CameraFade, and when it
 * finishes it emits S0. The fade duration also serves as the order's OrderDuration, so the
 * FadeDuration setter keeps the two in step. InitialiseLogicOrder re-applies the serialized value
 * through that setter.
 */
using UnityEngine;

public class CameraFadeLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    Color _startColor = new Color(0, 0, 0, 1f);

    [SerializeField]
    Color _endColor = new Color(0, 0, 0, 0f);

    [SerializeField]
    float _fadeDuration = 1f;

    public Color StartColor
    {
        get { return _startColor; }
        set { _startColor = value; }
    }

    public Color EndColor
    {
        get { return _endColor; }
        set { _endColor = value; }
    }

    public float FadeDuration
    {
        get { return _fadeDuration; }
        set
        {
            // Negative durations are clamped to 0, and OrderDuration is overwritten each time so
            // the order lasts exactly as long as the fade; for example, setting -2 gives 0 for
            // both.
            _fadeDuration = Mathf.Max(0f, value);
            OrderDuration = _fadeDuration;
        }
    }
    #region implemeted abstract members of BaseLogicOrder

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 115); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.CameraFadeLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return
@"Camera Fade
General: Sets fading effect on camera.
GUI: StartColor,EndColor - colors used to set fade effect (Alpha is used too.), FadeDuration - duration of the fade effect.
LODuration: Same as FadeDuration
SlotsOut: S0-Always returned.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        GameVisualisationManager.CameraFade(StartColor, EndColor, FadeDuration, false);
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder()
    {
        AvailableSignalsIN = NodeSlotsFlags.S0;

        AvailableSignalsOUT = NodeSlotsFlags.S0;

        // Goes through the property rather than the field, so a value loaded from serialization is
        // also clamped and copied into OrderDuration.
        FadeDuration = _fadeDuration;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = CreateInstance<CameraFadeLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;
        copy.StartColor = StartColor;
        copy.EndColor = EndColor;
        // Assigned after OrderDuration, so the setter replaces the copied OrderDuration with the
        // copied fade duration.
        copy.FadeDuration = FadeDuration;

        return copy;
    }
    #endregion

    public override string ToString()
    {
        return "Camera Fade";
    }
}

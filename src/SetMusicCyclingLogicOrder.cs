/*
 * Turns music cycling on or off on the active audio manager when the order starts, by setting its
 * MusicCyclingOn to the serialized MusicCycling flag. It is instantaneous and always yields S0.
 */
using UnityEngine;

public class SetMusicCyclingLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Defaults to false, so a new node turns cycling off.
    /// </summary>
    [SerializeField]
    bool _musicCycling;

    public bool MusicCycling
    {
        get { return _musicCycling; }
        set { _musicCycling = value; }
    }
    #region implemeted abstract members of BaseLogicOrder

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 90); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.SetMusicCyclingLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return
@"Set Music Cycling
General: .
GUI: .
LODuration: Immediately.
SlotsOut: S0-Always returned.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // The as cast gives null when AudioManager.Instance is missing or is not a
        // WendigoAudioManager.
        var audioManager = AudioManager.Instance as WendigoAudioManager;
        // In that case nothing is changed, yet the node still finishes with S0.
        if (audioManager == null)
            return;

        audioManager.MusicCyclingOn = MusicCycling;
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

        // Zero duration lets the graph continue in the same step.
        OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = CreateInstance<SetMusicCyclingLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;
        copy.MusicCycling = MusicCycling;

        return copy;
    }
    #endregion

    public override string ToString()
    {
        return "Set Music Cycling";
    }
}

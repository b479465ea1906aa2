/*
 * Branches on whether a named sound is playing. At start it asks
 * AudioManager.Instance.IsAudioSoundPlaying about SpecifyItem and stores S0 if it is, S1
 * otherwise. Finish returns the stored slot. OrderDuration is forced to 0, so the answer is used
 * without waiting.
 */
using UnityEngine;

public class IsSoundPlayingLogicOrder : BaseGUILogicOrder
{

    [SerializeField]
    string _specifyItem = string.Empty;

    /// <summary>
    /// Starts at S1, so a Finish without a preceding Start takes the not-playing branch.
    /// </summary>
    NodeSlotsFlags _result = NodeSlotsFlags.S1;

    public string SpecifyItem
    {
        get { return _specifyItem; }
        set
        {
            // A null assignment is ignored and the previous name kept, so this setter never turns
            // the empty-string default into null.
            if (value == null) return;
            _specifyItem = value;
        }
    }

    #region implemeted abstract members of BaseLogicOrder

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 90); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.IsSoundPlayingLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return
@"Is Audio SOUND Playing
General:.
GUI: AudioItem - specify item.
LODuration: Immediately.
SlotsOut: S0- Sound is playing S1 sound is not playing.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // The name is passed as is; an empty SpecifyItem still goes to the manager and this class
        // does not filter it.
        if (AudioManager.Instance.IsAudioSoundPlaying(SpecifyItem))
            _result = NodeSlotsFlags.S0;
        else
            _result = NodeSlotsFlags.S1;
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return _result;
    }

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;

        AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;

        // Zero duration: the graph moves on in the same step the question is asked.
        OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = CreateInstance<IsSoundPlayingLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;
        copy.SpecifyItem = SpecifyItem;

        return copy;
    }
    #endregion

    public override string ToString()
    {
        return "Is SOUND Playing?";
    }
}

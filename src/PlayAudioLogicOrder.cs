/*
 * Starts playback of a named audio item on the channel chosen by PlayType. Sound, Music and
 * Ambient each map to the matching static AudioManager call. Nothing plays when the item name is
 * missing. The node yields S0 right away, because InitialiseLogicOrder sets OrderDuration to 0.
 */
using UnityEngine;

public class PlayAudioLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    string _audioItem;

    [SerializeField]
    PlayAudioTypeEnum _playType = PlayAudioTypeEnum.Sound;

    public PlayAudioTypeEnum PlayType
    {
        get { return _playType; }
        set { _playType = value; }
    }

    public string AudioItem
    {
        get { return _audioItem; }
        set
        {
            // Null is ignored and the previous name kept, so a copy made from a node whose name is
            // null keeps its own default.
            if (value == null) return;
            _audioItem = value;
        }
    }

    #region implemeted abstract members of BaseLogicOrder

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 90); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.PlayAudioLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return
@"Play Audio Item
General: Plays selected audio item from current AudioManager.
GUI: PlayType - How it is played, AudioItem - What is played.
LODuration: Immediately.
SlotsOut: S0-Always returned.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Covers both null and empty names; the node still finishes normally with S0.
        if (string.IsNullOrEmpty(_audioItem))
            return;

        // A PlayType value outside these three cases matches nothing and plays nothing.
        switch (PlayType)
        {
            case PlayAudioTypeEnum.Sound:
                // The static call reads the stored field directly, not the property.
                AudioManager.PlaySound(_audioItem);
                break;
            case PlayAudioTypeEnum.Music:
                AudioManager.PlayMusic(_audioItem);
                break;
            case PlayAudioTypeEnum.Ambient:
                AudioManager.PlayAmbient(_audioItem);
                break;
        }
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

        OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = CreateInstance<PlayAudioLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;
        copy.AudioItem = AudioItem;
        copy.PlayType = PlayType;

        return copy;
    }
    #endregion

    public override string ToString()
    {
        return "Play Audio";
    }
}

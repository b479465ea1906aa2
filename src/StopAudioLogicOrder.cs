/*
 * Stops audio on the channel chosen by StopType when the order starts. For Sound it stops a single
 * named sound; for Music or Ambient it stops the whole channel, all through AudioManager's static
 * stop calls. It is instantaneous and always yields S0.
 */
using UnityEngine;

public class StopAudioLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    PlayAudioTypeEnum _stopType = PlayAudioTypeEnum.Sound;

    /// <summary>
    /// Only used for Sound; music and ambient are stopped without a name.
    /// </summary>
    [SerializeField]
    string _specifyItem = string.Empty;

    public PlayAudioTypeEnum StopType
    {
        get { return _stopType; }
        set { _stopType = value; }
    }

    public string SpecifyItem
    {
        // The setter ignores null, so this stays non-null and the emptiness check below is the
        // only guard needed.
        get { return _specifyItem; }
        set
        {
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
        get { return LogicGraphColorConstants.StopAudioLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return
@"Stop Audio Item
General: Stops audio type from current AudioManager.
GUI: StopType - What type to stop, AudioItem - specify item.
LODuration: Immediately.
SlotsOut: S0-Always returned.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        switch (StopType)
        {
            case PlayAudioTypeEnum.Sound:
                // An empty name stops nothing. This return leaves the whole method, but Finish
                // still returns S0.
                if (string.IsNullOrEmpty(SpecifyItem))
                    return;
                AudioManager.StopSound(SpecifyItem);
                break;
            case PlayAudioTypeEnum.Music:
                // SpecifyItem is not used here; StopMusic takes no item, so any music playing
                // through AudioManager is stopped.
                AudioManager.StopMusic();
                break;
            case PlayAudioTypeEnum.Ambient:
                // Like music, the ambient channel is stopped as a whole.
                AudioManager.StopAmbient();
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

        // Zero duration means the graph does not wait for any fade-out.
        OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = CreateInstance<StopAudioLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;
        copy.SpecifyItem = SpecifyItem;
        copy.StopType = StopType;

        return copy;
    }
    #endregion

    public override string ToString()
    {
        return "Stop Audio";
    }
}

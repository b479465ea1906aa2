/*
 * Sets the volume of one named audio category through AudioManager when the order starts, then
 * always signals output slot S0. The category name and target volume are serialized with the order
 * and carried over by MakeCopyOfLogicOrder. No runtime state is kept between start and finish.
 */
using UnityEngine;

public class AudioCategoryVolumeLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private string _audioCategory = string.Empty;
    public string AudioCategory
    {
        get { return _audioCategory; }
        // A null value is ignored and the previous name is kept, so setting through this property
        // never stores null. An empty string is still accepted.
        set
        {
            if (null == value)
            {
                return;
            }

            _audioCategory = value;
        }
    }

    [SerializeField]
    private float _newVolume = 0.5f;
    public float NewVolume
    {
        get { return _newVolume; }
        // The value is clamped to the 0..1 range, so 1.4 is stored as 1 and -0.2 as 0.
        set { _newVolume = Mathf.Clamp01(value); }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(230, 90);
        }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.AudioCategoryVolumeLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return "Audio Category Volume\n" +
               "General: Sets volume for audio category.\n" +
               "GUI: \n" +
               "LODuration: Immediately.\n" +
               "SlotsOut: S0- allways.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // With no category the AudioManager call is skipped, but OrderExecutionFinish still fires
        // S0, so the graph continues as if the volume had been set.
        if (string.IsNullOrEmpty(_audioCategory))
        {
            return;
        }

        AudioManager.ChangeCategoryVolume(_audioCategory, _newVolume);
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
        AudioCategoryVolumeLogicOrder copyLO = ScriptableObject.CreateInstance<AudioCategoryVolumeLogicOrder>();
        copyLO.LogicOrderID = LogicOrderID;
        copyLO.AvailableSignalsIN = AvailableSignalsIN;
        copyLO.AvailableSignalsOUT = AvailableSignalsOUT;
        copyLO.OrderDuration = OrderDuration;

        copyLO.AudioCategory = AudioCategory;
        copyLO.NewVolume = NewVolume;

        return copyLO;
    }

    public override string ToString()
    {
        return "Audio Category Volume";
    }
}

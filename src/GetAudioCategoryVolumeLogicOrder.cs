/*
 * Reads the current volume of a named audio category from AudioManager and branches on whether it
 * lies inside a configured range. It fires S0 when the volume is inside and S1 otherwise. The
 * branch is decided in OrderExecutionStart, kept in _result, and returned by OrderExecutionFinish.
 */
using UnityEngine;

/// <summary>
/// Lbound exclusive ubound inclusive
/// </summary>
public class GetAudioCategoryVolumeLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private string _audioCategory = string.Empty;
    public string AudioCategory
    {
        get { return _audioCategory; }
        set
        {
            // A null value is ignored, keeping the previous name.
            if (null == value)
            {
                return;
            }

            _audioCategory = value;
        }
    }

    [SerializeField]
    private float _lowerBound = 0;
    public float LowerBound
    {
        get { return _lowerBound; }
        // Both bounds are clamped to 0..1. Nothing keeps the lower bound below the upper one, and
        // when lower is not below upper no volume can reach S0.
        set { _lowerBound = Mathf.Clamp01(value); }
    }

    [SerializeField]
    private float _upperBound = 1;
    public float UpperBound
    {
        get { return _upperBound; }
        set { _upperBound = Mathf.Clamp01(value); }
    }

    /// <summary>
    /// Has no initializer, so it holds the enum's default until the first start sets it.
    /// </summary>
    private NodeSlotsFlags _result;

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(230, 120);
        }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.GetAudioCategoryVolumeLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return "Get Audio Category Volume\n" +
               "General: Gets volume for audio category.\n" +
               "GUI: LowerBound is Inclusive, Upper bound is Exclusive \n" +
               "LODuration: Immediately.\n" +
               "SlotsOut: S0-   if ((categoryVolume > _lowerBound) && (categoryVolume <= _upperBound)) , S1 Otherwise.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // An empty category takes the S1 branch without querying AudioManager.
        if (string.IsNullOrEmpty(_audioCategory))
        {
            _result = NodeSlotsFlags.S1;
            return;
        }

        float categoryVolume = AudioManager.GetAudioCategoryVolume(_audioCategory);

        // The volume must be strictly above the lower bound and at most the upper bound. With
        // bounds 0.2 and 0.5, a volume of 0.2 gives S1 and a volume of 0.5 gives S0.
        if ((categoryVolume > _lowerBound) &&
            (categoryVolume <= _upperBound))
        {
            _result = NodeSlotsFlags.S0;
        }
        else
        {
            _result = NodeSlotsFlags.S1;
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return _result;
    }

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        AvailableSignalsIN = NodeSlotsFlags.S0;
        // Two outputs, one for each branch.
        AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;

        OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        GetAudioCategoryVolumeLogicOrder copyLO = ScriptableObject.CreateInstance<GetAudioCategoryVolumeLogicOrder>();
        copyLO.LogicOrderID = LogicOrderID;
        copyLO.AvailableSignalsIN = AvailableSignalsIN;
        copyLO.AvailableSignalsOUT = AvailableSignalsOUT;
        copyLO.OrderDuration = OrderDuration;

        copyLO.AudioCategory = AudioCategory;
        copyLO.LowerBound = LowerBound;
        copyLO.UpperBound = UpperBound;

        return copyLO;
    }

    public override string ToString()
    {
        return "Get Audio Category Volume";
    }
}

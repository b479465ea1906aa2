/*
 * Runs one command against a sound sequence minigame when its node fires in the logic graph.
 * OrderExecutionStart resolves the assigned component through ComponentManager by its
 * ArchitectureComponentID and checks that both the component and its logic have the sound-sequence
 * types. It then reports a segment click or skips the game, as the serialized action enum selects.
 * The node finishes at once and signals slot S0 whatever happened, and MakeCopyOfLogicOrder
 * duplicates both the base settings and this class's own.
 */
using UnityEngine;
public class SoundSequenceMinigameControlLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Target set in the editor; at run time only its ArchitectureComponentID is read, to look up
    /// the live component through ComponentManager.
    /// </summary>
    [SerializeField]
    private SoundSequenceMinigameComponent _soundSequenceMinigameComp = null;

    /// <summary>
    /// Chooses the branch in OrderExecutionStart; a value matching neither handled case falls to
    /// the default branch, which only logs an error.
    /// </summary>
    [SerializeField]
    private SoundSequenceMinigameActionEnum _soundSequenceMinigameAction;

    public SoundSequenceMinigameComponent SoundSequenceMinigameComp
    {
        get
        {
            return _soundSequenceMinigameComp;
        }
        set
        {
            _soundSequenceMinigameComp = value;
        }
    }

    public SoundSequenceMinigameActionEnum SoundSequenceAction
    {
        get
        {
            return _soundSequenceMinigameAction;
        }
        set
        {
            _soundSequenceMinigameAction = value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(250, 90);
        }
    }

    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.SoundSequenceMinigameActionOrderColor;
        }
    }
    public override string GetHelpString()
    {
        return "Sound Sequence Minigame action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Each guard below returns quietly, with no call and no log, when the target is missing,
        // the caller is null, ComponentManager does not know the ID, or the component or its logic
        // has another type.
        if (SoundSequenceMinigameComp == null)
            return;

        if (logic == null)
            return;
        BaseGameComponent tempComp;
        if (!ComponentManager.RetrieveBaseGameComponent(SoundSequenceMinigameComp.ArchitectureComponentID, out tempComp))
            return;

        SoundSequenceMinigameComponent targetComponent = tempComp as SoundSequenceMinigameComponent;
        if (targetComponent == null)
            return;
        SoundSequenceMinigameComponentLogic targetLogic = targetComponent.ArchitectureComponentLogic as SoundSequenceMinigameComponentLogic;
        if (targetLogic == null)
            return;


        // For a segment click, the ID passed is that of whichever logic runs this node, not the
        // minigame's own ID.
        switch (SoundSequenceAction)
        {
            case SoundSequenceMinigameActionEnum.SequenceSegmentClick:
                {
                    // similar control as with SceneObject.IterateObjectAnimation() only that the animation is triggered by a different command
                    targetLogic.SequenceSegmentAction(logic.ArchitectureComponentID);
                }
                break;
            case SoundSequenceMinigameActionEnum.SkipMinigame:
                {
                    // as if winner is victorious in given minigame
                    targetLogic.SkipMinigameGame();
                }
                break;


            default:
                Debug.LogError("Not all  SoundSequenceMinigameActionEnum in " +
                    "SoundSequenceMinigameControlLogicOrder are implemented!");
                break;
        }
    }

    /// <summary>
    /// S0 is returned whatever happened in OrderExecutionStart, including an early return from a
    /// failed guard.
    /// </summary>
    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder()
    {
        // The base call comes first so that the three assignments below replace whatever defaults
        // it sets.
        base.InitialiseLogicOrder();

        // this logic order is not a derivation of TimedLogicOrder, so reset values that don't apply it:
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
        OrderDuration = 0.0f;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // Fields are copied one by one, so a field added to this class must also be copied here;
        // the component reference is shared rather than cloned, so both nodes target the same
        // minigame.
        SoundSequenceMinigameControlLogicOrder copy = ScriptableObject.CreateInstance<SoundSequenceMinigameControlLogicOrder>();

        // base class variables
        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        // derived class variables
        copy.SoundSequenceMinigameComp = this.SoundSequenceMinigameComp;
        copy.SoundSequenceAction = this.SoundSequenceAction;

        return copy;
    }

    public override string ToString()
    {
        return "SoundSequence Minigame Action";
    }
}

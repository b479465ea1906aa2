/*
 * A logic-graph node that sends a files-minigame action to a files-minigame component's logic:
 * either a file click, tagged with the calling logic's ID, or a skip. The target is resolved by ID
 * through ComponentManager and type-checked before the node acts. The node acts immediately and
 * reports slot S0. MakeCopyOfLogicOrder carries over its editor-set target and action.
 */
using UnityEngine;
public class FilesMinigameControlLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private FilesMinigameComponent _filesMinigameComp = null;

    [SerializeField]
    private FilesMinigameActionEnum _filesMinigameAction = FilesMinigameActionEnum.ObjectClick;
    public FilesMinigameComponent FilesMinigameComp
    {
        get
        {
            return _filesMinigameComp;
        }
        set
        {
            _filesMinigameComp = value;
        }
    }
    /// <summary>
    /// Exposes _filesMinigameAction; the switch and the copy both read it through this property.
    /// </summary>
    public FilesMinigameActionEnum FilesMinionAction
    {
        get
        {
            return _filesMinigameAction;
        }
        set
        {
            _filesMinigameAction = value;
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
            return LogicGraphColorConstants.FilesMinigameActionOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Files Minigame action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }
    /// <summary>
    /// Returns without acting if the target or the caller logic is missing, the ID lookup fails, or
    /// the component or its logic is of another type.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (FilesMinigameComp == null)
            return;
        if (logic == null)
            return;
        BaseGameComponent component;
        if (!ComponentManager.RetrieveBaseGameComponent(FilesMinigameComp.ArchitectureComponentID, out component))
            return;
        var target = component as FilesMinigameComponent;
        if (target == null)
            return;
        var targetLogic = target.ArchitectureComponentLogic as FilesMinigameComponentLogic;
        if (targetLogic == null)
            return;
        switch (FilesMinionAction)
        {
            case FilesMinigameActionEnum.ObjectClick:
                // The caller's ArchitectureComponentID is passed on; a caller with ID 5 leads to
                // FileClickAction(5).
                targetLogic.FileClickAction(logic.ArchitectureComponentID);
                break;
            // Skipping takes no ID.
            case FilesMinigameActionEnum.SkipMinigame:
                targetLogic.SkipMinigameGame();
                break;
            default:
                Debug.LogError("Not all  FilesMinigameActionEnum in FilesMinigameControlLogicOrder are implemented!");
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
        // One input and one output slot, both S0, and zero duration so the graph continues right
        // after start.
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;

        OrderDuration = 0f;
    }
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = ScriptableObject.CreateInstance<FilesMinigameControlLogicOrder>();

        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        copy.FilesMinigameComp = this.FilesMinigameComp;
        copy.FilesMinionAction = this.FilesMinionAction;
        return copy;
    }
    public override string ToString()
    {
        return "Files Minigame Action";
    }
}

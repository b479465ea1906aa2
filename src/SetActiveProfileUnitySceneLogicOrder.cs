/*
 * Stores a scene name on the node and, when a signal arrives, passes it to
 * ProfileManager.SetUnitySceneToActivepRofile, then exits on S0 every time. The name is kept in a
 * field serialized by Unity with the asset, and the same string is sent on every run.
 */
using UnityEngine;

public class SetActiveProfileUnitySceneLogicOrder :  BaseGUILogicOrder
{
    /// <summary>
    /// Starts as an empty string, and together with the setter's null check it is never null, so
    /// the profile manager receives an empty name rather than null when none is set.
    /// </summary>
    [SerializeField]
    private string _sceneToSet = string.Empty;

    public string SceneToSet
    {
        get
        {
            return this._sceneToSet;
        }

        set
        {
            // Null is ignored and the previous value is kept; for example, setting null after
            // "Menu" leaves "Menu".
            if (value == null)
            {
                return;
            }
            this._sceneToSet = value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(230f, 90f);
        }
    }

    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.SetActiveProfileUnitySceneLogicOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Unity Scene Set To Profile\nGeneral: Setis in active profile specified unity scene." + "\nGUI: ." + "\nLODuration: Immediately." + "\nSlotsOut: S0 always.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        MonoSingleton<ProfileManager>.Instance.SetUnitySceneToActivepRofile(this.SceneToSet);
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0;
        this.OrderDuration = 0f;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        SetActiveProfileUnitySceneLogicOrder profileSoftCursorFlagSetLogicOrder = ScriptableObject.CreateInstance<SetActiveProfileUnitySceneLogicOrder>();
        profileSoftCursorFlagSetLogicOrder.LogicOrderID = this.LogicOrderID;
        profileSoftCursorFlagSetLogicOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        profileSoftCursorFlagSetLogicOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        // Goes through the setter, whose null check never triggers here because the source value
        // is never null.
        profileSoftCursorFlagSetLogicOrder.SceneToSet = this.SceneToSet;
        return profileSoftCursorFlagSetLogicOrder;
    }

    public override string ToString()
    {
        return "Set Unity Scene To active profile";
    }
}

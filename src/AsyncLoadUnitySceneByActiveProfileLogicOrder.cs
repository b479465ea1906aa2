/*
 * Loads, in the background, the scene named by the active profile's UnityScene, and shows the load
 * progress as a percentage on the assigned text object while the order runs. OrderExecutionStart
 * begins the load and stores the handle. Each OrderExecutionUpdate call reads that handle until
 * the load is done. OrderExecutionFinish then fires S0.
 */
using UnityEngine;

public class AsyncLoadUnitySceneByActiveProfileLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private PlaneTextObject textObject;

    public PlaneTextObject MyProperty
    {
        get { return textObject; }
        set { textObject = value; }
    }

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 90); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.UnitySceneLoadByActiveProfileLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return "Unity Scene Load\n" +
               "General: Loads unity scene defined in active profile.\n" +
               "GUI: Scene to Load-Name of the scene which to load.\n" +
               "LODuration: Immediately.\n" +
               "SlotsOut: S0 but object will probably be destroyed.";
    }

    /// <summary>
    /// Stays null until OrderExecutionStart runs, so updates before that write no text.
    /// </summary>
    AsyncOperation async;
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        async = Application.LoadLevelAsync(MonoSingleton<ProfileManager>.Instance.ActiveProfile.UnityScene);
    }

    public override void OrderExecutionUpdate(float deltaTime)
    {
        if (async != null)
        {
            if (!async.isDone)
            {
                // Progress is scaled to a whole percent; for example, 0.456 becomes 45.6 and
                // rounds to 46, giving "Loading: 46 %".
                float value = Mathf.Round(async.progress * 100.0f);
                GeneralCommands.SetText(true, MyProperty, "Loading: " + value.ToString() + " %", false);
            }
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
        // MakeCopyOfLogicOrder sets a fixed 90 rather than copying this field.
        OrderDuration = 90;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        AsyncLoadUnitySceneByActiveProfileLogicOrder copy = ScriptableObject.CreateInstance<AsyncLoadUnitySceneByActiveProfileLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = 90;

        // The copy points at the same text object, and has no load handle until its own start
        // runs.
        copy.MyProperty = MyProperty;

        return copy;
    }

    public override string ToString()
    {
        return "ASYNC Load Unity Scene By active profile";
    }
}

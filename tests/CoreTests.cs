// The core jobs of the start: a scene shown from its templates, picking, logic graphs, signals, saving.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneBuilder;

public class CoreTests : GameTest
{
    /// <summary>A clickable plane object of 100x100 at the given centre of a full-screen plane.</summary>
    private static PlaneObjectVisual Obj(string id, float x, float y, bool clickThrough = false)
    {
        // The template is 100 by 100, centred at x, y measured from the top-left of the 1280 by
        // 768 plane that Tree builds. Turning collision detection on is what lets the picking
        // tests hit it.
        PlaneObjectVisual po = Template<PlaneObjectVisual>(id, 100, 100, x, y);
        po.CollisionDetection = true;
        // With click-through on, a click that lands on this object also goes on to whatever lies
        // behind it, as Front and Back show in the picking test.
        po.ClickThrough = clickThrough;
        return po;
    }

    /// <summary>Game / Part / Component / Plane templates holding the objects, and the managers.</summary>
    private static void Tree(params BaseLayerComponent[] objects)
    {
        // No further components are passed, so the part holds only the component with the plane.
        Tree(objects, new BaseLayerComponent[0]);
    }

    /// <summary>The same, with further game components beside the one that holds the plane.</summary>
    private static void Tree(BaseLayerComponent[] objects, BaseLayerComponent[] components)
    {
        // Every level is 1280 by 768, centred at 640, 384, so an object at x, y sits at world x -
        // 640, 384 - y. For A at 200, 200 that gives -440, 184, which the depth test checks.
        BaseGamePlane plane = Template<BaseGamePlane>("Plane", 1280, 768, 640, 384, objects);
        BaseGameComponent component = Template<BaseGameComponent>("Component", 1280, 768, 640, 384, plane);
        // Prepend puts the plane's component first among the part's children, ahead of extra
        // components such as the inventory in the save test.
        BaseGamePart part = Template<BaseGamePart>("Part", 1280, 768, 640, 384, components.Prepend(component).ToArray());
        Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, part));
    }

    /// <summary>Prints "name:S0" / "name:S1" for the out slots an order node fires.</summary>
    private static void Outs(LogicOrderGraphNode node, string name)
    {
        // The graph is read from the node, so the print orders join the same graph as the order
        // whose slots they follow.
        LogicGraph graph = (LogicGraph)node.GraphReference;
        // A run of the node fires one of the two slots, so counting these lines shows which branch
        // was taken.
        Link(graph, node, NodeSlotsFlags.S0, Order(graph, Print(name + ":S0")));
        Link(graph, node, NodeSlotsFlags.S1, Order(graph, Print(name + ":S1")));
    }

    private static void Send(string id, string signal)
    {
        // The object is looked up among the live scene objects, so this works only after Start has
        // built the scene. The signal is raised on the object's own logic, where graphs built with
        // Signal(...) listen.
        PlaneObject po = Live<PlaneObject>(id);
        po.ArchitectureComponentLogic.NewEvent(new SignalEvent(po.ArchitectureComponentLogic, signal));
    }

    /// <summary>
    /// Counts whole-line matches in the host log, so a test can tell how many times a print order
    /// ran.
    /// </summary>
    private static int Count(string line) { return Host.Log.Count(l => l == line); }

    [Fact]
    public void TheStartPlaysClicksFromItsInputThenQuitsAndSaves()
    {
        // Each input line is a click at screen x y. Main reads them from standard input and takes
        // the data folder as its only argument.
        System.Console.SetIn(new StringReader("400 384\n900 500\n100 700\n"));
        Assert.Equal(0, Program.Main(new[] { DataFolder }));
        // Warnings are filtered out, so only the scene's own print lines are compared, in the
        // order they were logged.
        Assert.Equal(new[] { "Door: clicked", "Door: faded to half", "Lamp: got the ring signal", "Lamp: clicked" },
            Host.Log.Where(l => !l.StartsWith("Warning: ")));
        // The Inventory file under the folder named 0 shows that quitting saved the inventory.
        Assert.True(File.Exists(Path.Combine(DataFolder, "0", "Inventory")));
    }

    [Fact]
    public void AClickOnExitQuitsTheStartWhichSavesAndReadsNoFurtherClick()
    {
        // The first line clicks Exit. The second line would click the door, and it must never be
        // read.
        System.Console.SetIn(new StringReader("1180 700\n400 384\n"));
        Assert.Equal(0, Program.Main(new[] { DataFolder }));
        Assert.DoesNotContain("Door: clicked", Host.Log);
        Assert.True(File.Exists(Path.Combine(DataFolder, "0", "Inventory")));
    }

    [Fact]
    public void StartShowsTheTemplateTreeStackedInDepthAndRaisesLoadThenInit()
    {
        Start(() =>
        {
            PlaneObjectVisual a = Obj("A", 200, 200), b = Obj("B", 400, 200);
            // Print lines from the loaded and start-init verifiers show the order in which the two
            // events reach A.
            On(a, Make<ObjectLoadedEventVerifier>(v => { }), Print("A loaded"));
            On(a, Make<StartInitEventVerifier>(v => { }), Print("A init"));
            Tree(a, b);
        });

        PlaneObject liveA = Live<PlaneObject>("A"), liveB = Live<PlaneObject>("B");
        Assert.Equal(new Vector3(-440, 184, 0), liveA.transform.position);
        // B comes after A in the plane's list and sits at z -30, nearer to the camera.
        Assert.Equal(-30f, liveB.transform.position.z);
        // Two plane objects and three layers of 30 each: depth 120, camera one further.
        Assert.Equal(121f, GameVisualisationManager.Instance.CameraDepthPosition);
        // The camera's z is the negative of CameraDepthPosition.
        Assert.Equal(-121f, GameVisualisationManager.Instance.ManagerCamera.transform.position.z);
        // IndexOf returns -1 for a missing line, so the first check ensures "A loaded" was printed
        // before the two positions are compared.
        Assert.True(Host.Log.IndexOf("A loaded") >= 0 && Host.Log.IndexOf("A loaded") < Host.Log.IndexOf("A init"));
    }

    [Fact]
    public void PickingSendsEachButtonEnterAndLeaveAndStopsAtTheNearestSolidObject()
    {
        Start(() =>
        {
            // Back and Front share one spot, and Front comes later, so it is nearer and lets
            // clicks through. Wall and Cover share another spot, with the solid Cover nearer.
            PlaneObjectVisual back = Obj("Back", 200, 200), front = Obj("Front", 200, 200, clickThrough: true);
            PlaneObjectVisual wall = Obj("Wall", 600, 200), cover = Obj("Cover", 600, 200);
            foreach (PlaneObjectVisual po in new[] { back, front, wall, cover })
            {
                LogicGraph graph = Graph(po, "click");
                // Accepting right and middle clicks as well lets the verifier fire S0, S1 or S2
                // for left, right or middle. The three links turn these into separate prints.
                LogicEventVerifierGraphNode click = Verifier(graph, Make<MouseClickEventVerifier>(v => { v.AcceptRightClick = true; v.AcceptMiddleClick = true; }));
                Link(graph, click, NodeSlotsFlags.S0, Order(graph, Print(po.ArchitectureComponentID + " left")));
                Link(graph, click, NodeSlotsFlags.S1, Order(graph, Print(po.ArchitectureComponentID + " right")));
                Link(graph, click, NodeSlotsFlags.S2, Order(graph, Print(po.ArchitectureComponentID + " middle")));
            }
            // Only Back gets enter and leave verifiers, so these lines track the pointer entering
            // and leaving its spot.
            On(back, Make<MouseEnterEventVerifier>(v => { }), Print("Back enter"));
            On(back, Make<MouseLeaveEventVerifier>(v => { }), Print("Back leave"));
            Tree(back, front, wall, cover);
        });

        // Unity screen y runs up from the bottom, so a centre 200 from the top of the 768-pixel
        // screen is clicked at 568. The last argument picks the button: 1 for right, 2 for middle.
        Host.Click(200, 568, Dt);
        Host.Click(200, 568, Dt, 1);
        Host.Click(200, 568, Dt, 2);
        // For each button Front answers first and Back after it. Back's enter line comes before
        // its first click.
        Assert.Equal(new[] { "Back enter", "Front left", "Back left", "Front right", "Back right", "Front middle", "Back middle" },
            Host.Log.Where(l => l.StartsWith("Back") || l.StartsWith("Front")));

        // Clicking at Wall's spot moves the pointer off Back, which raises Back's leave event. The
        // solid Cover stops the click before it reaches Wall.
        Host.Click(600, 568, Dt);
        Assert.Contains("Back leave", Host.Log);
        Assert.Contains("Cover left", Host.Log);
        Assert.DoesNotContain("Wall left", Host.Log);

        int lines = Host.Log.Count;
        // No object lies at 1000, 668 from the top-left, so the log gains no line.
        Host.Click(1000, 100, Dt);
        Assert.Equal(lines, Host.Log.Count);
    }

    [Fact]
    public void OrdersWithADurationFinishInALaterFrameUnlessTheirLoidIsRemoved()
    {
        Start(() =>
        {
            PlaneObjectVisual a = Obj("A", 200, 200);
            // 0.5 s at a Dt of 1/30 s is 15 frames, which Frames(15) runs before "after delay" is
            // expected.
            On(a, LeftClick(), Print("start"), Make<DelayLogicOrder>(o => o.Delay = 0.5f), Print("after delay"));
            // LogicOrderID 7 lets the manipulation order on the same signal find this delay. Both
            // chains start on the one "cancel" signal.
            LogicOrderGraphNode[] kept = On(a, Signal("cancel"), Make<DelayLogicOrder>(o => { o.Delay = 0.5f; o.LogicOrderID = 7; }), Print("not cancelled"));
            On(a, Signal("cancel"), Make<LogicManipulationLogicOrder>(o => { o.SendToSelf = true; o.LogicOrdersList = "7"; }));
            Tree(a);
        });

        Host.Click(200, 568, Dt);
        Assert.Contains("start", Host.Log);
        Assert.DoesNotContain("after delay", Host.Log);
        Host.Frames(15, Dt);
        Assert.Contains("after delay", Host.Log);

        Send("A", "cancel");
        // 30 frames is a whole second, twice the delay, so the print would have run if the order
        // had not been removed.
        Host.Frames(30, Dt);
        Assert.DoesNotContain("not cancelled", Host.Log);
    }

    [Fact]
    public void DebugRandomAndEditionOrdersBranchAsTheirHelpSays()
    {
        // A fixed seed makes the 20 random branches fall the same way on every run.
        RandomGenerators.MultipurposeRandomGenerator = new System.Random(1);
        Start(() =>
        {
            PlaneObjectVisual a = Obj("A", 200, 200);
            On(a, Signal("debug"), Make<DebugLogicOrder>(o => { o.MessageType = DebugMessageTypeEnum.LogError; o.DebugMessage = "bad"; }),
                Make<DebugLogicOrder>(o => { o.MessageType = DebugMessageTypeEnum.LogWarning; o.DebugMessage = "odd"; }));
            Outs(On(a, Signal("random"), Make<Random50LogicOrder>(o => { }))[0], "random");
            Outs(On(a, Signal("edition"), Make<GameEditionQueryLogicOrder>(o => o.EditionQuery = GameEditionEnum.CollectorsEdition))[0], "collectors");
            Outs(On(a, Signal("edition"), Make<GameEditionQueryLogicOrder>(o => o.EditionQuery = GameEditionEnum.StandartEdition))[0], "standard");
            Tree(a);
        });

        Send("A", "debug");
        // The two debug orders run in chain order and log with the Error: and Warning: prefixes.
        Assert.Equal(new[] { "Error: bad", "Warning: odd" }, Host.Log.Skip(Host.Log.Count - 2));

        for (int i = 0; i < 20; i++) Send("A", "random");
        Assert.Equal(20, Count("random:S0") + Count("random:S1"));
        // A range of 1 to 19 proves that each slot was taken at least once in 20 runs.
        Assert.InRange(Count("random:S0"), 1, 19);

        Send("A", "edition");
        // In this run the collectors query fires S0 and the standard query fires S1.
        Assert.Equal(1, Count("collectors:S0"));
        Assert.Equal(1, Count("standard:S1"));
        Assert.Equal(0, Count("collectors:S1") + Count("standard:S0"));
    }

    [Fact]
    public void EventCreatorsReachTheTargetByIdOrReportItMissing()
    {
        Start(() =>
        {
            PlaneObjectVisual a = Obj("A", 200, 200), b = Obj("B", 400, 200);
            // Nowhere is built but never put in the tree, so no live object exists for a click to
            // reach.
            PlaneObjectVisual nowhere = Obj("Nowhere", 0, 0);
            Outs(On(a, LeftClick(), Make<EventCreatorSignalLogicOrder>(o => { o.ArchitercureComponent = b; o.SignalString = "ring"; }))[0], "signal");
            // UseString looks the target up by its id text, and no object has the id Nobody.
            Outs(On(a, LeftClick(), Make<EventCreatorSignalLogicOrder>(o => { o.UseString = true; o.StringID = "Nobody"; o.SignalString = "ring"; }))[0], "by string");
            Outs(On(a, LeftClick(), Make<EventCreatorMouseClickLogicOrder>(o => { o.ArchitercureComponent = b; o.ClickType = MouseClickType.RightClick; }))[0], "click");
            Outs(On(a, LeftClick(), Make<EventCreatorMouseClickLogicOrder>(o => o.ArchitercureComponent = nowhere))[0], "click nowhere");
            On(b, Signal("ring"), Print("B rang"));
            LogicGraph graph = Graph(b, "click");
            Link(graph, Verifier(graph, Make<MouseClickEventVerifier>(v => v.AcceptRightClick = true)), NodeSlotsFlags.S1, Order(graph, Print("B right-clicked")));
            Tree(a, b);
        });

        Host.Click(200, 568, Dt);
        // Each event creator delivers its event before its own slot line, so B's print comes
        // first. S0 follows a delivered event and S1 follows a missing target.
        Assert.Equal(new[] { "B rang", "signal:S0", "by string:S1", "B right-clicked", "click:S0", "click nowhere:S1" }, Host.Log.Skip(Host.Log.Count - 6));
    }

    /// <summary>
    /// y 384 is the middle row of the 768-pixel screen.
    /// </summary>
    private static Touch Finger(float x, TouchPhase phase) { return new Touch { position = new Vector2(x, 384), phase = phase, tapCount = 1 }; }

    [Theory]
    [InlineData("Test", true)]
    [InlineData("MainMenu", false)]
    public void TwoFingersPinchedTogetherClickAPinchDetectingObjectOutsideTheMainMenu(string level, bool pinched)
    {
        Start(() =>
        {
            // The map is centred at x 640, midway between the fingers, which start 280 px apart at
            // 500 and 780.
            PlaneObjectVisual map = Obj("Map", 640, 384);
            map.PinchDetection = true;
            On(map, Make<MouseClickEventVerifier>(v => v.AcceptPinch = true), Print("Map: pinched"));
            On(map, LeftClick(), Print("Map: clicked"));
            Tree(map);
        }, level);
        Host.SetTouches(Finger(500, TouchPhase.Began), Finger(780, TouchPhase.Began));
        Host.Frame(Dt);
        Host.SetTouches(Finger(510, TouchPhase.Moved), Finger(770, TouchPhase.Moved));
        Host.Frame(Dt);
        // After the first step the fingers are only 20 px closer, which is not yet a pinch.
        Assert.Equal(0, Count("Map: pinched"));
        Host.SetTouches(Finger(520, TouchPhase.Moved), Finger(760, TouchPhase.Moved));   // a second slow step: 40 px in all
        Host.Frame(Dt);
        // Clearing the touches lifts both fingers, and the pinch is counted after that frame. In
        // MainMenu the same moves never count as one.
        Host.SetTouches();
        Host.Frame(Dt);
        Assert.Equal(pinched ? 1 : 0, Count("Map: pinched"));
        Assert.Equal(0, Count("Map: clicked"));   // a verifier for left clicks only lets the pinch pass by
    }

    [Fact]
    public void QuitAndTheSaveOrderWriteEveryVisibleObjectAndTheLoadOrderReadsItBack()
    {
        Start(() =>
        {
            PlaneObjectVisual bell = Obj("Bell", 200, 200);
            // The inventory is a game component placed beside the plane's component, 100 px tall
            // along the bottom of the screen.
            InventoryGameComponent inventory = Template<InventoryGameComponent>("Inventory", 1280, 100, 640, 718);
            On(inventory, Make<ObjectLoadedEventVerifier>(v => { }), Print("inventory loaded"));
            On(bell, Signal("save"), Make<SaveToFileAllVisibleLogicOrder>(o => { }));
            On(bell, Signal("load"), Make<LoadFromFileAllVisibleLogicOrder>(o => { }));
            Tree(new BaseLayerComponent[] { bell }, new BaseLayerComponent[] { inventory });
        });
        string file = Path.Combine(DataFolder, "0", "Inventory");
        // Starting the scene saves nothing.
        Assert.False(File.Exists(file));

        Send("Bell", "save");
        Assert.True(File.Exists(file));
        // Deleting the file shows that quitting writes it again on its own.
        File.Delete(file);
        Host.Quit();
        string nl = System.Environment.NewLine;
        // The loaded data is the file's text: two lines, each holding 0.
        Assert.Equal(new[] { "0" + nl + "0" + nl }, ProfileManager.Instance.LoadObjectData("Inventory"));

        Send("Bell", "load");
        // The inventory printed once when the scene loaded and once more when the load order read
        // its data back.
        Assert.Equal(2, Count("inventory loaded"));
    }
}

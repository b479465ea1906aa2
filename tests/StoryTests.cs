// Story graphs, locations and hints: state and condition graphs driven by logic orders, moving between
// locations, children and objects changed at run time, and hints.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneBuilder;

public class StoryTests : GameTest
{
    #region Scene helpers

    /// <summary>A clickable plane object of 100x100 at the given centre of a full-screen plane.</summary>
    private static PlaneObjectVisual Obj(string id, float x, float y, int layerIndex = 0)
    {
        // Unlike ServicesTests.Button, no graph is attached here; layerIndex sets the order of
        // objects inside their plane, which the instance test reads back as depths.
        PlaneObjectVisual po = Template<PlaneObjectVisual>(id, 100, 100, x, y);
        po.CollisionDetection = true;
        po.ClickThrough = false;
        po.LayerIndex = layerIndex;
        return po;
    }

    /// <summary>Game / Part / Component / Plane templates holding the objects, and the managers.</summary>
    private static void Tree(params BaseLayerComponent[] objects)
    {
        // Every level is 1280×768 and centred at (640, 384), so object positions are screen pixels
        // counted from the top.
        BaseGamePlane plane = Template<BaseGamePlane>("Plane", 1280, 768, 640, 384, objects);
        BaseGameComponent component = Template<BaseGameComponent>("Component", 1280, 768, 640, 384, plane);
        Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, Template<BaseGamePart>("Part", 1280, 768, 640, 384, component)));
    }

    /// <summary>Prints "name:S0" / "name:S1" for the out slots an order fires.</summary>
    private static void Outs(BaseArchitectureComponent owner, string signal, BaseGUILogicOrder order, string name)
    {
        // On returns the order nodes it made, and [0] is the given order. Linking prints to its S0
        // and S1 makes Last show which slot fired. Several Outs with the same signal on one owner
        // all run, as the query test relies on.
        LogicOrderGraphNode node = On(owner, Signal(signal), order)[0];
        LogicGraph graph = (LogicGraph)node.GraphReference;
        Link(graph, node, NodeSlotsFlags.S0, Order(graph, Print(name + ":S0")));
        Link(graph, node, NodeSlotsFlags.S1, Order(graph, Print(name + ":S1")));
    }

    private static void Send(string id, string signal)
    {
        BaseLayerComponent lc;
        ComponentManager.RetrieveLayerObject(id, out lc);
        // The signal goes straight to the live object's logic, bypassing clicks, so it still works
        // while mouse input is off or the object is hidden.
        lc.ArchitectureComponentLogic.NewEvent(new SignalEvent(lc.ArchitectureComponentLogic, signal));
    }

    /// <summary>The last line printed.</summary>
    private static string Last { get { return Host.Log[Host.Log.Count - 1]; } }

    private static bool Exists(string id)
    {
        BaseLayerComponent lc;
        // True while a live object with this id is registered; the location tests use it to see
        // which children a scene change kept.
        return ComponentManager.RetrieveLayerObject(id, out lc);
    }

    /// <summary>Joins two nodes of a state, condition or scene graph (out slot of the first to the in slot of the second).</summary>
    private static void Join<TEdge>(BaseGraph graph, BaseGraphNode from, BaseGraphNode to) where TEdge : BaseGraphEdge
    {
        TEdge edge = ScriptableObject.CreateInstance<TEdge>();
        // The test fails at once if the edge cannot be set up, rather than running with the graph
        // silently unjoined.
        Assert.True(edge.EdgeSetup(from, false, NodeSlotsFlags.S0, to, true, NodeSlotsFlags.S0));
        graph.AddGraphEdge(edge);
    }

    /// <summary>A state graph with states in a row (each joined to the next), the first being the initial one.</summary>
    private static StateGraph States(params string[] ids)
    {
        // The first id is the initial state. Edges join only neighbours, so in Off, Half, On the
        // states Off and On are not adjacent.
        StateGraph graph = Make<StateGraph>(g => g.InitStateID = ids[0]);
        StateGraphNode last = null;
        foreach (string id in ids)
        {
            StateGraphNode node = Make<StateGraphNode>(n => n.StateID = id);
            graph.AddGraphNode(node);
            if (last != null) Join<StateGraphEdge>(graph, last, node);
            last = node;
        }
        return graph;
    }

    private static StateGraphNode State(StateGraph graph, string id) { return graph.GetStateNode(id); }

    /// <summary>A condition graph whose conditions form a chain: each is the precondition of the next.</summary>
    private static ConditionGraph Conditions(params string[] ids)
    {
        ConditionGraph graph = ScriptableObject.CreateInstance<ConditionGraph>();
        ConditionGraphNode last = null;
        for (int i = 0; i < ids.Length; i++)
        {
            ConditionGraphNode node = Make<ConditionGraphNode>(n => n.ConditionID = ids[i]);
            // The order index follows the chain, so the condition at position i is preceded by the
            // condition at i − 1.
            node.ConditionOrderIndex = i;
            graph.AddGraphNode(node);
            if (last != null) Join<ConditionGraphEdge>(graph, last, node);
            last = node;
        }
        return graph;
    }

    private static ConditionSetLogicOrder Set(ConditionGraph graph, string id, bool fulfilled = true)
    {
        // With fulfilled false, the same order marks the condition as not fulfilled.
        return Make<ConditionSetLogicOrder>(o => { o.SelectedConditionGraph = graph; o.ConditionGraphNode = graph.GetConditionNode(id); o.MarkAsFulfilled = fulfilled; });
    }

    /// <summary>A manager configured before it wakes, as a scene's saved fields are.</summary>
    private static T Manager<T>(System.Action<T> setup) where T : MonoBehaviour
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        // As in ServicesTests.SceneObject, the inactive object keeps Awake waiting until setup has
        // filled the fields.
        T manager = go.AddComponent<T>();
        setup(manager);
        go.SetActive(true);
        return manager;
    }

    private static readonly Texture2D Arrow = new Texture2D(32, 32), Hand = new Texture2D(32, 32);

    /// <summary>A cursor manager with the default cursor "arrow" and a "hand".</summary>
    private static void Cursors()
    {
        Manager<CursorManager>(cm =>
        {
            // Hardware textures only, so Cursor.texture can be compared against Arrow and Hand
            // directly.
            cm.CursorDescriptors.Add(new CursorDescriptor { cursorID = "arrow", hardwareCursorTexture = new[] { Arrow } });
            cm.CursorDescriptors.Add(new CursorDescriptor { cursorID = "hand", hardwareCursorTexture = new[] { Hand } });
            cm.DefaultCursorID = "arrow";
        });
    }

    /// <summary>A location node listing the children its parent shows there.</summary>
    private static SceneDefinitionGraphNode Location(SceneDefinitionGraph graph, string id, BaseLayerComponent parent, params BaseLayerComponent[] children)
    {
        SceneDefinitionGraphNode node = Make<SceneDefinitionGraphNode>(n => n.SceneID = id);
        // Only the first scene descriptor is filled: the parent, and the children it shows in this
        // location. NumberOfChildren is set before the copy so that the descriptor matches the
        // children array.
        node.SceneDescriptors[0].Parent = parent;
        node.SceneDescriptors[0].NumberOfChildren = children.Length;
        children.CopyTo(node.SceneDescriptors[0].Children, 0);
        graph.AddGraphNode(node);
        return node;
    }

    /// <summary>
    /// Alpha of the last fade colour: between 0 and 1 during a fade, and 0 once the fade in is
    /// over.
    /// </summary>
    private static float Overlay { get { return GameVisualisationManager.Instance.ManagerCamera.CameraFadeChache.LastUsedFadeColor.a; } }

    /// <summary>A particle manager whose particles "sparkle" and "glint" (this one bound to the location) appear where they
    /// are shown, and an audio manager with the short sound "hint".</summary>
    private static void Effects()
    {
        ParticleSystem sparks = Host.NewAsset("Sparks", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        GlobalParticleWrap wrap = Host.NewAsset("Sparkle", typeof(GlobalParticleWrap)).GetComponent<GlobalParticleWrap>();
        wrap.ParticleSystem = sparks;
        // One wrap serves both ids, so "sparkle" and "glint" differ only in whether a scene change
        // removes them.
        wrap.FillStartingPositionOrElseEndingPosition = true;
        Manager<GlobalParticleManager>(gpm =>
        {
            gpm.GlobalParticlesDescriptors.Add(new GlobalParticleDescriptor { globalParticleID = "sparkle", globalParticle = wrap });
            // "glint" is removed by a scene change while "sparkle" survives one, which is what the
            // location test checks.
            gpm.GlobalParticlesDescriptors.Add(new GlobalParticleDescriptor { globalParticleID = "glint", globalParticle = wrap, destroyThroughSceneChange = true });
        });
        Manager<AudioManager>(am =>
        {
            am.audioObject = Host.NewAsset("AudioObject", typeof(AudioObject)).GetComponent<AudioObject>();
            AudioCategory effects = new AudioCategory(am) { categoryName = "effects" };
            // 441 samples at 44100 Hz last 0.01 s, so the hint sound has finished a few frames
            // after it starts.
            effects.audioItems = new[] { new AudioItem(am, AudioClip.Create("hint", 441, 1, 44100, false)) };
            am.audioCategories = new[] { effects };
        });
    }

    /// <summary>Where the particles shown so far stand (x, y), in order.</summary>
    private static Vector2[] Particles
    {
        // Positions come from the particle transforms in world units centred on the screen with y
        // up: the key at (300, 400) shows at (300 − 640, 384 − 400) = (−340, −16).
        get { return GlobalParticleManager.Instance.GlobalParticlesList.Select(h => (Vector2)h.particle.transform.position).ToArray(); }
    }

    /// <summary>
    /// The audio object carries the item and sub-item in its name while "hint" plays; Find returns
    /// null once it has finished.
    /// </summary>
    private static bool HintSounding { get { return GameObject.Find("AudioObject: I: hint , SI: hint") != null; } }

    /// <summary>
    /// Hall, Corridor and Cellar in a row (Hall and Cellar main screens). The key in the hall is the first thing to do; the chest
    /// in the cellar the next, hinted from the hall over the corridor door, from the corridor by a bridge to the cellar and in
    /// the cellar at a flat position. A hint button, and a jump panel that shows the way to the cellar.
    /// </summary>
    private static HintGraph HintScene(SceneDefinitionGraph places, ConditionGraph story, int minHopsToJump)
    {
        // The key and the chest share (300, 400) but live in different locations, so each hint's
        // particle position alone does not tell them apart.
        PlaneObjectVisual key = Obj("Key", 300, 400), corridorDoor = Obj("CorridorDoor", 900, 400), chest = Obj("Chest", 300, 400);
        BaseGameComponent hall = Template<BaseGameComponent>("Hall", 1280, 768, 640, 384, Template<BaseGamePlane>("HallPlane", 1280, 768, 640, 384, key, corridorDoor));
        BaseGameComponent corridor = Template<BaseGameComponent>("Corridor", 1280, 768, 640, 384);
        BaseGameComponent cellar = Template<BaseGameComponent>("Cellar", 1280, 768, 640, 384, Template<BaseGamePlane>("CellarPlane", 1280, 768, 640, 384, chest));
        PlaneObjectVisual hintButton = Obj("HintButton", 1200, 700), jumpButton = Obj("JumpToCellar", 640, 100);
        PlaneTextObject jumpText = Template<PlaneTextObject>("JumpText", 300, 40, 640, 160);
        BaseGameComponent hud = Template<BaseGameComponent>("Hud", 1280, 768, 640, 384, Template<BaseGamePlane>("HudPlane", 1280, 768, 640, 384, hintButton));
        HintJumpsComponent jumps = Template<HintJumpsComponent>("Jumps", 1280, 768, 640, 384, Template<BaseGamePlane>("JumpsPlane", 1280, 768, 640, 384, jumpButton, jumpText));
        // Corridor and cellar stay hidden at start. The layer indices stack the rooms, then the
        // hud, then the jump panel on top.
        corridor.VisualiseImmediately = cellar.VisualiseImmediately = false;
        corridor.LayerIndex = 1; cellar.LayerIndex = 2; hud.LayerIndex = 3; jumps.LayerIndex = 4;
        BaseGamePart part = Template<BaseGamePart>("Part", 1280, 768, 640, 384, hall, corridor, cellar, hud, jumps);

        // Every location shows the hud and the jump panel beside its own room, so both stay live
        // through a move.
        SceneDefinitionGraphNode inHall = Location(places, "InHall", part, hall, hud, jumps);
        SceneDefinitionGraphNode inCorridor = Location(places, "InCorridor", part, corridor, hud, jumps);
        SceneDefinitionGraphNode inCellar = Location(places, "InCellar", part, cellar, hud, jumps);
        inHall.IsMainScreen = inCellar.IsMainScreen = true;
        // Hall, corridor and cellar form a chain, so the cellar is two hops from the hall.
        Join<SceneDefinitionGraphEdge>(places, inHall, inCorridor);
        Join<SceneDefinitionGraphEdge>(places, inCorridor, inCellar);
        ConditionGraphNode keyTaken = story.GetConditionNode("KeyTaken"), chestOpened = story.GetConditionNode("ChestOpened");
        // Tying each condition to the location where it is done lets the hint system measure how
        // far away the next task is.
        keyTaken.SceneGraphNode = inHall;
        chestOpened.SceneGraphNode = inCellar;

        HintGraph hints = ScriptableObject.CreateInstance<HintGraph>();
        HintGraphNode HintsIn(SceneDefinitionGraphNode scene, params HintRuleDescriptor[] rules)
        {
            HintGraphNode node = Make<HintGraphNode>(n => { n.SceneDefGraphNode = scene; n.ConditionGraphs.Add(story); n.HintRuleDescriptors.AddRange(rules); });
            hints.AddGraphNode(node);
            return node;
        }
        // In the hall the key is pointed at while KeyTaken is open; after that the corridor door
        // is used as a bridge toward the chest. The corridor bridges to the cellar without an
        // object, and the cellar points at the flat position (100, −50).
        HintsIn(inHall, new HintRuleDescriptor { ConditionNodes = { keyTaken }, IngameObject = key },
            new HintRuleDescriptor { ConditionNodes = { chestOpened }, IngameObject = corridorDoor, IsBridge = true, BridgeToGraphNode = inCorridor });
        HintsIn(inCorridor, new HintRuleDescriptor { ConditionNodes = { chestOpened }, IsBridge = true, BridgeToGraphNode = inCellar });
        HintsIn(inCellar, new HintRuleDescriptor { ConditionNodes = { chestOpened }, UseFlatPosition = true, InGamePosition = new Vector2(100, -50) });

        // The jump panel shows its text and a particle at (300, 200), fading 0.2 s each way.
        // Clicking jumpButton goes to the cellar's main screen under the text key "Cellar".
        HintJumpsComponentLogic jumpsLogic = (HintJumpsComponentLogic)jumps.ArchitectureComponentLogic;
        jumpsLogic.SceneDefGraph = places;
        jumpsLogic.TextObject = jumpText;
        jumpsLogic.ParticlePosition = new Vector2(300, 200);
        jumpsLogic.FadeOutDuration = jumpsLogic.FadeInDuration = 0.2f;
        jumpsLogic.Descriptors.Add(new HintJumpsDescriptor { ObjectToClick = jumpButton, LocationtextKey = "Cellar", MainScreenSceneNode = inCellar });

        On(hintButton, LeftClick(), Make<InvokeHintLogicOrder>(o =>
        {
            o.HintGraph = hints; o.SceneDefinitionGraph = places; o.HintJumpComponent = jumps; o.GlobalParticleName = "sparkle"; o.HintSound = "hint";
            o.MinHopsToJump = minHopsToJump;
        }), Print("hinted"));
        // Taking the key fulfils KeyTaken, the precondition of ChestOpened, so the next hint moves
        // on to the chest.
        On(key, LeftClick(), Set(story, "KeyTaken"), Print("key taken"));
        On(jumpButton, LeftClick(), Make<HintJumpsLogicOrder>(o => o.HintJumpsComp = jumps));
        Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, part));
        Effects();
        return hints;
    }

    #endregion

    #region State graphs

    [Fact]
    public void StateOrdersMoveAlongEdgesCheckTheStateAndReturnToTheInitialOne()
    {
        // The lever starts at Off with edges Off–Half and Half–On; the lamp starts at Dark.
        StateGraph lever = States("Off", "Half", "On"), lamp = States("Dark", "Lit");
        Start(() =>
        {
            PlaneObjectVisual a = Obj("Lever", 200, 200);
            Outs(a, "on", Make<MoveStateLogicOrder>(o => { o.SelectedStateGraph = lever; o.StateGraphNode = State(lever, "On"); }), "to on");
            Outs(a, "half", Make<MoveStateLogicOrder>(o => { o.SelectedStateGraph = lever; o.StateGraphNode = State(lever, "Half"); }), "to half");
            Outs(a, "check", Make<StateGraphCheckStateLogicOrder>(o => { o.SelectedStateGraph = lever; o.StateGraphNode = State(lever, "Half"); }), "is half");
            Outs(a, "both", Make<MultipleStateCheckLogicOrder>(o =>
            {
                o.NumberOfChecks = 2;
                o.SelectedStateGraphs[0] = lever; o.StateGraphNodes[0] = State(lever, "Half");
                o.SelectedStateGraphs[1] = lamp; o.StateGraphNodes[1] = State(lamp, "Dark");
            }), "half and dark");
            Outs(a, "reset", Make<InitStateGraphLogicOrder>(o => o.SelectedStateGraph = lever), "reset");
            Tree(a);
        });

        Send("Lever", "on");
        // On is not joined to Off, so the move answers S1 and the lever stays at Off.
        Assert.Equal("to on:S1", Last);
        Send("Lever", "half");
        Assert.Equal("to half:S0", Last);
        Send("Lever", "half");
        // Moving to the state that is already current still answers S0.
        Assert.Equal("to half:S0", Last);
        Send("Lever", "check");
        Assert.Equal("is half:S0", Last);
        Send("Lever", "both");
        // Both checks hold, Half on the lever and Dark on the lamp, which never moves from its
        // initial state.
        Assert.Equal("half and dark:S0", Last);

        Send("Lever", "on");
        Assert.Equal("to on:S0", Last);
        Send("Lever", "check");
        Assert.Equal("is half:S1", Last);
        Send("Lever", "both");
        Assert.Equal("half and dark:S1", Last);
        // Back along the edge that was drawn from Half to On.
        Send("Lever", "half");
        // The Half–On edge also carries the move back from On, so edges work in both directions.
        Assert.Equal("to half:S0", Last);

        Send("Lever", "reset");
        Assert.Equal("reset:S0", Last);
        Assert.Equal("Off", lever.CurrentStateNode.StateID);
        // After the reset, only Off is active, and the other two nodes are inactive.
        Assert.Equal(new[] { true, false, false }, lever.NodesList.Select(n => ((StateGraphNode)n).StateActive));
    }

    [Fact]
    public void StateOrdersWithoutGraphOrStateAnswerS1AndWarnOfAMissingState()
    {
        StateGraph lever = States("Off", "On");
        Start(() =>
        {
            PlaneObjectVisual a = Obj("Lever", 200, 200);
            Outs(a, "move", Make<MoveStateLogicOrder>(o => o.SelectedStateGraph = lever), "move");
            Outs(a, "check", Make<StateGraphCheckStateLogicOrder>(o => o.StateGraphNode = State(lever, "Off")), "check");
            Outs(a, "init", Make<InitStateGraphLogicOrder>(o => { }), "init");
            Tree(a);
        });

        Send("Lever", "move");
        // A move with no target node warns and answers S1, and it leaves the current state
        // unchanged.
        Assert.Equal(new[] { "Warning: State graph node is null!  maybe you deleted node from the state graph and forgot to update logic graph.", "move:S1" },
            Host.Log.Skip(Host.Log.Count - 2));
        Send("Lever", "check");
        // Checking with no graph selected answers S1 even though the node is given.
        Assert.Equal("check:S1", Last);
        Send("Lever", "init");
        Assert.Equal("init:S1", Last);
        // Initialising with no graph answers S1, and the lever is still at Off.
        Assert.Equal("Off", lever.CurrentStateNode.StateID);
    }

    #endregion

    #region Condition graphs

    [Fact]
    public void ConditionsAreFulfilledOnlyAfterTheirPreconditionsAndUnfulfilledOnlyBeforeTheirPostconditions()
    {
        ConditionGraph story = Conditions("KeyFound", "DoorOpened");
        Start(() =>
        {
            PlaneObjectVisual a = Obj("Door", 200, 200);
            Outs(a, "key", Set(story, "KeyFound"), "key");
            Outs(a, "open", Set(story, "DoorOpened"), "open");
            Outs(a, "lose key", Set(story, "KeyFound", false), "lose key");
            Outs(a, "close", Set(story, "DoorOpened", false), "close");
            Outs(a, "all", Make<MultipleFulfilledConditionsCheckLogicOrder>(o =>
            {
                o.NumberOfChecks = 2;
                o.SelectedConditionGraphs[0] = story; o.ConditionGraphNodes[0] = story.GetConditionNode("KeyFound");
                o.SelectedConditionGraphs[1] = story; o.ConditionGraphNodes[1] = story.GetConditionNode("DoorOpened");
            }), "all");
            Outs(a, "init", Make<InitConditionGraphLogicOrder>(o => o.SelectedConditionGraph = story), "init");
            Tree(a);
        });

        Send("Door", "open");
        // DoorOpened cannot be fulfilled before KeyFound, its precondition, so the order answers
        // S1.
        Assert.Equal("open:S1", Last);
        Send("Door", "key");
        Assert.Equal("key:S0", Last);
        Send("Door", "all");
        // The multiple check needs both conditions; only KeyFound holds so far.
        Assert.Equal("all:S1", Last);
        Send("Door", "open");
        Assert.Equal("open:S0", Last);
        Send("Door", "all");
        Assert.Equal("all:S0", Last);
        // The save data is the count of fulfilled conditions followed by their ids, one per line.
        Assert.Equal("2\nKeyFound\nDoorOpened\n".Replace("\n", System.Environment.NewLine), story.GetObjectDataForSaving());

        Send("Door", "lose key");
        // KeyFound cannot be undone while DoorOpened, its postcondition, is still fulfilled.
        Assert.Equal("lose key:S1", Last);
        Send("Door", "close");
        Assert.Equal("close:S0", Last);
        Send("Door", "lose key");
        // Once DoorOpened is undone, KeyFound can be undone too, the reverse of the order in which
        // they were set.
        Assert.Equal("lose key:S0", Last);

        Send("Door", "key");
        Send("Door", "open");
        Send("Door", "init");
        Assert.Equal("init:S0", Last);
        // Init clears every condition, including the two just set again above.
        Assert.False(story.IsConditionFulfilled("KeyFound") || story.IsConditionFulfilled("DoorOpened"));
    }

    [Fact]
    public void ConditionQueriesAnswerEachQuestionAboutTheConditionAndItsNeighbours()
    {
        ConditionGraph story = Conditions("KeyFound", "DoorOpened", "RoomSearched");
        // KeyFound is set directly before start, so the questions about DoorOpened see a fulfilled
        // precondition and an open postcondition.
        story.SetConditonFulfilled("KeyFound");
        ConditionQueryEnum[] queries = (ConditionQueryEnum[])System.Enum.GetValues(typeof(ConditionQueryEnum));
        Start(() =>
        {
            PlaneObjectVisual a = Obj("Door", 200, 200);
            foreach (ConditionQueryEnum query in queries)
                Outs(a, "ask", Make<ConditionQueryLogicOrder>(o =>
                {
                    o.SelectedConditionGraph = story; o.ConditionGraphNode = story.GetConditionNode("DoorOpened"); o.ConditionQueryOption = query;
                }), query.ToString());
            Tree(a);
        });

        Send("Door", "ask");
        // Asked about DoorOpened: its precondition KeyFound is fulfilled (S0, and so not "all not
        // fulfilled", S1); its postcondition RoomSearched is open (S1, then S0); and DoorOpened
        // itself is open (S1).
        Assert.Equal(new[] { "AllPreconditionsFulfilled:S0", "AllPreconditionsNotFulfilled:S1", "AllPostconditionsFulfilled:S1",
            "AllPostconditionsNotFulfilled:S0", "IsConditionFulfilled:S1" }, Host.Log.Skip(Host.Log.Count - 5));
    }

    #endregion

    #region Locations

    [Fact]
    public void MovingToALocationEndsTheOldOneFadesSwapsTheChildrenAndStartsTheNewOne()
    {
        SceneDefinitionGraph places = ScriptableObject.CreateInstance<SceneDefinitionGraph>();
        Start(() =>
        {
            BaseGameComponent hall = Template<BaseGameComponent>("Hall", 1280, 768, 640, 384,
                Template<BaseGamePlane>("HallPlane", 1280, 768, 640, 384, Obj("Door", 200, 200)));
            BaseGameComponent cellar = Template<BaseGameComponent>("Cellar", 1280, 768, 640, 384,
                Template<BaseGamePlane>("CellarPlane", 1280, 768, 640, 384, Obj("Barrel", 200, 200)));
            PlaneObjectVisual arrow = Obj("Arrow", 1000, 600);
            BaseGameComponent hud = Template<BaseGameComponent>("Hud", 1280, 768, 640, 384, Template<BaseGamePlane>("HudPlane", 1280, 768, 640, 384, arrow));
            InventoryGameComponent inventory = Template<InventoryGameComponent>("Inventory", 1280, 100, 640, 718);
            // The cellar starts hidden, so only the hall, the hud and the inventory are live at
            // the first check.
            cellar.VisualiseImmediately = false;
            cellar.LayerIndex = 1; hud.LayerIndex = 2; inventory.LayerIndex = 3;
            BaseGamePart part = Template<BaseGamePart>("Part", 1280, 768, 640, 384, hall, cellar, hud, inventory);

            SceneDefinitionGraphNode inHall = Location(places, "InHall", part, hall, hud, inventory);
            // The inventory is listed only for the hall, so the move to the cellar removes it and
            // saves its file.
            SceneDefinitionGraphNode inCellar = Location(places, "InCellar", part, cellar, hud);
            // The attic has no edge to the hall, so the move to it is refused.
            SceneDefinitionGraphNode inAttic = Location(places, "InAttic", part, hud);
            Join<SceneDefinitionGraphEdge>(places, inHall, inCellar);

            On(arrow, LeftClick(), Make<MoveSceneLogicOrder>(o => { o.SelectedSceneDefinitionGraph = places; o.SceneDefNode = inCellar; }),
                Make<ApplySceneLogicOrder>(o => { o.SelectedSceneDefinitionGraph = places; o.FadeOutDuration = 0.5f; o.FadeINDuration = 0.5f; }), Print("arrived"));
            Outs(arrow, "attic", Make<MoveSceneLogicOrder>(o => { o.SelectedSceneDefinitionGraph = places; o.SceneDefNode = inAttic; }), "to attic");
            On(hall, Signal("sceneEnd"), Print("Hall: sceneEnd"));
            On(hud, Signal("sceneEnd"), Print("Hud: sceneEnd"));
            On(cellar, Signal("sceneInit"), Print("Cellar: sceneInit"));
            On(hud, Signal("sceneInit"), Print("Hud: sceneInit"));
            Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, part));
            Cursors();
            Effects();
        });
        string inventoryFile = Path.Combine(DataFolder, "0", "Inventory");

        Send("Arrow", "attic");
        Assert.Equal("to attic:S1", Last);
        // A refused move leaves the current location at the hall.
        Assert.Equal("InHall", places.CurrentSceneDefinitionNode.SceneID);

        CursorManager.Instance.ShowCursor("hand", false);
        GlobalParticleManager.Instance.ShowGlobalParticle("glint", new Vector3(1, 2, 0));
        GlobalParticleManager.Instance.ShowGlobalParticle("sparkle", new Vector3(3, 4, 0));
        // The arrow at (1000, 600) is clicked at 768 − 600 = 168.
        Host.Click(1000, 168, Dt);
        Host.Frames(6, Dt);
        Assert.Equal("InCellar", places.CurrentSceneDefinitionNode.SceneID);
        Assert.Contains("Hall: sceneEnd", Host.Log);
        Assert.Contains("Hud: sceneEnd", Host.Log);
        Assert.False(GameVisualisationManager.Instance.MouseInputEnabled);
        Assert.InRange(Overlay, 0.1f, 0.9f);
        Assert.Same(Hand, Cursor.texture);
        // Six frames into the 0.5 s fade out, the location is already the cellar, but the old
        // children are still live and the new ones are not.
        Assert.True(Exists("Door") && Exists("Inventory") && !Exists("Cellar"));
        // The inventory file is not written until the inventory is removed, later in the swap.
        Assert.False(File.Exists(inventoryFile));

        Host.Frames(15, Dt);
        // After the fade out, the children are swapped; the hud is listed in both locations and is
        // still live, but it got sceneEnd and sceneInit all the same.
        Assert.True(Exists("Cellar") && Exists("Barrel") && Exists("Hud") && !Exists("Hall") && !Exists("Door") && !Exists("Inventory"));
        Assert.True(File.Exists(inventoryFile));
        Assert.Contains("Cellar: sceneInit", Host.Log);
        Assert.Contains("Hud: sceneInit", Host.Log);
        Assert.True(GameVisualisationManager.Instance.MouseInputEnabled);
        Assert.InRange(Overlay, 0.1f, 0.9f);
        // The scene change brings back the default cursor in place of "hand".
        Assert.Same(Arrow, Cursor.texture);
        // "glint" was removed by the change, while "sparkle" stays at the (3, 4) where it was
        // shown.
        Assert.Equal(new[] { new Vector2(3, 4) }, Particles);
        // ApplyScene answers only after the fade in ends, so "arrived" is not printed yet.
        Assert.DoesNotContain("arrived", Host.Log);

        Host.Frames(10, Dt);
        Assert.Equal("arrived", Last);
        Assert.Equal(0f, Overlay);
    }

    #endregion

    #region Children and objects at run time

    [Fact]
    public void InstanceManipulationAddsAndRemovesAChildFromTheTemplatesAndRestacksWhatLiesBehind()
    {
        Start(() =>
        {
            PlaneObjectVisual door = Obj("Door", 200, 200, 0), key = Obj("Key", 400, 200, 1), lamp = Obj("Lamp", 600, 200, 2);
            // The key is not shown at start, so it has no live object until the add order creates
            // one.
            key.VisualiseImmediately = false;
            BaseGamePlane plane = Template<BaseGamePlane>("Plane", 1280, 768, 640, 384, door, key, lamp);
            BaseGamePlane front = Template<BaseGamePlane>("Front", 1280, 768, 640, 384, Obj("Sign", 900, 200));
            front.LayerIndex = 1;
            Outs(door, "add", Make<InstanceManipulationLogicOrder>(o => { o.MainComponent = plane; o.InternalComponent = key; }), "add");
            Outs(door, "remove", Make<InstanceManipulationLogicOrder>(o =>
            {
                o.MainComponent = plane; o.InternalComponent = key; o.ManipulationType = InstanceManipulationTypeEnum.Destroy;
            }), "remove");
            BaseGameComponent component = Template<BaseGameComponent>("Component", 1280, 768, 640, 384, plane, front);
            Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, Template<BaseGamePart>("Part", 1280, 768, 640, 384, component)));
        });
        float Z(string id) { return Live<PlaneObject>(id).transform.position.z; }
        float depth = GameVisualisationManager.Instance.CameraDepthPosition;
        // Before the add: Door in layer 0 at 0, Lamp in layer 2 at −30, and Sign in the front
        // plane at −90.
        Assert.Equal(new[] { 0f, -30f, -90f }, new[] { Z("Door"), Z("Lamp"), Z("Sign") });
        Assert.Null(Live<PlaneObject>("Key"));

        Send("Door", "add");
        Assert.Equal("add:S0", Last);
        // The added key takes −30, pushing Lamp and Sign back by 30 each, and the camera depth
        // moves 30 further to match.
        Assert.Equal(new[] { 0f, -30f, -60f, -120f }, new[] { Z("Door"), Z("Key"), Z("Lamp"), Z("Sign") });
        Assert.Equal(depth + 30f, GameVisualisationManager.Instance.CameraDepthPosition);
        Send("Door", "add");
        // Adding a child that is already there answers S1.
        Assert.Equal("add:S1", Last);

        Send("Door", "remove");
        Assert.Equal("remove:S0", Last);
        Assert.Null(Live<PlaneObject>("Key"));
        Assert.Equal(new[] { 0f, -30f, -90f }, new[] { Z("Door"), Z("Lamp"), Z("Sign") });
        // The removal restores the earlier depths and the earlier camera depth.
        Assert.Equal(depth, GameVisualisationManager.Instance.CameraDepthPosition);
        Send("Door", "remove");
        // Removing a child that is already gone answers S1.
        Assert.Equal("remove:S1", Last);
        Host.Frame(Dt);
        // One frame later, the removed key's instance no longer exists in the scene.
        Assert.Null(GameObject.Find("Key(Clone)"));
    }

    [Fact]
    public void InteractionOrdersHideDisableAndFadeObjectsAndLayersDownToTheirChildren()
    {
        Start(() =>
        {
            PlaneObjectVisual door = Obj("Door", 200, 200), bell = Obj("Bell", 400, 200);
            BaseGamePlane plane = Template<BaseGamePlane>("Plane", 1280, 768, 640, 384, door);
            foreach (PlaneObjectVisual po in new[] { door, bell }) On(po, LeftClick(), Print(po.ArchitectureComponentID + " clicked"));
            Outs(bell, "layer off", Make<LayerObjectInteractionLogicOrder>(o => { o.LayerObject = plane; o.LayerVisible = false; o.LayerEnabled = false; }), "layer off");
            // LayerEnabled is not set here, yet the door is enabled again afterwards, so the
            // order's default turns it back on.
            Outs(bell, "layer on", Make<LayerObjectInteractionLogicOrder>(o => { o.LayerObject = plane; o.LayerVisible = true; }), "layer on");
            // The target plane is never placed in the scene, so the order answers S1.
            Outs(bell, "layer nowhere", Make<LayerObjectInteractionLogicOrder>(o => o.LayerObject = Template<BaseGamePlane>("Nowhere", 10, 10, 0, 0)), "layer nowhere");
            Outs(bell, "door off", Make<PlaneObjectInteractionLogicOrder>(o =>
            {
                o.PlaneObject = door; o.ObjectHidden = true; o.ObjectEnabled = false; o.AlphaChange = true; o.NewAlpha = 0.3f;
            }), "door off");
            Outs(bell, "door on", Make<PlaneObjectInteractionLogicOrder>(o => o.PlaneObject = door), "door on");
            BaseGameComponent component = Template<BaseGameComponent>("Component", 1280, 768, 640, 384, plane,
                Template<BaseGamePlane>("BellPlane", 1280, 768, 640, 384, bell));
            Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, Template<BaseGamePart>("Part", 1280, 768, 640, 384, component)));
        });
        PlaneObjectVisual liveDoor = Live<PlaneObjectVisual>("Door");

        Send("Bell", "layer off");
        Assert.Equal("layer off:S0", Last);
        Assert.False(liveDoor.LayerVisible || liveDoor.LayerEnabled);
        // The door at (200, 200) is clicked at 768 − 200 = 568; while the layer is off, the click
        // prints nothing.
        Host.Click(200, 568, Dt);
        Assert.Equal("layer off:S0", Last);
        Send("Bell", "layer on");
        Assert.True(liveDoor.LayerVisible && liveDoor.LayerEnabled);
        Host.Click(200, 568, Dt);
        Assert.Equal("Door clicked", Last);
        Send("Bell", "layer nowhere");
        Assert.Equal("layer nowhere:S1", Last);

        Send("Bell", "door off");
        Assert.Equal("door off:S0", Last);
        Assert.True(liveDoor.PlaneObjectHidden);
        Assert.Equal(0.3f, liveDoor.PlaneObjectAlpha);
        Host.Click(200, 568, Dt);
        Assert.Equal("door off:S0", Last);
        Send("Bell", "door on");
        Assert.False(liveDoor.PlaneObjectHidden);
        // The "door on" order leaves AlphaChange off, so the 0.3 alpha stays while the hidden and
        // enabled flags return to their defaults.
        Assert.Equal(0.3f, liveDoor.PlaneObjectAlpha);
        Host.Click(200, 568, Dt);
        Assert.Equal("Door clicked", Last);
    }

    [Fact]
    public void MouseInputSetStopsAndResumesClicksAndShowsTheDefaultCursorWhenStopping()
    {
        Start(() =>
        {
            PlaneObjectVisual door = Obj("Door", 200, 200);
            On(door, LeftClick(), Print("Door clicked"));
            On(door, Signal("off"), Make<MouseInputSetLogicOrder>(o => o.EnableMouseInput = false), Print("input off"));
            On(door, Signal("on"), Make<MouseInputSetLogicOrder>(o => o.EnableMouseInput = true), Print("input on"));
            Tree(door);
            Cursors();
        });
        CursorManager.Instance.ShowCursor("hand", false);
        Host.Frame(Dt);
        // One frame lets the "hand" shown above become the live cursor before mouse input is
        // switched off.
        Assert.Same(Hand, Cursor.texture);

        Send("Door", "off");
        Host.Click(200, 568, Dt);
        // With input off, the click reaches nothing, so "input off" stays the last line, and the
        // default arrow replaces the hand.
        Assert.Equal("input off", Last);
        Assert.Same(Arrow, Cursor.texture);

        Send("Door", "on");
        Host.Click(200, 568, Dt);
        Assert.Equal("Door clicked", Last);
    }

    #endregion

    #region Hints

    [Fact]
    public void AHintPointsAtTheNextThingToDoAndShowsTheWayWhenItIsSeveralLocationsAway()
    {
        SceneDefinitionGraph places = ScriptableObject.CreateInstance<SceneDefinitionGraph>();
        ConditionGraph story = Conditions("KeyTaken", "ChestOpened");
        Start(() => HintScene(places, story, 2));

        // The hint button at (1200, 700) is clicked at 768 − 700 = 68.
        Host.Click(1200, 68, Dt);
        Assert.Equal("hinted", Last);
        Assert.Equal(new[] { new Vector2(-340, -16) }, Particles);
        Assert.True(HintSounding);

        Host.Click(300, 368, Dt);
        Assert.Equal("key taken", Last);
        Host.Frames(10, Dt);
        // Ten frames is well past the 0.01 s hint sound.
        Assert.False(HintSounding);
        PlaneObjectVisual jumpButton = Live<PlaneObjectVisual>("JumpToCellar");
        Assert.True(jumpButton.PlaneObjectHidden);
        Assert.False(jumpButton.PlaneObjectEnabled);
        // The next task, the chest, is in the cellar two hops away, which meets MinHopsToJump 2,
        // so the jump panel opens with its particle at (300, 200).
        Host.Click(1200, 68, Dt);
        Assert.Equal(new Vector2(300, 200), Particles.Last());
        Assert.True(HintSounding);
        Assert.False(jumpButton.PlaneObjectHidden);
        Assert.True(jumpButton.PlaneObjectEnabled);
        Assert.Equal("Cellar", Live<PlaneTextObject>("JumpText").Text);

        // The jump button at (640, 100) is clicked at 668. Fifteen frames cover the 0.2 s fades
        // both ways, after which the panel is disabled and fully transparent.
        Host.Click(640, 668, Dt);
        Host.Frames(15, Dt);
        Assert.Equal("InCellar", places.CurrentSceneDefinitionNode.SceneID);
        Assert.True(Exists("Chest") && !Exists("Key"));
        Assert.False(jumpButton.PlaneObjectEnabled);
        Assert.Equal(0f, jumpButton.PlaneObjectAlpha);

        Host.Click(1200, 68, Dt);
        // In the cellar, the hint uses the rule's flat position instead of an object.
        Assert.Equal(new Vector2(100, -50), Particles.Last());
    }

    [Fact]
    public void AHintBelowTheJumpDistancePointsAtTheWayOutAndALocationWithoutHintsIsReported()
    {
        SceneDefinitionGraph places = ScriptableObject.CreateInstance<SceneDefinitionGraph>();
        ConditionGraph story = Conditions("KeyTaken", "ChestOpened");
        // With the key already taken, the first hint is about the chest, two hops away, which is
        // below MinHopsToJump 3.
        story.SetConditonFulfilled("KeyTaken");
        HintGraph hints = null;
        Start(() => hints = HintScene(places, story, 3));

        Host.Click(1200, 68, Dt);
        // Below the jump distance, the hint points at the corridor door bridge: (900 − 640, 384 −
        // 400) = (260, −16).
        Assert.Equal(new[] { new Vector2(260, -16) }, Particles);
        Assert.True(Live<PlaneObjectVisual>("JumpToCellar").PlaneObjectHidden);

        places.JumpToAnotherScene("InCorridor");
        // Index 1 is the corridor's hint node, the second one HintScene added, so the corridor now
        // has no hints.
        hints.NodesList.RemoveAt(1);
        Host.Click(1200, 68, Dt);
        Assert.Contains("Warning: Query Hint Graph:GraphName Node not uimplemented:InCorridor", Host.Log);
    }

    [Theory]
    [InlineData(ProfileDifficultyEnum.Normal, 2)]
    [InlineData(ProfileDifficultyEnum.Expert, 0)]
    public void GlintsAppearEveryIterationOnAFewOfTheVisibleObjectsOfTheLocationExceptForExperts(ProfileDifficultyEnum difficulty, int glintCount)
    {
        // A fixed seed makes the choice of glinted objects the same on every run.
        RandomGenerators.MultipurposeRandomGenerator = new System.Random(1);
        SceneDefinitionGraph places = ScriptableObject.CreateInstance<SceneDefinitionGraph>();
        Start(() =>
        {
            PlaneObjectVisual[] objects = { Obj("Cup", 100, 400), Obj("Vase", 300, 400), Obj("Book", 500, 400), Obj("Coin", 700, 400) };
            // The hidden coin must never glint; its particle would stand at x 60.
            objects[3].PlaneObjectHidden = true;
            Tree(objects);
            places.AddGraphNode(Make<SceneDefinitionGraphNode>(n => n.SceneID = "InRoom"));
            Effects();
            ProfileManager.Instance.ActiveProfile.PlayerDifficulty = difficulty;
            Manager<InternalHintsManager>(m =>
            {
                m.SourceGraph = places;
                m.UpdateDescriptorsFromSource();
                // UpdateDescriptorsFromSource makes the descriptors from the scene graph, whose
                // only node is InRoom, so index 0 is its descriptor.
                m.InternalHintsDescriptors[0].PlaneObjectsList.AddRange(objects);
                m.IterationDuration = 1f;
                m.ShowMaxParticlesInOneIteration = 2;
            });
        });

        Host.Frames(25, Dt);
        // Twenty-five frames is short of the 1 s iteration, so nothing has glinted yet.
        Assert.Empty(Particles);
        Host.Frames(5, Dt);
        Vector2[] glints = Particles;
        Assert.Equal(glintCount, glints.Length);
        Assert.Equal(glintCount, glints.Distinct().Count());
        // Glints land only on the three visible objects, at −540, −340 and −140, and no two on the
        // same one; experts get none.
        Assert.All(glints, p => Assert.Contains(p, new[] { new Vector2(-540, -16), new Vector2(-340, -16), new Vector2(-140, -16) }));
    }

    #endregion
}

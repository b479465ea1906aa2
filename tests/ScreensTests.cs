// Inventory, diary, dialogs and the task popup, each run from a scene built in code through the host.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneBuilder;

/// <summary>Scene pieces for the screen tests: every container is full-screen, so an object at (x, y) is clicked at (x, 768 - y).</summary>
public static class ScreenScenes
{
    /// <summary>
    /// Compared by reference with Cursor.texture, so the tests can tell when the cursor is back to
    /// the default.
    /// </summary>
    public static readonly Texture2D DefaultCursor = new Texture2D(32, 32);

    /// <summary>A clickable plane object.</summary>
    public static T Obj<T>(string id, float x, float y, float w = 80, float h = 80) where T : PlaneObject
    {
        // Template takes width and height before the position, the reverse of this method's own
        // parameter order.
        T po = Template<T>(id, w, h, x, y);
        po.CollisionDetection = true;
        po.ClickThrough = false;
        return po;
    }

    /// <summary>A clickable button in the top row (y = 40, clicked at 728) whose click runs the orders.</summary>
    public static PlaneObjectVisual Button(string id, float x, params BaseGUILogicOrder[] orders)
    {
        PlaneObjectVisual button = Obj<PlaneObjectVisual>(id, x, 40);
        // LeftClick is the verifier, so the orders run one after another on each left click.
        Chain(button, LeftClick(), orders);
        return button;
    }

    /// <summary>A full-screen game component with one full-screen plane holding the objects.</summary>
    public static T Screen<T>(string id, params BaseLayerComponent[] objects) where T : BaseGameComponent
    {
        // Both the component and its plane are 1280 x 768 centred at (640, 384), filling the
        // screen; the plane's ID is the component's ID with Plane appended.
        return Template<T>(id, 1280, 768, 640, 384, Template<BaseGamePlane>(id + "Plane", 1280, 768, 640, 384, objects));
    }

    public static T LogicOf<T>(BaseArchitectureComponent c) where T : ArchitectureComponentLogic
    {
        return (T)c.ArchitectureComponentLogic;
    }

    /// <summary>A graph on the owner: the verifier, then the orders one after another on S0.</summary>
    public static void Chain(BaseArchitectureComponent owner, BaseGUILogicEventVerifier verifier, params BaseGUILogicOrder[] orders)
    {
        // The graph is named after the owner's ID plus the number of graphs it already has, so a
        // third graph on Slot0 is Slot02; this keeps repeated Chain calls on one owner apart,
        // provided Graph adds each graph to LogicGraphs.
        LogicGraph graph = Graph(owner, owner.ArchitectureComponentID + LogicOf<GraphicArchitectureComponentLogic>(owner).LogicGraphs.Count);
        BaseLogicGraphNode last = Verifier(graph, verifier);
        // Each order hangs on the S0 slot of the node before it; with no orders the graph holds
        // only the verifier.
        foreach (BaseGUILogicOrder order in orders)
        {
            LogicOrderGraphNode node = Order(graph, order);
            Link(graph, last, NodeSlotsFlags.S0, node);
            last = node;
        }
    }

    /// <summary>Prints each signal the component sends to itself.</summary>
    public static void PrintSignals(BaseArchitectureComponent owner, params string[] signals)
    {
        // Each signal gets its own graph that prints the signal's name, which is the text the
        // tests look for in the host log.
        foreach (string signal in signals) Chain(owner, Signal(signal), Print(signal));
    }

    /// <summary>Game / Part / the components, the managers and a cursor manager whose default cursor is DefaultCursor.</summary>
    public static void Scene(params BaseLayerComponent[] components)
    {
        // All components sit in one part of one game, both sized 1280 x 768 like the screens.
        Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, Template<BaseGamePart>("Part", 1280, 768, 640, 384, components)));
        // The cursor manager is filled while inactive and switched on last, since Unity runs Awake
        // of a component added to an inactive object only on activation.
        GameObject go = new GameObject("CursorManager");
        go.SetActive(false);
        CursorManager cursors = go.AddComponent<CursorManager>();
        cursors.DefaultCursorID = "default";
        cursors.CursorDescriptors.Add(new CursorDescriptor { cursorID = "default", softwareCursorTexture = new[] { DefaultCursor } });
        go.SetActive(true);
    }

    public static PlaneObjectInteractionLogicOrder Show(PlaneObject po, bool shown)
    {
        // Showing also enables the object and hiding disables it, so the two flags always change
        // together.
        return Make<PlaneObjectInteractionLogicOrder>(o => { o.PlaneObject = po; o.ObjectHidden = !shown; o.ObjectEnabled = shown; });
    }
}

/// <summary>
/// Each test builds one of three scenes through Start, then drives the host with clicks, mouse
/// moves and frames and reads back texts, visibility, texture offsets, the cursor and the host log;
/// some tests quit and reload level Test to check what is restored afterwards.
/// </summary>
public class ScreensTests : GameTest, IDisposable
{
    /// <summary>
    /// Given only to the key item, so the tests can recognise the key in the hand by reference.
    /// </summary>
    static readonly Texture2D KeyInHand = new Texture2D(64, 64);
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so each test writes its language
    /// pack into a fresh temporary folder.
    /// </summary>
    readonly string _resources = Path.Combine(Path.GetTempPath(), "screens-res-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Captured before the constructor changes the path, and restored in Dispose.
    /// </summary>
    readonly string _savedResources = Resources.path;

    /// <summary>Each test reads its texts from its own language pack; statics the screens change are put back afterwards.</summary>
    public ScreensTests()
    {
        Directory.CreateDirectory(Path.Combine(_resources, "Languages"));
        // The pack holds only n1_body, ten words that the notes test shows at 10 characters a
        // line.
        File.WriteAllText(Path.Combine(_resources, "Languages", "EN.xml"),
            "<language name=\"EN\" title=\"English\">" +
            "<item key=\"n1_body\">one two three four five six seven eight nine ten</item>" +
            "</language>");
        Resources.path = _resources;
    }

    /// <summary>
    /// The class lists IDisposable itself, so the interface maps to this method rather than the
    /// base one; it therefore calls base.Dispose itself after restoring the statics and deleting
    /// the folder.
    /// </summary>
    public new void Dispose()
    {
        Resources.path = _savedResources;
        // The dialog tests leave this static flag set while a dialog runs; clearing it keeps the
        // next test from starting with it set.
        DialogSystemComponentLogic.IsDialogActive_HAX = false;
        Directory.Delete(_resources, true);
        base.Dispose();
    }

    static bool Shown(string id) { return !Live<PlaneObject>(id).PlaneObjectHidden; }

    /// <summary>
    /// Keeps the log's order and any repeats, so a test checks both which lines were printed and in
    /// what sequence.
    /// </summary>
    static string[] Printed(params string[] wanted) { return Host.Log.Where(wanted.Contains).ToArray(); }

    static void Click(float x, float y) { Host.Click(x, 768 - y, Dt); }

    /// <summary>
    /// Rounds the frame count up, so at least s seconds pass.
    /// </summary>
    static void Seconds(float s) { Host.Frames((int)Math.Ceiling(s / Dt), Dt); }

    #region Inventory

    static InventoryItemDescriptor Item(string id, params (int col, int row)[] stacks)
    {
        InventoryItemDescriptor item = new InventoryItemDescriptor { ItemID = id };
        // One stack per sheet cell, and the map has two; the offset (5, 6) is what the first test
        // reads back as the cursor hotspot.
        foreach (var s in stacks)
            item.StackDescriptors.Add(new InventoryItemStackDescriptor { SheetColumnPosition = s.col, SheetRowPosition = s.row, StackNameKey = id + "_name", StackTooltipKey = id + "_tip", InHandTexture = id == "key" ? KeyInHand : new Texture2D(8, 8), InHandTextureOffset = new Vector2(5, 6) });
        return item;
    }

    /// <summary>
    /// Room: a key, a map (two pieces) and a coin to pick up, a door that wants the key (and says why another item does not
    /// fit on its caption), a frame that tells whether the whole map is owned, a drawer that keeps the hand, arrows that
    /// scroll. Inventory: two slots on a 4x2 sheet, a tooltip. Popup: the item's cell and name.
    /// </summary>
    static void InventoryScene()
    {
        // Slots sit at y 700, so tests click them with Click(x, 700), which reaches the host at y
        // 68.
        PlaneTextureObject slot0 = ScreenScenes.Obj<PlaneTextureObject>("Slot0", 300, 700);
        PlaneTextureObject slot1 = ScreenScenes.Obj<PlaneTextureObject>("Slot1", 400, 700);
        PlaneTextObject tooltip = Template<PlaneTextObject>("Tooltip", 200, 30, 640, 640);
        PlaneTextureObject popupSlot = Template<PlaneTextureObject>("PopupSlot", 100, 100, 640, 150);
        PlaneTextObject popupText = Template<PlaneTextObject>("PopupText", 300, 40, 640, 220);
        InventoryGameComponent inventory = ScreenScenes.Screen<InventoryGameComponent>("Inventory", slot0, slot1, tooltip);
        InventoryPopupGameComponent popup = ScreenScenes.Screen<InventoryPopupGameComponent>("Popup", popupSlot, popupText);

        InventoryComponentLogic inv = ScreenScenes.LogicOf<InventoryComponentLogic>(inventory);
        // A 4 x 2 sheet gives every slot a texture tiling of (0.25, 0.5).
        inv.InventorySheetColumns = 4;
        inv.InventorySheetRows = 2;
        inv.InventorySlotsIDs.AddRange(new PlaneObject[] { slot0, slot1 });
        inv.InventoryItemsDescriptors.Add(Item("key", (1, 0)));
        inv.InventoryItemsDescriptors.Add(Item("map", (2, 1), (3, 1)));
        inv.InventoryItemsDescriptors.Add(Item("coin", (0, 1)));
        inv.InventoryPopupGameComponent = popup;
        inv.GizmoToolTipText = tooltip;
        InventoryPopupComponentLogic pop = ScreenScenes.LogicOf<InventoryPopupComponentLogic>(popup);
        pop.CollectedItemSlot = popupSlot;
        pop.CollectedItemText = popupText;
        ScreenScenes.PrintSignals(popup, "newItemCollected");

        // Only the Left button passes false for ScrollingRight; every other caller passes true.
        Func<InventoryEventTypeEnum, int, bool, SendEventToInventoryLogicOrder> send = (type, slot, right) =>
            Make<SendEventToInventoryLogicOrder>(o => { o.InventoryGameComponent = inventory; o.InventoryEventType = type; o.ClickedSlot = slot; o.ScrollingRight = right; });
        for (int i = 0; i < 2; i++)
        {
            PlaneTextureObject slot = i == 0 ? slot0 : slot1;
            // Each slot gets three graphs, for click, mouse enter and mouse leave, which Chain
            // names apart.
            ScreenScenes.Chain(slot, LeftClick(), send(InventoryEventTypeEnum.InventorySlotClick, i, true));
            ScreenScenes.Chain(slot, Make<MouseEnterEventVerifier>(v => { }), send(InventoryEventTypeEnum.InventorySlotEnter, i, true));
            ScreenScenes.Chain(slot, Make<MouseLeaveEventVerifier>(v => { }), send(InventoryEventTypeEnum.InventorySlotLeave, i, true));
        }

        PlaneObjectVisual door = ScreenScenes.Obj<PlaneObjectVisual>("Door", 800, 300);
        PlaneTextObject caption = Template<PlaneTextObject>("Caption", 400, 30, 800, 200);
        LogicGraph g = Graph(door, "DoorClick");
        var ask = Order(g, Make<InventoryQueryAdvancedLogicOrder>(o => { o.InventoryGameComponent = inventory; o.ItemIDOfInterest = "key"; }));
        var open = Order(g, Make<RemoveItemFromInventoryLogicOrder>(o => { o.InventoryGameComponent = inventory; o.ItemToRemove = "key"; }));
        var react = Order(g, Make<InvItemReactionDisplayTextLogicOrder>(o =>
        {
            o.InventoryGameComponent = inventory;
            o.DisplayTextReceiver = door;
            o.DefaultReactionCount = 1;
            // One default reaction and one for the map; with the map in the hand the caption shows
            // map_reaction.
            o.DefaultReactionKeys[0] = "default_reaction";
            o.SpecificReactionCount = 1;
            o.SpecificReactionItemID[0] = "map";
            o.SpecificReactionKey[0] = "map_reaction";
        }));
        // The query's slots, as the door test shows: S0 with the key in the hand removes it and
        // prints door opened, S1 with another item in the hand shows a reaction, S2 with the key
        // owned but not held prints use the key, S3 with no key prints a key is needed.
        Link(g, Verifier(g, LeftClick()), NodeSlotsFlags.S0, ask);
        Link(g, ask, NodeSlotsFlags.S0, open);
        Link(g, open, NodeSlotsFlags.S0, Order(g, Print("door opened")));
        Link(g, ask, NodeSlotsFlags.S1, react);
        Link(g, ask, NodeSlotsFlags.S2, Order(g, Print("use the key")));
        Link(g, ask, NodeSlotsFlags.S3, Order(g, Print("a key is needed")));
        LogicGraph say = Graph(door, "DoorSays");
        // The reaction text reaches the door as a display-text event; this verifier matches order
        // ID 7, and the SetTextLogicOrder with the same ID writes the text into the caption.
        Link(say, Verifier(say, Make<DisplayTextEventVerifier>(v => v.SetTextLOID = 7)), NodeSlotsFlags.S0,
            Order(say, Make<SetTextLogicOrder>(o => { o.LogicOrderID = 7; o.PlaneTextObject = caption; })));

        PlaneObjectVisual frame = ScreenScenes.Obj<PlaneObjectVisual>("Frame", 1000, 300);
        LogicGraph f = Graph(frame, "FrameClick");
        // Looks for the map among collected items and checks its last stack: S0 prints map whole
        // once both pieces are owned, S1 prints map torn before that.
        var whole = Order(f, Make<InventoryQueryLogicOrder>(o => { o.InventoryGameComponent = inventory; o.ItemIDInHand = "map"; o.CheckInCollectedItems = true; o.CheckLastStack = true; }));
        Link(f, Verifier(f, LeftClick()), NodeSlotsFlags.S0, whole);
        Link(f, whole, NodeSlotsFlags.S0, Order(f, Print("map whole")));
        Link(f, whole, NodeSlotsFlags.S1, Order(f, Print("map torn")));

        // Pickups stand at x 200, 300 and 400, y 300; the lower-cased ID matches the item IDs key,
        // map and coin.
        PlaneObjectVisual[] pickups = new[] { "Key", "Map", "Coin" }.Select((id, i) => ScreenScenes.Obj<PlaneObjectVisual>(id, 200 + 100 * i, 300)).ToArray();
        foreach (PlaneObjectVisual pickup in pickups)
        {
            string id = pickup.ArchitectureComponentID.ToLower();
            LogicGraph take = Graph(pickup, "Take");
            var add = Order(take, Make<AddItemToInventoryLogicOrder>(o => { o.InventoryGameComponent = inventory; o.ItemToAdd = id; }));
            Link(take, Verifier(take, LeftClick()), NodeSlotsFlags.S0, add);
            Link(take, add, NodeSlotsFlags.S0, Order(take, Print(id + " taken")));
            // S1 runs when the item cannot be added, as when the map is taken a third time after
            // both its pieces.
            Link(take, add, NodeSlotsFlags.S1, Order(take, Print(id + " refused")));
        }
        // Drawer only sets the flag, which keeps the held item through the click; Bin sets it too
        // but then clears the hand with its second order.
        Func<SetAfterClickFlagInventoryLogicOrder> keep = () => Make<SetAfterClickFlagInventoryLogicOrder>(o => { o.InventoryGameComponent = inventory; o.Flag = true; });
        PlaneObjectVisual drawer = ScreenScenes.Button("Drawer", 100, keep());
        PlaneObjectVisual bin = ScreenScenes.Button("Bin", 200, keep(), send(InventoryEventTypeEnum.ClearInventoryHand, 0, true));
        PlaneObjectVisual left = ScreenScenes.Button("Left", 300, send(InventoryEventTypeEnum.InventoryScroll, 0, false));
        PlaneObjectVisual right = ScreenScenes.Button("Right", 400, send(InventoryEventTypeEnum.InventoryScroll, 0, true));

        BaseGameComponent room = ScreenScenes.Screen<BaseGameComponent>("Room", pickups.Concat(new BaseLayerComponent[] { door, caption, frame, drawer, bin, left, right }).ToArray());
        ScreenScenes.Scene(room, inventory, popup);
    }

    static Vector2 SlotOffset(int slot) { return Live<PlaneTextureObject>("Slot" + slot).TextureOffset; }

    /// <summary>
    /// Texture offsets of sheet cells: x is column / 4, and y is 0.5 for row 0 and 0 for row 1, so
    /// the key at (1, 0) is (0.25, 0.5) and the coin at (0, 1) is (0, 0). EmptyCell is column 0 of
    /// row 0, which no item uses, and is what a slot with nothing in it shows.
    /// </summary>
    static readonly Vector2 KeyCell = new Vector2(0.25f, 0.5f), Map1Cell = new Vector2(0.5f, 0f), Map2Cell = new Vector2(0.75f, 0f), CoinCell = new Vector2(0f, 0f), EmptyCell = new Vector2(0f, 0.5f);

    [Fact]
    public void InventoryTakesItemsShowsThemInSlotsAndPopupHoldsOneAsCursorAndKeepsThemInTheProfile()
    {
        Start(InventoryScene);
        Click(200, 300);
        Click(300, 300);
        // Each pickup first fires the popup's newItemCollected signal and then prints its own
        // taken line; the popup ends up showing the last item taken.
        Assert.Equal(new[] { "newItemCollected", "key taken", "newItemCollected", "map taken" }, Printed("newItemCollected", "key taken", "map taken"));
        Assert.Equal("map_name", Live<PlaneTextObject>("PopupText").Text);
        Assert.Equal(Map1Cell, Live<PlaneTextureObject>("PopupSlot").TextureOffset);
        Assert.Equal(new Vector2(0.25f, 0.5f), Live<PlaneTextureObject>("Slot1").TextureTiling);
        Assert.Equal(new[] { KeyCell, Map1Cell }, new[] { SlotOffset(0), SlotOffset(1) });

        // The frame says torn while one map piece is owned; taking the map again adds its second
        // stack, shown in slot 1, so the frame then says whole, and a third take is refused.
        Click(1000, 300);
        Click(300, 300);
        Click(1000, 300);
        Click(300, 300);
        Assert.Equal(Map2Cell, SlotOffset(1));
        Assert.Equal(new[] { "map torn", "map whole", "map refused" }, Printed("map torn", "map whole", "map refused"));

        // Clicking slot 0 takes the key into the hand: the cursor becomes its in-hand texture with
        // its offset as hotspot, and the click at (640, 500) brings the default cursor back.
        Click(300, 700);
        Assert.Same(KeyInHand, Cursor.texture);
        Assert.Equal(new Vector2(5, 6), Cursor.hotspot);
        Click(640, 500);
        Assert.Same(ScreenScenes.DefaultCursor, Cursor.texture);

        // After quitting and reloading, the slots show the key and the map's second piece again.
        Host.Quit();
        Application.LoadLevel("Test");
        Host.Frames(3, Dt);
        Assert.Equal(new[] { KeyCell, Map2Cell }, new[] { SlotOffset(0), SlotOffset(1) });
    }

    [Fact]
    public void DoorAnswersWhatIsInTheHand()
    {
        Start(InventoryScene);
        // The door first with nothing collected, then again after the key is taken but not held.
        Click(800, 300);
        Click(200, 300);
        Click(800, 300);
        Assert.Equal(new[] { "a key is needed", "use the key" }, Printed("a key is needed", "use the key", "door opened"));

        // Take the map, hold it from slot 1 and try it on the door: the map reaction shows and the
        // hand is emptied.
        Click(300, 300);
        Click(400, 700);
        Click(800, 300);
        Assert.Equal("map_reaction", Live<PlaneTextObject>("Caption").Text);
        Assert.Same(ScreenScenes.DefaultCursor, Cursor.texture);

        // Holding the key opens the door, which removes the key, so the map moves up to slot 0 and
        // slot 1 is empty.
        Click(300, 700);
        Click(800, 300);
        Assert.Contains("door opened", Host.Log);
        Assert.Equal(new[] { Map1Cell, EmptyCell }, new[] { SlotOffset(0), SlotOffset(1) });
    }

    [Fact]
    public void InventoryScrollsKeepsItsScrollInTheProfileShowsTooltipsAndKeepsOrClearsTheHandAsTold()
    {
        Start(InventoryScene);
        Click(200, 300);
        Click(300, 300);
        Click(400, 300);
        // With three items and two slots, slot 0 shows the map and slot 1 the coin once all three
        // are taken.
        Assert.Equal(new[] { Map1Cell, CoinCell }, new[] { SlotOffset(0), SlotOffset(1) });
        // Left scrolls back one item; Right twice goes one past the last item, leaving slot 1
        // empty, and that scroll is restored after the reload.
        Click(300, 40);
        Assert.Equal(new[] { KeyCell, Map1Cell }, new[] { SlotOffset(0), SlotOffset(1) });
        Click(400, 40);
        Click(400, 40);
        Assert.Equal(new[] { CoinCell, EmptyCell }, new[] { SlotOffset(0), SlotOffset(1) });
        Host.Quit();
        Application.LoadLevel("Test");
        Host.Frames(3, Dt);
        Assert.Equal(new[] { CoinCell, EmptyCell }, new[] { SlotOffset(0), SlotOffset(1) });

        // SetMouse takes host coordinates directly, so y 68 is slot 0 at scene y 700, now holding
        // the coin; two frames let the enter and leave events show and hide the tooltip.
        Host.SetMouse(300, 68);
        Host.Frames(2, Dt);
        Assert.True(Shown("Tooltip"));
        Assert.Equal("coin_tip", Live<PlaneTextObject>("Tooltip").Text);
        Host.SetMouse(640, 500);
        Host.Frames(2, Dt);
        Assert.False(Shown("Tooltip"));

        // With the coin in the hand, the Drawer click keeps it, while the Bin click clears it and
        // the default cursor returns.
        Click(300, 700);
        Click(100, 40);
        Assert.NotSame(ScreenScenes.DefaultCursor, Cursor.texture);
        Click(200, 40);
        Assert.Same(ScreenScenes.DefaultCursor, Cursor.texture);
    }

    #endregion
    #region Diary and task popup

    /// <summary>
    /// A diary panel with its objectives, notes, map and guide pages, a task popup that shows each new task for two seconds,
    /// two rooms the map can take the player to, and a bar of buttons that run the diary's control orders.
    /// </summary>
    static void DiaryScene()
    {
        DiaryObjectivesComponent objectives = ScreenScenes.Screen<DiaryObjectivesComponent>("Objectives", new BaseLayerComponent[0]);
        DiaryObjectivesComponentLogic obj = ScreenScenes.LogicOf<DiaryObjectivesComponentLogic>(objectives);
        // Screen gave the objectives component an empty plane; index 0 of its layer list is taken
        // as that plane so the slot objects can be added to it.
        BaseGamePlane objPlane = objectives.LayerSystemCache.AvaliableLayerComponentsList[0] as BaseGamePlane;
        for (int i = 0; i < 2; i++)
        {
            // Two slot rows, at y 100 and 150, each with a number, a text and a checkmark.
            DiaryObjectiveSlotDescriptor slot = new DiaryObjectiveSlotDescriptor
            {
                ObjectiveSlotID = "slot" + i,
                ObjectiveSlotNumberObject = Template<PlaneTextObject>("Num" + i, 30, 30, 100, 100 + 50 * i),
                ObjectiveTextObject = Template<PlaneTextObject>("Text" + i, 300, 30, 300, 100 + 50 * i),
                CheckmarkTextureObject = Template<PlaneTextureObject>("Check" + i, 30, 30, 500, 100 + 50 * i),
            };
            AddChild(objPlane, slot.ObjectiveSlotNumberObject);
            AddChild(objPlane, slot.ObjectiveTextObject);
            AddChild(objPlane, slot.CheckmarkTextureObject);
            obj.ObjectiveSlotDescriptors.Add(slot);
        }
        obj.ObjectiveDescriptors.Add(new DiaryObjectiveDescriptor { ObjectiveID = "o1", ObjectiveTextKey = "obj1_text" });

        PlaneTextObject taskText = Template<PlaneTextObject>("TaskText", 400, 40, 640, 600);
        // Hidden at first; the newTask chain shows it, waits 2 seconds and hides it again.
        taskText.PlaneObjectHidden = true;
        TaskPopupGameComponent popup = ScreenScenes.Screen<TaskPopupGameComponent>("TaskPopup", taskText);
        ScreenScenes.LogicOf<TaskPopupComponentLogic>(popup).TaskText = taskText;
        ScreenScenes.Chain(popup, Signal("newTask"), ScreenScenes.Show(taskText, true), Make<DelayLogicOrder>(o => o.Delay = 2f), ScreenScenes.Show(taskText, false));
        obj.TaskPopup = popup;

        PlaneTextureObject pic1 = Template<PlaneTextureObject>("Pic1", 200, 200, 300, 300), pic2 = Template<PlaneTextureObject>("Pic2", 200, 200, 300, 300);
        // Both note pictures share one spot and start hidden; the note on display shows its own.
        pic1.PlaneObjectHidden = pic2.PlaneObjectHidden = true;
        PlaneTextObject counter = Template<PlaneTextObject>("Counter", 60, 30, 900, 600), title = Template<PlaneTextObject>("Title", 300, 30, 900, 200), body = Template<PlaneTextObject>("Body", 300, 300, 900, 400);
        DiaryNotesComponent notes = ScreenScenes.Screen<DiaryNotesComponent>("Notes", pic1, pic2, counter, title, body);
        DiaryNotesComponentLogic nl = ScreenScenes.LogicOf<DiaryNotesComponentLogic>(notes);
        nl.PageCounterRight = counter;
        nl.NoteTitleTextObject = title;
        nl.NoteBodyTextObject = body;
        // 10 characters a line and 2 lines a page; the asserted pages fit the ten words of n1_body
        // wrapped by whole words, starting with one two / three four and ending with eight nine /
        // ten.
        nl.NumberOfCharacterInLineOfNoteBody = 10;
        nl.NumberOfLinesInNoteBody = 2;
        nl.ScrollBarCenter = new Vector2(500, 0);
        nl.ScrollBarSize = new Vector2(20, 360);
        for (int i = 1; i <= 2; i++)
        {
            nl.DiaryNotePictureDescriptors.Add(new DiaryNotePictureDescriptor { DiaryNotePictureID = "p" + i, DiaryNotePictureObject = i == 1 ? pic1 : pic2 });
            nl.DiaryNoteDescriptors.Add(new DiaryNoteDescriptor { DiaryNoteID = "n" + i, NotePictureID = "p" + i, NoteTitleTextKey = "n" + i + "_title", NoteBodyTextKey = "n" + i + "_body" });
        }

        BaseGamePlane roomA = Template<BaseGamePlane>("RoomA", 1280, 768, 640, 384), roomB = Template<BaseGamePlane>("RoomB", 1280, 768, 640, 384);
        // RoomB is not shown at start; the map test brings it in by travelling there.
        roomB.VisualiseImmediately = false;
        BaseGameComponent rooms = Template<BaseGameComponent>("Rooms", 1280, 768, 640, 384, roomA, roomB);
        SceneDefinitionGraph places = Make<SceneDefinitionGraph>(g => g.InitSceneID = "A");
        ConditionGraph progress = ScriptableObject.CreateInstance<ConditionGraph>();
        DiaryMapDescriptor m1 = new DiaryMapDescriptor { MapID = "m1", SceneDefinitionGraph = places };
        m1.ProgressGraphs.Add(progress);
        DiaryMapComponent map = ScreenScenes.Screen<DiaryMapComponent>("Map", new BaseLayerComponent[0]);
        BaseGamePlane mapPlane = map.LayerSystemCache.AvaliableLayerComponentsList[0] as BaseGamePlane;
        foreach (string place in new[] { "A", "B" })
        {
            SceneDefinitionGraphNode node = Make<SceneDefinitionGraphNode>(n => n.SceneID = place);
            // Each node makes its room the child of Rooms, which is how travelling to a location
            // replaces RoomA with RoomB.
            node.SceneDescriptors[0].Parent = rooms;
            node.SceneDescriptors[0].Children[0] = place == "A" ? roomA : roomB;
            places.AddGraphNode(node);
            float x = place == "A" ? 400 : 600;
            // LocationObject is the clickable one; the lock, name and exclamation mark share its
            // x, with the name below and the mark above.
            DiaryMapLocationDescriptor location = new DiaryMapLocationDescriptor
            {
                MapLocationID = "loc" + place, LocationTextKey = "loc" + place + "_name", SceneDefinitionGraphNode = node,
                LocationObject = ScreenScenes.Obj<PlaneTextureObject>("Loc" + place, x, 400),
                LocationLockObject = Template<PlaneTextureObject>("Lock" + place, 80, 80, x, 400),
                LocationTextObject = Template<PlaneTextObject>("Name" + place, 80, 20, x, 460),
                LocationExlmMark = Template<PlaneTextureObject>("Mark" + place, 20, 20, x, 340),
            };
            location.ExclmMSceneNodes.Add(node);
            foreach (PlaneObject po in new PlaneObject[] { location.LocationObject, location.LocationLockObject, location.LocationTextObject, location.LocationExlmMark }) AddChild(mapPlane, po);
            ScreenScenes.Chain(location.LocationObject, LeftClick(), Make<DiaryMapControlLogicOrder>(o => { o.DiaryMapComp = map; o.DiaryMapAction = DiaryMapActionEnum.TransportToMapLocation; }));
            m1.MapLocations.Add(location);
            // cB comes first in the progress order (1) and cA second (2); the map test shows the
            // mark on B until cB is fulfilled and on A afterwards.
            progress.AddGraphNode(Make<ConditionGraphNode>(c => { c.ConditionID = "c" + place; c.ConditionOrderIndex = place == "A" ? 2 : 1; c.SceneGraphNode = node; }));
        }
        ScreenScenes.LogicOf<DiaryMapComponentLogic>(map).MapDescriptors.Add(m1);

        DiaryGuideComponent guide = ScreenScenes.Screen<DiaryGuideComponent>("Guide", new BaseLayerComponent[0]);
        DiaryPanelComponent panel = ScreenScenes.Screen<DiaryPanelComponent>("Diary", new BaseLayerComponent[0]);
        DiaryPanelComponentLogic pl = ScreenScenes.LogicOf<DiaryPanelComponentLogic>(panel);
        pl.ObjectivesDiaryPart = objectives;
        pl.NotesDiaryPart = notes;
        pl.MapDiaryPart = map;
        pl.GuideDiaryPart = guide;
        ScreenScenes.PrintSignals(panel, "diaryPanelShow", "diaryPanelHide");
        ScreenScenes.PrintSignals(objectives, "diaryObjectivesShow", "diaryObjectivesHide");
        ScreenScenes.PrintSignals(notes, "diaryNotesShow", "diaryNotesHide");
        ScreenScenes.PrintSignals(map, "diaryMapShow", "diaryMapHide");

        Func<DiaryPanelActionEnum, DiaryPanelControlLogicOrder> page = a => Make<DiaryPanelControlLogicOrder>(o => { o.DiaryPanelComp = panel; o.DiaryPanelAction = a; });
        Func<DiaryObjectivesActionEnum, DiaryObjectivesControlLogicOrder> objective = a => Make<DiaryObjectivesControlLogicOrder>(o => { o.DiaryObjectivesComp = objectives; o.DiaryObjectivesAction = a; o.ObjectiveID = "o1"; o.ShowInPopup = true; });
        Func<DiaryNotesActionEnum, string, DiaryNotesControlLogicOrder> note = (a, id) => Make<DiaryNotesControlLogicOrder>(o => { o.DiaryNotesComp = notes; o.DiaryNotesAction = a; o.NoteID = id; });
        // The same string goes into MapID and LocationID, so the GetMap button's two orders pass
        // m1 and then locB in both fields.
        Func<DiaryMapActionEnum, string, DiaryMapControlLogicOrder> mapOrder = (a, id) => Make<DiaryMapControlLogicOrder>(o => { o.DiaryMapComp = map; o.DiaryMapAction = a; o.MapID = id; o.LocationID = id; });
        // Buttons run 100 pixels apart from x 60, in the same order that Press lists them.
        BaseGameComponent bar = ScreenScenes.Screen<BaseGameComponent>("Bar",
            ScreenScenes.Button("Open", 60, page(DiaryPanelActionEnum.ShowDiaryPanel)),
            ScreenScenes.Button("TabObjectives", 160, page(DiaryPanelActionEnum.ShowObjectives)),
            ScreenScenes.Button("TabNotes", 260, page(DiaryPanelActionEnum.ShowNotes)),
            ScreenScenes.Button("Close", 360, page(DiaryPanelActionEnum.HideDiaryPanel)),
            ScreenScenes.Button("Clue", 460, objective(DiaryObjectivesActionEnum.AddDiaryObjective)),
            ScreenScenes.Button("Solve", 560, objective(DiaryObjectivesActionEnum.MarkAsFulfilled)),
            ScreenScenes.Button("Letters", 660, note(DiaryNotesActionEnum.AddDiaryNote, "n1"), note(DiaryNotesActionEnum.AddDiaryNote, "n2")),
            ScreenScenes.Button("NextNote", 760, note(DiaryNotesActionEnum.ScrollDiaryNotesRight, "")),
            ScreenScenes.Button("GetMap", 860, mapOrder(DiaryMapActionEnum.AddDiaryMap, "m1"), mapOrder(DiaryMapActionEnum.UnlockDiaryMapLocation, "locB")),
            ScreenScenes.Button("Progress", 960, Make<ConditionSetLogicOrder>(o => { o.SelectedConditionGraph = progress; o.ConditionGraphNode = progress.GetConditionNode("cB"); o.MarkAsFulfilled = true; })));
        ScreenScenes.Scene(rooms, objectives, popup, notes, map, guide, panel, bar);
    }

    static void Press(string button)
    {
        // An unknown name gives IndexOf -1 and so a click at x -40, off the screen.
        Click(new[] { "Open", "TabObjectives", "TabNotes", "Close", "Clue", "Solve", "Letters", "NextNote", "GetMap", "Progress" }.ToList().IndexOf(button) * 100 + 60, 40);
    }

    static string Text(string id) { return Live<PlaneTextObject>(id).Text; }

    [Fact]
    public void DiaryPanelOpensOnItsLastPageSwitchesPagesAndCloses()
    {
        Start(DiaryScene);
        foreach (string button in new[] { "Open", "TabObjectives", "TabNotes", "Close", "Open" }) Press(button);
        // The first open lands on the map page; the reopen after Close lands on notes, the page
        // shown last.
        Assert.Equal(new[] { "diaryPanelShow", "diaryMapShow", "diaryMapHide", "diaryObjectivesShow", "diaryObjectivesHide", "diaryNotesShow", "diaryNotesHide", "diaryPanelHide", "diaryPanelShow", "diaryNotesShow" },
            Printed("diaryPanelShow", "diaryPanelHide", "diaryObjectivesShow", "diaryObjectivesHide", "diaryNotesShow", "diaryNotesHide", "diaryMapShow", "diaryMapHide"));
    }

    [Fact]
    public void DiaryObjectiveIsAddedShownAndCompletedAndKeptInTheProfile()
    {
        Start(DiaryScene);
        Press("Clue");
        // The number counts from 1, and the objective text holds its key with TextAsKey set.
        Assert.Equal(new[] { "1.", "obj1_text" }, new[] { Text("Num0"), Text("Text0") });
        Assert.True(Live<PlaneTextObject>("Text0").TextAsKey);
        // Only the first slot's number and text show; its checkmark waits for the objective to be
        // fulfilled, and the second slot stays hidden.
        Assert.Equal(new[] { true, true, false, false, false, false }, new[] { "Num0", "Text0", "Check0", "Num1", "Text1", "Check1" }.Select(Shown));
        Press("Solve");
        Assert.True(Shown("Check0"));

        Host.Quit();
        Application.LoadLevel("Test");
        Host.Frames(3, Dt);
        Assert.Equal("obj1_text", Text("Text0"));
        Assert.True(Shown("Check0"));
    }

    [Fact]
    public void TaskPopupShowsANewTaskAndHidesIt()
    {
        Start(DiaryScene);
        Assert.False(Shown("TaskText"));
        Press("Clue");
        Assert.True(Shown("TaskText"));
        Assert.Equal("obj1_text", Text("TaskText"));
        Assert.True(Live<PlaneTextObject>("TaskText").TextAsKey);
        // 2.1 seconds covers the chain's 2-second delay.
        Seconds(2.1f);
        Assert.False(Shown("TaskText"));
    }

    [Fact]
    public void DiaryNotesShowPictureTitleAndBodyThatTheSliderScrolls()
    {
        Start(DiaryScene);
        Press("Letters");
        // Both notes are added; the counter shows the first of two, with its title key, its
        // picture and the first two wrapped lines of its body.
        Assert.Equal(new[] { "1 / 2", "n1_title", "one two\nthree four\n" }, new[] { Text("Counter"), Text("Title"), Text("Body") });
        Assert.Equal(new[] { true, false }, new[] { Shown("Pic1"), Shown("Pic2") });

        Press("TabNotes");
        // x 1140 is the screen centre 640 plus the bar's centre x 500; y is 539 on a 720-high
        // scale converted to the 768-pixel screen and flipped for the host. After the press and
        // release the body shows its last two lines.
        Host.SetMouse(1140, 768 - 539 * 768f / 720f);
        Host.SetMouseButton(0, true);
        Host.Frames(2, Dt);
        Host.SetMouseButton(0, false);
        Host.Frame(Dt);
        Assert.Equal("eight nine\nten\n", Text("Body"));

        Press("NextNote");
        Assert.Equal(new[] { "2 / 2", "n2_title" }, new[] { Text("Counter"), Text("Title") });
        Assert.Equal(new[] { false, true }, new[] { Shown("Pic1"), Shown("Pic2") });
    }

    [Fact]
    public void DiaryMapUnlocksLocationsMarksTheNextGoalAndTakesThePlayerThere()
    {
        Start(DiaryScene);
        Press("GetMap");
        // Unlocking locB hides its lock and shows the location, while A stays locked.
        Assert.Equal(new[] { false, true, true }, new[] { "LockB", "LocB", "LockA" }.Select(Shown));
        Assert.Equal(new[] { true, false }, new[] { Live<PlaneObject>("LocB").PlaneObjectEnabled, Live<PlaneObject>("LocA").PlaneObjectEnabled });
        // A locked location shows DiaryMap_Locked as its name.
        Assert.Equal(new[] { "locB_name", "DiaryMap_Locked" }, new[] { Text("NameB"), Text("NameA") });
        Press("Open");
        Assert.Equal(new[] { true, false }, new[] { Shown("MarkB"), Shown("MarkA") });
        Press("Progress");
        Press("Close");
        Press("Open");
        Assert.Equal(new[] { false, true }, new[] { Shown("MarkB"), Shown("MarkA") });

        // LocA is disabled, so its click does nothing; LocB's click travels, and after 0.6 seconds
        // only RoomB can be retrieved.
        Click(400, 400);
        Click(600, 400);
        Seconds(0.6f);
        BaseGamePlane plane;
        Assert.True(ComponentManager.RetrieveBaseGamePlane("RoomB", out plane));
        Assert.False(ComponentManager.RetrieveBaseGamePlane("RoomA", out plane));
    }

    #endregion
    #region Dialogs

    /// <summary>
    /// Clicking the NPC starts dialog "d1": A "Hello there.", B "Who are you?", B "Jane: hi" (timed by its length), A "Bye.";
    /// a click on the dialog box goes on; at the end the door gets "talked". The Jane button sets the profile's Jane flag.
    /// </summary>
    static void DialogScene()
    {
        // The outline has the same size one pixel off, and the tests expect it to carry the same
        // text as the dialog line.
        PlaneTextObject text = Template<PlaneTextObject>("DialogText", 600, 40, 640, 650), outline = Template<PlaneTextObject>("DialogOutline", 600, 40, 641, 651);
        PlaneTextureObject a = Template<PlaneTextureObject>("PortraitA", 100, 100, 200, 650), b = Template<PlaneTextureObject>("PortraitB", 100, 100, 1080, 650);
        // Portraits start hidden; the one named by the current item is shown.
        a.PlaneObjectHidden = b.PlaneObjectHidden = true;
        PlaneObjectVisual box = ScreenScenes.Obj<PlaneObjectVisual>("DialogBox", 640, 700, 600, 40);
        DialogSystemComponent dialogs = ScreenScenes.Screen<DialogSystemComponent>("Dialogs", text, outline, a, b, box);
        DialogSystemComponentLogic dl = ScreenScenes.LogicOf<DialogSystemComponentLogic>(dialogs);
        dl.DialogText = text;
        dl.DialogTextOutline = outline;
        dl.DialogPortraitsDescriptors.Add(new DialogPortraitDescriptor { PortraitID = "A", PortraitObject = a });
        dl.DialogPortraitsDescriptors.Add(new DialogPortraitDescriptor { PortraitID = "B", PortraitObject = b });
        ScreenScenes.PrintSignals(dialogs, "dialogShow", "dialogHide");

        PlaneObjectVisual door = ScreenScenes.Obj<PlaneObjectVisual>("Door", 800, 300);
        ScreenScenes.Chain(door, Signal("talked"), Print("door: talked"));
        DialogDescriptor d1 = new DialogDescriptor { DialogID = "d1" };
        // The third item has time 0 and is the one the Jane flag controls.
        foreach (var (portrait, line, time) in new[] { ("A", "Hello there.", 10f), ("B", "Who are you?", 10f), ("B", "Jane: hi", 0f), ("A", "Bye.", 10f) })
            d1.DialogItems.Add(new DialogItemDescriptor { PortraitIDToUse = portrait, DialogItemText = line, DialogItemTextAsKey = false, TimeForThisItem = time });
        // At the dialog's end the door receives talked, which its chain prints.
        d1.SignalDescriptors.Add(new DialogSignalReceiverDescriptor { SignalReceiver = door, Signal = "talked" });
        dl.DialogDescriptors.Add(d1);

        Func<DialogSystemActionsEnum, DialogSystemControlLogicOrder> control = action => Make<DialogSystemControlLogicOrder>(o => { o.DialogSystemComp = dialogs; o.DialogSystemAction = action; o.DialogID = "d1"; });
        ScreenScenes.Chain(box, LeftClick(), control(DialogSystemActionsEnum.ContinueInCurrentDialog));
        PlaneObjectVisual npc = ScreenScenes.Obj<PlaneObjectVisual>("Npc", 400, 300);
        ScreenScenes.Chain(npc, LeftClick(), control(DialogSystemActionsEnum.StartDialog));
        PlaneObjectVisual jane = ScreenScenes.Button("Jane", 60, Make<ProfileJaneDlgFlagSetLogicOrder>(o => o.Flag = true));
        ScreenScenes.Scene(ScreenScenes.Screen<BaseGameComponent>("Room", door, npc, jane), dialogs);
    }

    /// <summary>
    /// Line, outline and the shown portrait, checking A first, or - when neither shows.
    /// </summary>
    static string[] DialogShows() { return new[] { Text("DialogText"), Text("DialogOutline"), Shown("PortraitA") ? "A" : Shown("PortraitB") ? "B" : "-" }; }

    [Fact]
    public void DialogRunsLineByLineOnClicksWithPortraitsAndSignalsItsEnd()
    {
        Start(DialogScene);
        Click(400, 300);
        // Starting the dialog shows the first line with portrait A and sets the static flag that
        // Dispose clears.
        Assert.Equal(new[] { "Hello there.", "Hello there.", "A" }, DialogShows());
        Assert.True(DialogSystemComponentLogic.IsDialogActive_HAX);
        Click(640, 700);
        Assert.Equal(new[] { "Who are you?", "Who are you?", "B" }, DialogShows());
        Click(640, 700);
        // Without the Jane flag the Jane line is skipped, so the third line shown is Bye.
        Assert.Equal(new[] { "Bye.", "Bye.", "A" }, DialogShows());
        Assert.DoesNotContain("dialogHide", Host.Log);
        // One more click ends the dialog: text and portraits clear, and the hide signal comes
        // before the door's talked.
        Click(640, 700);
        Assert.Equal(new[] { "", "", "-" }, DialogShows());
        Assert.Equal(new[] { "dialogShow", "dialogHide", "door: talked" }, Printed("dialogShow", "dialogHide", "door: talked"));
        Assert.False(DialogSystemComponentLogic.IsDialogActive_HAX);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DialogLinesForJaneFollowTheProfileFlagAndLastAsLongAsTheirText(bool jane)
    {
        Start(DialogScene);
        // The Jane button sits at x 60 in the top row.
        if (jane) Click(60, 40);
        Click(400, 300);
        Click(640, 700);
        Click(640, 700);
        Assert.Equal(jane ? "Jane: hi" : "Bye.", Text("DialogText"));
        // Bye has 10 seconds, so it stays; the Jane line, with time 0, is expected to last between
        // 0.65 and 0.75 seconds before Bye follows.
        Seconds(0.65f);
        Assert.Equal(jane ? "Jane: hi" : "Bye.", Text("DialogText"));
        Seconds(0.1f);
        Assert.Equal("Bye.", Text("DialogText"));
    }

    #endregion
}

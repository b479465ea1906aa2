// Profiles: creating, selecting and deleting profiles from menu graphs, profile flags, per-profile object
// data and Unity scene changes, each run from scenes built in code through the host.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static SceneBuilder;

/// <summary>
/// Each test builds its scene in code and drives it through Host. Begin resets the shared lists.
/// Component, Text, Button and OnStart add to those lists, and End turns them into one tree for
/// Managers. Presses then click buttons at the x recorded when each button was built.
/// </summary>
public class ProfileTests : GameTest
{
    /// <summary>Screen x of every button of the scene last built; all buttons sit in one row near the top.</summary>
    static readonly Dictionary<string, float> Buttons = new Dictionary<string, float>();
    /// <summary>
    /// _objects holds the plane objects (texts and buttons) and _components holds the game
    /// components. Both are static and shared by every helper, so Begin must run before any helper
    /// adds to them, and End reads them.
    /// </summary>
    static List<BaseLayerComponent> _objects, _components;

    /// <summary>Begin ... End build a scene: Game / Part / Room / Plane holding the plane objects, the game components beside the room.</summary>
    static void Begin()
    {
        // Clearing Buttons restarts the layout, so the first button of every scene sits at x 60
        // again.
        Buttons.Clear();
        _objects = new List<BaseLayerComponent>();
        _components = new List<BaseLayerComponent>();
    }

    static void End()
    {
        // The plane is built first from the collected objects. The room holding it is then
        // inserted at index 0, ahead of every component added through Component, and the Game /
        // Part tree goes to Managers.
        BaseGamePlane plane = Template<BaseGamePlane>("Plane", 1280, 768, 640, 384, _objects.ToArray());
        _components.Insert(0, Template<BaseGameComponent>("Room", 1280, 768, 640, 384, plane));
        Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, Template<BaseGamePart>("Part", 1280, 768, 640, 384, _components.ToArray())));
    }

    static T Component<T>(string id) where T : BaseLayerComponent
    {
        // Every component spans the full 1280 by 768 screen, centred at 640, 384.
        T component = Template<T>(id, 1280, 768, 640, 384);
        _components.Add(component);
        return component;
    }

    static PlaneTextObject Text(string id)
    {
        // Texts are 100 by 40 at y 600, well below the button row at y 60, so a press never lands
        // on them.
        PlaneTextObject text = Template<PlaneTextObject>(id, 100, 40, 640, 600);
        _objects.Add(text);
        return text;
    }

    /// <summary>A button whose click runs the orders one after another (each S0 starts the next); slot i of the last prints lines[i].</summary>
    static void Button(string id, string[] lines, params BaseGUILogicOrder[] chain)
    {
        // Buttons are laid left to right, 110 apart, from x 60: the first at 60, the second at
        // 170, the ninth at 940. Each button is 100 wide, which leaves a 10 gap between them.
        float x = 60 + 110 * Buttons.Count;
        Buttons[id] = x;
        PlaneObjectVisual button = Template<PlaneObjectVisual>(id, 100, 100, x, 60);
        button.CollisionDetection = true;
        button.ClickThrough = false;
        _objects.Add(button);
        LogicGraph graph = Graph(button, id);
        // The left-click verifier is the node the order chain starts from.
        Run(graph, Verifier(graph, LeftClick()), lines, chain);
    }

    /// <summary>The same chain started by the StartInit event of an invisible object.</summary>
    static void OnStart(string id, string[] lines, params BaseGUILogicOrder[] chain)
    {
        // The object is never recorded in Buttons, so no press targets it. Only its StartInit
        // event starts the chain.
        PlaneObjectVisual po = Template<PlaneObjectVisual>(id, 10, 10, 640, 700);
        _objects.Add(po);
        LogicGraph graph = Graph(po, id);
        Run(graph, Verifier(graph, Make<StartInitEventVerifier>(v => { })), lines, chain);
    }

    static void Run(LogicGraph graph, BaseLogicGraphNode from, string[] lines, BaseGUILogicOrder[] chain)
    {
        foreach (BaseGUILogicOrder order in chain)
        {
            LogicOrderGraphNode node = Order(graph, order);
            Link(graph, from, NodeSlotsFlags.S0, node);
            from = node;
        }
        // A node slot the outcome never fires prints nothing, so the printed line names the
        // outcome taken.
        for (int i = 0; i < lines.Length; i++)
            Link(graph, from, (NodeSlotsFlags)(1 << i), Order(graph, Print(lines[i])));
    }

    /// <summary>
    /// Host.Click counts y from the bottom, so 768 - 60 hits the row of buttons centred 60 from the
    /// top.
    /// </summary>
    static void Press(string id) { Host.Click(Buttons[id], 768 - 60, Dt); }

    static string[] Lines(params string[] lines) { return lines; }

    /// <summary>
    /// Lines the host logs as warnings are dropped, so assertions compare only what the graphs
    /// printed.
    /// </summary>
    static string[] Printed() { return Host.Log.FindAll(line => !line.StartsWith("Warning: ")).ToArray(); }

    /// <summary>Loads the test scene again: a fresh ProfileManager reads the list back from disk.</summary>
    static void Reload()
    {
        // The frames after the load let the reloaded scene start before the next press.
        Application.LoadLevel("Test");
        Host.Frames(3, Dt);
    }

    static void Type(string text)
    {
        Host.Type(text);
        // One frame after typing lets the typed text reach the scene before anything is pressed.
        Host.Frame(Dt);
    }

    #region Job 1: create, select and delete profiles

    /// <summary>
    /// The buttons are laid out in this order: Create, Pick0, Pick1, Active, Select, Delete,
    /// IsEmpty, Chosen, Default. Create's six lines are its outcomes. Pick writes profile i's name
    /// into Name and hands that text to the menu component, which Select, Delete and IsEmpty then
    /// act on.
    /// </summary>
    static void ProfilesMenu()
    {
        Begin();
        AddProfileMenuComponent add = Component<AddProfileMenuComponent>("AddMenu");
        ProfilesMenuComponent menu = Component<ProfilesMenuComponent>("Menu");
        PlaneTextObject name = Text("Name");
        Button("Create", Lines("created", "empty name", "duplicate name", "wrong characters", "too long", "too many"),
            Make<CreateNewProfileLogicOrder>(o => o.AddProfileComponent = add));
        for (int i = 0; i < 2; i++)
        {
            // index is a fresh copy on each pass, so the two Pick buttons keep 0 and 1 even if
            // their lambdas run after the loop has moved on.
            int index = i;
            Button("Pick" + i, Lines(),
                Make<SetTextByProfileLogicOrder>(o => { o.PlaneTextObject = name; o.UsedProfileIndex = index; }),
                Make<SetTextToProfileComponeLogicOrder>(o => { o.FromText = name; o.ToProfilesMenuComp = menu; }));
        }
        Button("Active", Lines(), Make<SetTextByProfileLogicOrder>(o => { o.PlaneTextObject = name; o.UseActiveProfile = true; }));
        Button("Select", Lines("selected", "select: empty", "select: not found"), Make<SelectProfileLogicOrder>(o => o.ProfilesMenuComp = menu));
        Button("Delete", Lines("deleted", "delete: empty", "delete: active", "delete: not found"), Make<DeleteProfileLogicOrder>(o => o.ProfilesMenuComp = menu));
        Button("IsEmpty", Lines("no name", "a name"), Make<IsProfileNameEmptyLogicOrder>(o => o.ProfilesMenuComp = menu));
        Button("Chosen", Lines(), Make<ProfileDifficultySetFlagSetLogicOrder>(o => o.Flag = true));
        Button("Default", Lines("default wanted", "default not wanted", "not the default"), Make<ProfileWantedDefProfileLogicOrder>(o => { }));
        End();
    }

    /// <summary>
    /// Text of the Name object in the running scene, which Pick and Active write into.
    /// </summary>
    static string Shown() { return Live<PlaneTextObject>("Name").Text; }

    [Fact]
    public void ProfilesAreCreatedSelectedAndDeletedFromTheMenuAndTheListIsReadBack()
    {
        Start(ProfilesMenu);
        // Before Chosen sets the flag, Default prints "default not wanted". After it, Default
        // prints "default wanted".
        Press("Default");
        Press("Chosen");
        Press("Default");
        // The first Create adds the typed name; the second, with the same text still typed, is
        // refused as a duplicate.
        Type("Bob");
        Press("Create");
        Press("Create");

        // After the reload, the new profile is expected at index 1, behind the default profile, so
        // the list was read back from disk.
        Reload();
        Press("Pick1");
        Assert.Equal("Bob", Shown());
        // Selecting the shown profile makes it active, so the Delete that follows is refused with
        // "delete: active". IsEmpty still sees a name, and Default answers "not the default".
        Press("Select");
        Press("Delete");
        Press("IsEmpty");
        Press("Default");

        // The selection survives the reload: Active still shows the selected profile, and Pick0
        // shows the default profile's name.
        Reload();
        Press("Active");
        Assert.Equal("Bob", Shown());
        Press("Pick0");
        Assert.Equal("detective", Shown());
        // Deleting the default profile prints "deleted". IsEmpty then reports no name, so the menu
        // text is cleared.
        Press("Delete");
        Press("IsEmpty");
        Press("Active");
        Assert.Equal("Bob", Shown());
        // With only one profile left, index 1 is empty, and Select on that empty text prints
        // "select: empty".
        Press("Pick1");
        Assert.Equal("", Shown());
        Press("Select");

        Assert.Equal(new[] { "default not wanted", "default wanted", "created", "duplicate name", "selected", "delete: active", "a name",
            "not the default", "deleted", "no name", "select: empty" }, Printed());
    }

    /// <summary>
    /// Each row types its names in turn and presses Create after each. Every name but the last is
    /// expected to be created, and the last refused. In the last row each \b erases the previous
    /// letter, so A to H are typed one at a time. A to G join the default profile, and H, which
    /// would be the ninth profile, is refused.
    /// </summary>
    [Theory]
    [InlineData("empty name", new[] { "" })]
    [InlineData("empty name", new[] { "   " })]
    [InlineData("wrong characters", new[] { "Ann-Marie" })]
    [InlineData("too long", new[] { " Abcdefghijk" })]
    [InlineData("too many", new[] { "A", "\bB", "\bC", "\bD", "\bE", "\bF", "\bG", "\bH" })]
    public void RefusedNamesAndTheNinthProfileAreNotAdded(string refusal, string[] names)
    {
        Start(ProfilesMenu);
        foreach (string typed in names)
        {
            Type(typed);
            Press("Create");
        }
        List<string> expected = new List<string>();
        // One "created" for each name but the last, then the refusal. A one-name row expects only
        // the refusal.
        for (int i = 1; i < names.Length; i++) expected.Add("created");
        expected.Add(refusal);
        Assert.Equal(expected, Printed());
    }

    [Fact]
    public void TypedNameKeepsEveryCharacterAndBackspaceRemovesTheLast()
    {
        Start(ProfilesMenu);
        // The backspace drops the final b before x is typed in a later frame, so the created name
        // is expected to read Box. Pick1 finds it because index 0 holds the default profile.
        Type("Bob\b");
        Type("x");
        Press("Create");
        Press("Pick1");
        Assert.Equal("Box", Shown());
    }

    [Fact]
    public void UnreadableListGivesTheSingleDefaultProfileAndWipesTheDataFolder()
    {
        // An unreadable plist and an old file for profile 1 are written before the scene starts.
        Directory.CreateDirectory(Path.Combine(DataFolder, "1"));
        File.WriteAllText(Path.Combine(DataFolder, "plist"), "garbage");
        File.WriteAllText(Path.Combine(DataFolder, "1", "Inventory"), "old");
        // The expected result is that only the default profile is read, index 1 stays empty, and
        // folder 1 is removed.
        Start(ProfilesMenu);
        Press("Active");
        Assert.Equal("detective", Shown());
        Press("Pick1");
        Assert.Equal("", Shown());
        Assert.False(Directory.Exists(Path.Combine(DataFolder, "1")));
    }

    #endregion

    #region Job 2: profile flags

    /// <summary>The set order giving the flag its non-default value, and the query asking for that value.</summary>
    static (BaseGUILogicOrder set, BaseGUILogicOrder query) FlagPair(string flag)
    {
        // Five flags are set to true and queried for true. InvLock and SoftCursor are set to false
        // and queried for false, and Difficulty is set to and queried for Expert. Several queries
        // take their value through a field named DifficultySetFlag. Any name not matched falls
        // through to SoftCursor.
        switch (flag)
        {
            case "MainStory": return (Make<ProfileMainStoryFlagSetLogicOrder>(o => o.Flag = true), Make<ProfileMainStoryFlagQueryLogicOrder>(o => o.DifficultySetFlag = true));
            case "BonusStory": return (Make<ProfileBonusStoryFlagSetLogicOrder>(o => o.Flag = true), Make<ProfileBonusStoryFlagQueryLogicOrder>(o => o.DifficultySetFlag = true));
            case "BonusStoryStarted": return (Make<ProfileBonusStoryStartedFlagSetLogicOrder>(o => o.Flag = true), Make<ProfileBonusStoryStartedFlagQueryLogicOrder>(o => o.BonusStartedFlag = true));
            case "Difficulty": return (Make<ProfileDifficultySetLogicOrder>(o => o.Difficulty = ProfileDifficultyEnum.Expert), Make<ProfileDifficultyQueryLogicOrder>(o => o.DifficultyQuery = ProfileDifficultyEnum.Expert));
            case "DifficultySet": return (Make<ProfileDifficultySetFlagSetLogicOrder>(o => o.Flag = true), Make<ProfileDifficultySetFlagQueryLogicOrder>(o => o.DifficultySetFlag = true));
            case "InvLock": return (Make<ProfileInvLockFlagSetLogicOrder>(o => o.Flag = false), Make<ProfileInvLockFlagQueryLogicOrder>(o => o.DifficultySetFlag = false));
            case "JaneDlg": return (Make<ProfileJaneDlgFlagSetLogicOrder>(o => o.Flag = true), Make<ProfileJaneDlgFlagQueryLogicOrder>(o => o.DifficultySetFlag = true));
            default: return (Make<ProfileSoftCursorFlagSetLogicOrder>(o => o.Flag = false), Make<ProfileSoftCursorFlagQueryLogicOrder>(o => o.DifficultySetFlag = false));
        }
    }

    [Theory]
    [InlineData("MainStory")]
    [InlineData("BonusStory")]
    [InlineData("BonusStoryStarted")]
    [InlineData("Difficulty")]
    [InlineData("DifficultySet")]
    [InlineData("InvLock")]
    [InlineData("JaneDlg")]
    [InlineData("SoftCursor")]
    public void FlagSetOnTheActiveProfileIsAnsweredAndKept(string flag)
    {
        // Ask prints "no" from slot 1 before Set and "yes" after it. The last Ask, after a reload,
        // must still answer "yes", so the flag is stored with the active profile.
        Start(() =>
        {
            Begin();
            var (set, query) = FlagPair(flag);
            Button("Set", Lines("set"), set);
            Button("Ask", Lines("yes", "no"), query);
            End();
        });
        Press("Ask");
        Press("Set");
        Press("Ask");
        Reload();
        Press("Ask");
        Assert.Equal(new[] { "no", "set", "yes", "yes" }, Printed());
    }

    #endregion

    #region Job 3: per-profile object data

    /// <summary>
    /// To0 and To1 each chain five orders. They save the visible objects, write profile i's name
    /// into Name, pass it to the menu, select that profile, and reload the Test scene. Object data
    /// is therefore saved under the old profile before the switch.
    /// </summary>
    static void InventoryScene()
    {
        Begin();
        AddProfileMenuComponent add = Component<AddProfileMenuComponent>("AddMenu");
        ProfilesMenuComponent menu = Component<ProfilesMenuComponent>("Menu");
        InventoryGameComponent inventory = Component<InventoryGameComponent>("Inventory");
        // The Key descriptor, with one stack descriptor, is registered on the inventory logic
        // before Take adds "Key".
        InventoryItemDescriptor key = new InventoryItemDescriptor { ItemID = "Key" };
        key.StackDescriptors.Add(new InventoryItemStackDescriptor());
        (inventory.ArchitectureComponentLogic as InventoryComponentLogic).InventoryItemsDescriptors.Add(key);
        PlaneTextObject name = Text("Name");
        Button("Create", Lines("created"), Make<CreateNewProfileLogicOrder>(o => o.AddProfileComponent = add));
        Button("Take", Lines("taken"), Make<AddItemToInventoryLogicOrder>(o => { o.InventoryGameComponent = inventory; o.ItemToAdd = "Key"; o.Particle = o.ParticlePoint = ""; }));
        Button("Has", Lines("has the key", "no key"), Make<InventoryQueryLogicOrder>(o => { o.InventoryGameComponent = inventory; o.ItemIDInHand = "Key"; o.CheckInCollectedItems = true; }));
        for (int i = 0; i < 2; i++)
        {
            int index = i;
            Button("To" + i, Lines(),
                Make<SaveToFileAllVisibleLogicOrder>(o => { }),
                Make<SetTextByProfileLogicOrder>(o => { o.PlaneTextObject = name; o.UsedProfileIndex = index; }),
                Make<SetTextToProfileComponeLogicOrder>(o => { o.FromText = name; o.ToProfilesMenuComp = menu; }),
                Make<SelectProfileLogicOrder>(o => o.ProfilesMenuComp = menu),
                Make<LoadUnitySceneLogicOrder>(o => o.SceneToLoad = "Test"));
        }
        End();
    }

    [Fact]
    public void SavedObjectDataBelongsToTheActiveProfile()
    {
        // The key is taken while the default profile is still active. To1 saves it into folder 0
        // and reloads under the new profile, where Has finds no key. To0 saves folder 1 and
        // returns to profile 0, where Has finds the key again.
        Start(InventoryScene);
        Type("Bob");
        Press("Create");
        Press("Take");
        Press("To1");
        Host.Frames(3, Dt);
        Press("Has");
        Press("To0");
        Host.Frames(3, Dt);
        Press("Has");
        Assert.Equal(new[] { "created", "taken", "no key", "has the key" }, Printed());
        Assert.True(File.Exists(Path.Combine(DataFolder, "0", "Inventory")));
        Assert.True(File.Exists(Path.Combine(DataFolder, "1", "Inventory")));
    }

    #endregion

    #region Job 4: Unity scene changes

    /// <summary>A level that prints "name started" and can bookmark a scene in the profile, continue there and go back to the menu.</summary>
    static void Level(string name, string bookmark)
    {
        // Every level has the same buttons: Where, Bookmark, Continue, AsyncContinue and Back.
        // Where compares the current scene with GameChapter3, and Bookmark stores the given scene
        // in the active profile. The invisible Started object prints "<name> started" on start-up.
        Begin();
        PlaneTextObject progress = Text("Progress");
        OnStart("Started", Lines(name + " started"));
        Button("Where", Lines("in chapter 3", "not in chapter 3"), Make<IsUnitySceneLogicOrder>(o => o.UnitySceneName = "GameChapter3"));
        Button("Bookmark", Lines("bookmarked"), Make<SetActiveProfileUnitySceneLogicOrder>(o => o.SceneToSet = bookmark));
        Button("Continue", Lines(), Make<LoadUnitySceneByActiveProfileLogicOrder>(o => { }));
        Button("AsyncContinue", Lines(), Make<AsyncLoadUnitySceneByActiveProfileLogicOrder>(o => o.MyProperty = progress));
        Button("Back", Lines(), Make<LoadUnitySceneLogicOrder>(o => o.SceneToLoad = "Menu"));
        End();
    }

    [Theory]
    [InlineData("GameChapter3", "Continue", "GameChapter3")]
    [InlineData("GameChapter3", "AsyncContinue", "GameChapter3")]
    [InlineData("", "Continue", "GameChapter1")]
    public void ContinueLoadsTheSceneBookmarkedInTheProfile(string bookmark, string button, string loaded)
    {
        // Each chapter is registered with the same bookmark as the menu. The foreach variable is a
        // fresh copy per pass, so each lambda builds its own level.
        foreach (string level in new[] { "GameChapter1", "GameChapter3" }) Host.RegisterScene(level, () => Level(level, bookmark));
        // The third row bookmarks an empty name, and Continue is then expected to load
        // GameChapter1.
        Start(() => Level("Menu", bookmark), "Menu");
        Press("Where");
        Press("Bookmark");
        Press(button);
        Host.Frames(3, Dt);
        Press("Where");
        Press("Back");
        Host.Frames(3, Dt);
        Assert.Equal(new[] { "Menu started", "not in chapter 3", "bookmarked", loaded + " started", loaded == "GameChapter3" ? "in chapter 3" : "not in chapter 3",
            "Menu started" }, Printed());
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void ChapterCheatKeyStoresTheChapterAndLoadsItThroughTheLoadingScreen()
    {
        // The loading screen prints nothing. Its only object starts the async load by active
        // profile at start-up, so the printed lines are expected to go straight from the menu to
        // the chapter.
        Host.RegisterScene("LoadingScreen", () =>
        {
            Begin();
            PlaneTextObject progress = Text("Progress");
            OnStart("Load", Lines(), Make<AsyncLoadUnitySceneByActiveProfileLogicOrder>(o => o.MyProperty = progress));
            End();
        });
        Host.RegisterScene("GameChapter5FF", () => Level("GameChapter5FF", ""));
        Start(() =>
        {
            Level("Menu", "");
            new GameObject("Cheat").AddComponent<MainMenuChaptersCheat>();
        }, "Menu");
        // G is held down through all six frames. The cheat component is expected to store the
        // chapter and end up in GameChapter5FF.
        Host.SetKey(KeyCode.G, true);
        Host.Frames(6, Dt);
        Assert.Equal(new[] { "Menu started", "GameChapter5FF started" }, Printed());
        Assert.Equal("GameChapter5FF", Application.loadedLevelName);
    }

    #endregion
}

// Services: audio, language packs and text, cursor, screen, rapid clicks, survey and exit, achievements,
// analytics and the Android expansion files, each run from a scene built in code through the host.
// Buttons sit in one row across the middle of the screen; their left click runs a chain of logic orders.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;
using static SceneBuilder;

public class ServicesTests : GameTest, IDisposable
{
    /// <summary>
    /// Vertical middle of the 1280×768 scene that Tree builds. Button centres every button on this
    /// line and Press clicks it; at 384 the value reads the same whether y is counted from the top
    /// or the bottom.
    /// </summary>
    private const float Row = 384f;

    /// <summary>
    /// Field initialisers run before the constructor body, so these five fields hold the values
    /// from before this test changed anything, and Dispose writes them back.
    /// </summary>
    private readonly string _dataPath = Application.dataPath;
    private readonly RuntimePlatform _platform = Application.platform;
    private readonly string _deviceID = SystemInfo.deviceUniqueIdentifier;
    private readonly string _onAndroid = Environment.GetEnvironmentVariable("OBB_RUNNING_ON_ANDROID");
    private readonly string _expansionPath = Environment.GetEnvironmentVariable("OBB_EXPANSION_PATH");

    public ServicesTests()
    {
        // The path is recomputed from DataFolder wherever it is needed, so Dispose can delete the
        // folder after Application.dataPath has been restored.
        Application.dataPath = DataFolder + "-app";   // beside the data folder, which a new profile list empties
        Directory.CreateDirectory(Application.dataPath);
        // Clearing both variables starts every test off Android with no expansion folder; ObbScene
        // and TheDownloadSceneSaysWhatItLacks set them again where they need to.
        Environment.SetEnvironmentVariable("OBB_RUNNING_ON_ANDROID", null);
        Environment.SetEnvironmentVariable("OBB_EXPANSION_PATH", null);
        // A windowed screen and an unlocked cursor give the fullscreen and rapid-click tests a
        // known starting point, since both assert on these two flags.
        Screen.fullScreen = false;
        Screen.lockCursor = false;
    }

    /// <summary>
    /// Restores everything the constructor and the tests changed, including the platform and device
    /// identifier that only some tests set, removes the scratch folder, and then runs the inherited
    /// teardown.
    /// </summary>
    void IDisposable.Dispose()
    {
        Application.dataPath = _dataPath;
        Application.platform = _platform;
        SystemInfo.deviceUniqueIdentifier = _deviceID;
        Environment.SetEnvironmentVariable("OBB_RUNNING_ON_ANDROID", _onAndroid);
        Environment.SetEnvironmentVariable("OBB_EXPANSION_PATH", _expansionPath);
        // The recursive delete also removes survey.txt and the obb folder that ObbScene writes;
        // the Exists check keeps a folder that is already gone from throwing.
        if (Directory.Exists(DataFolder + "-app")) Directory.Delete(DataFolder + "-app", true);
        // This is an explicit interface implementation, so the bare name here can only reach the
        // inherited Dispose, not this method.
        Dispose();
    }

    #region scene helpers
    /// <summary>A clickable object centred at (x, Row) whose left click runs the orders one after another;
    /// the last order's S0 prints s0 and its S1 prints s1.</summary>
    private static PlaneObjectVisual Button(string id, float x, string s0, string s1, params BaseGUILogicOrder[] orders)
    {
        // Collision detection on and click-through off let a click at (x, Row) land on this button
        // instead of passing to the plane behind it.
        PlaneObjectVisual button = Template<PlaneObjectVisual>(id, 100, 100, x, Row);
        button.CollisionDetection = true;
        button.ClickThrough = false;
        LogicGraph graph = Graph(button, id);
        // Orders are joined only through S0. An order in the middle of the chain that answers S1
        // ends the chain with nothing printed; only the last order's S1 can reach s1.
        BaseLogicGraphNode last = Verifier(graph, LeftClick());
        foreach (BaseGUILogicOrder order in orders)
        {
            LogicOrderGraphNode next = Order(graph, order);
            Link(graph, last, NodeSlotsFlags.S0, next);
            last = next;
        }
        // A null s0 or s1 leaves that slot unlinked, so an answer on it prints nothing and
        // Host.Log stays empty.
        if (s0 != null) Link(graph, last, NodeSlotsFlags.S0, Order(graph, Print(s0)));
        if (s1 != null) Link(graph, last, NodeSlotsFlags.S1, Order(graph, Print(s1)));
        return button;
    }

    /// <summary>A full-screen Game / Part / Room / Plane tree holding the objects, and the managers.</summary>
    private static void Tree(params BaseLayerComponent[] objects)
    {
        // Every level is 1280×768 and centred at (640, 384), so x and y given to Template map one
        // to one onto screen pixels.
        BaseGamePlane plane = Template<BaseGamePlane>("Plane", 1280, 768, 640, 384, objects);
        BaseGameComponent room = Template<BaseGameComponent>("Room", 1280, 768, 640, 384, plane);
        BaseGamePart part = Template<BaseGamePart>("Part", 1280, 768, 640, 384, room);
        Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, part));
    }

    /// <summary>A scene object set up before it wakes, as a scene file holds it.</summary>
    private static T SceneObject<T>(Action<T> setup) where T : MonoBehaviour
    {
        GameObject go = new GameObject(typeof(T).Name);
        // Unity holds back Awake while an object is inactive, so setup fills the fields first and
        // the component wakes with them already in place.
        go.SetActive(false);
        T component = go.AddComponent<T>();
        setup(component);
        go.SetActive(true);
        return component;
    }

    private static void Press(float x)
    {
        // Clearing first means Assert.Contains sees only what this click printed, not a "playing"
        // or "silent" left over from an earlier press.
        Host.Log.Clear();
        Host.Click(x, Row, Dt);
    }

    private static AudioClip Clip(string name, float seconds)
    {
        // At 1000 samples a second on one channel, seconds × 1000 samples gives a clip of exactly
        // that length: 1 s is 1000 samples and 2 s is 2000.
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }
    #endregion

    #region 1 audio
    /// <summary>Sounds "click" (1 s, item volume 0.8) and Music "theme" (2 s, started only when cycling is given, then a 1 s pause);
    /// buttons Play, Check, Stop, Quiet, Cycle.</summary>
    private static void AudioScene(bool? cycling = null, string category = "Sounds")
    {
        // Play chains PlayAudio with IsSoundPlaying, so one click both starts "click" and reports
        // on it. Quiet always sets the "Sounds" volume to 0.2 but reads back from category, so a
        // missing name reads outside 0.1..0.2 and prints "loud".
        Tree(Button("Play", 100, "playing", "silent",
                Make<PlayAudioLogicOrder>(o => o.AudioItem = "click"), Make<IsSoundPlayingLogicOrder>(o => o.SpecifyItem = "click")),
            Button("Check", 250, "playing", "silent", Make<IsSoundPlayingLogicOrder>(o => o.SpecifyItem = "click")),
            Button("Stop", 400, null, null, Make<StopAudioLogicOrder>(o => o.SpecifyItem = "click")),
            Button("Quiet", 550, "quiet", "loud", Make<AudioCategoryVolumeLogicOrder>(o => { o.AudioCategory = "Sounds"; o.NewVolume = 0.2f; }),
                Make<GetAudioCategoryVolumeLogicOrder>(o => { o.AudioCategory = category; o.LowerBound = 0.1f; o.UpperBound = 0.2f; })),
            Button("Cycle", 700, null, null, Make<SetMusicCyclingLogicOrder>(o => o.MusicCycling = cycling == true)));
        // Only the manager set up below receives this audio object; a scene built without it logs
        // the error that AudioManagerWithoutAudioObjectLogsAnError expects.
        AudioObject audioObject = Host.NewAsset("AudioObject", typeof(AudioObject)).GetComponent<AudioObject>();
        SceneObject<WendigoAudioManager>(m =>
        {
            m.audioObject = audioObject;
            AudioCategory sounds = new AudioCategory(m) { categoryName = "Sounds" };
            sounds.AddAudioItem(false, Clip("click", 1f));
            // The item volume of 0.8 is one of the factors multiplied into the source volume in
            // the first audio test.
            sounds.audioItems[0].audioItemVolume = 0.8f;
            AudioCategory music = new AudioCategory(m) { categoryName = "Music" };
            music.AddAudioItem(false, Clip("theme", 2f));
            m.audioCategories = new[] { sounds, music };
            // "theme" is the only music item. Equal pause bounds fix the gap at exactly 1 s, so
            // the cycling test's frame count lands at a known point.
            m.MusicAudioItems.Add("theme");
            m.MusicPauseMin = 1f;
            m.MusicPauseMax = 1f;
            // Both true and false have a value, so music starts in both cycling cases and only the
            // Cycle button's setting differs; the default null starts no music.
            m.StartMusicOnStart = cycling.HasValue;
        });
    }

    [Fact]
    public void PlayAudioPlaysTheSoundAtItsVolumeUntilTheClipEnds()
    {
        Start(() => AudioScene());
        Press(100);
        Assert.Contains("playing", Host.Log);
        AudioSource source = UnityEngine.Object.FindObjectOfType<AudioObject>().audio;
        Assert.Equal("click", source.clip.name);
        Assert.Equal(1f * 0.7f * 0.8f * 1f, source.volume, 4);   // master × profile's sound volume × item × sub-item
        // At the 30 frames a second that the frame counts in this file assume, 30 frames is one
        // second, so the 1 s clip has ended before Check asks.
        Host.Frames(30, Dt);
        Press(250);
        Assert.Contains("silent", Host.Log);
    }

    [Fact]
    public void StopAudioStopsTheSoundBeforeItsClipEnds()
    {
        Start(() => AudioScene());
        Press(100);
        // Stop comes right after Play, well inside the 1 s clip, so the "silent" from Check comes
        // from the stop and not from the clip running out.
        Press(400);
        Press(250);
        Assert.Contains("silent", Host.Log);
    }

    [Fact]
    public void CategoryVolumeChangesThePlayingSoundAndIsStoredInTheProfile()
    {
        Start(() => AudioScene());
        // Play comes first so that a sound is already playing. The category change must then reach
        // it: 0.2 × the item's 0.8 gives 0.16, and the profile keeps 0.2 in place of the 0.7 used
        // in the first test.
        Press(100);
        Press(550);
        Assert.Contains("quiet", Host.Log);   // the upper bound 0.2 is inclusive
        Assert.Equal(0.2f * 0.8f, UnityEngine.Object.FindObjectOfType<AudioObject>().audio.volume, 4);
        Assert.Equal(0.2f, ProfileManager.Instance.ActiveProfile.SoundVolume);
    }

    [Fact]
    public void VolumeOfAMissingCategoryIsZero()
    {
        Start(() => AudioScene(null, "Nope"));
        // Quiet sets "Sounds" but reads "Nope". A missing category reads as 0, which is below the
        // 0.1 lower bound, so the order answers S1.
        Press(550);
        Assert.Contains("loud", Host.Log);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void MusicCyclingDecidesWhetherANewTrackFollows(bool cycling)
    {
        Start(() => AudioScene(cycling));
        // Music is already running before any click, because AudioScene(cycling) gives cycling a
        // value for both cases.
        Assert.NotNull(AudioManager.GetCurrentMusicAudioObject());
        Press(700);
        Host.Frames(120, Dt);   // 2 s track + 1 s pause, then 1 s into the next track
        // Only with cycling on does a next track follow the 2 s theme and its 1 s pause; with it
        // off, no music object is left once the theme ends.
        Assert.Equal(cycling, AudioManager.GetCurrentMusicAudioObject() != null);
    }

    [Fact]
    public void AudioManagerWithoutAudioObjectLogsAnError()
    {
        // This scene adds no WendigoAudioManager, so no audio object is assigned, and pressing
        // Play must log the error instead of playing.
        Start(() => Tree(Button("Play", 100, null, null, Make<PlayAudioLogicOrder>(o => o.AudioItem = "click"))));
        Press(100);
        Assert.Contains("Error: AudioManager does not have AudioObject assigned!", Host.Log);
    }
    #endregion

    #region 2 language and text
    private static PlaneTextObject Label(string id, float x, float y)
    {
        return Template<PlaneTextObject>(id, 300, 50, x, y);
    }

    /// <summary>What the live text object shows: the language pack's item of its Text when TextAsKey, else its Text.</summary>
    private static string Shown(string id)
    {
        PlaneTextObject text = Live<PlaneTextObject>(id);
        // The key is looked up when the check runs, so the result reflects whichever pack is
        // loaded now, including that pack's not-found and no-pack messages.
        return text.TextAsKey ? LocalisationManager.GetItem(text.Text) : text.Text;
    }

    [Theory]
    [InlineData("DiaryMap_Locked", "Locked")]
    [InlineData("nokey", "Key: nokey is not in current language pack.")]
    public void SetTextShowsTheLanguagePackItemOfAKey(string key, string shown)
    {
        PlaneTextObject label = Label("Label", 640, 100);
        Start(() => Tree(label, Button("Set", 100, "set", "not found", Make<SetTextLogicOrder>(o => { o.PlaneTextObject = label; o.Text = key; }))));
        // Both cases answer S0 ("set"): a key missing from the pack is not a failure of the order,
        // and the label then shows the pack's own not-found message.
        Press(100);
        Assert.Contains("set", Host.Log);
        Assert.Equal(shown, Shown("Label"));
    }

    [Fact]
    public void WithoutALanguagePackEveryKeySaysSo()
    {
        PlaneTextObject label = Label("Label", 640, 100);
        Start(() => Tree(label, Button("Set", 100, null, null, Make<SetTextLogicOrder>(o => { o.PlaneTextObject = label; o.Text = "DiaryMap_Locked"; }))));
        // Loading an unknown pack returns false and leaves no pack to look keys up in, even for a
        // key that the previous test finds.
        Assert.False(LocalisationManager.LoadLanguagePack("XX"));
        Press(100);
        Assert.Equal("Cannot get language item: No language pack loaded.", Shown("Label"));
    }

    [Fact]
    public void SetTextOnAnObjectNotInTheSceneAnswersS1()
    {
        PlaneTextObject absent = Label("Absent", 640, 100);
        // absent is built but never passed to Tree, so the order's target has no live counterpart
        // and the order answers S1.
        Start(() => Tree(Button("Set", 100, "set", "not found", Make<SetTextLogicOrder>(o => { o.PlaneTextObject = absent; o.Text = "x"; }))));
        Press(100);
        Assert.Contains("not found", Host.Log);
    }

    [Fact]
    public void SetTextByProfileShowsTheActiveProfileNameAsPlainText()
    {
        PlaneTextObject label = Label("Label", 640, 100);
        Start(() => Tree(label,
            Button("Key", 100, null, null, Make<SetTextLogicOrder>(o => { o.PlaneTextObject = label; o.Text = "DiaryMap_Locked"; })),
            Button("Name", 250, "set", "not found", Make<SetTextByProfileLogicOrder>(o => { o.PlaneTextObject = label; o.UseActiveProfile = true; }))));
        // Key first sets a key with TextAsKey on. The Name order must then also switch TextAsKey
        // off, otherwise Shown would look "detective" up in the pack and return a not-found
        // message.
        Press(100);
        Press(250);
        Assert.Contains("set", Host.Log);
        Assert.Equal("detective", Shown("Label"));
    }

    /// <summary>A caption whose graph shows a display-text event: SetText (LOID 1), Delay (LOID 2), then clears.</summary>
    private static PlaneTextObject Caption()
    {
        PlaneTextObject caption = Label("Caption", 640, 100);
        LogicGraph graph = Graph(caption, "Caption");
        // This order has no Text of its own. The display-text event fills it in, and the verifier
        // names it by LOID 1 and the delay by LOID 2.
        var show = Order(graph, Make<SetTextLogicOrder>(o => { o.LogicOrderID = 1; o.PlaneTextObject = caption; }));
        var wait = Order(graph, Make<DelayLogicOrder>(o => o.LogicOrderID = 2));
        // Clearing to plain empty text with TextAsKey off makes Shown return "" instead of looking
        // an empty key up.
        var clear = Order(graph, Make<SetTextLogicOrder>(o => { o.PlaneTextObject = caption; o.Text = ""; o.TextAsKey = false; }));
        Link(graph, Verifier(graph, Make<DisplayTextEventVerifier>(v => { v.SetTextLOID = 1; v.DelayLOID = 2; })), NodeSlotsFlags.S0, show);
        Link(graph, show, NodeSlotsFlags.S0, wait);
        Link(graph, wait, NodeSlotsFlags.S0, clear);
        return caption;
    }

    /// <summary>Clicks the talker, then checks the caption shows the text for a while and is empty later.</summary>
    private void AssertShownFor(string shown, int framesStillShown, int framesGone)
    {
        // framesGone counts from the click, so the second wait is only the difference between the
        // two counts.
        Press(100);
        Assert.Equal(shown, Shown("Caption"));
        Host.Frames(framesStillShown, Dt);
        Assert.Equal(shown, Shown("Caption"));
        Host.Frames(framesGone - framesStillShown, Dt);
        Assert.Equal("", Shown("Caption"));
    }

    [Fact]
    public void DisplayTextShowsAKeyForItsLocalisedLengthTimesTheRate()
    {
        PlaneTextObject caption = Caption();
        Start(() => Tree(caption, Button("Talker", 100, "sent", null,
            Make<EventCreatorDisplayTextLogicOrder>(o => { o.ArchitercureComponent = caption; o.TextToDisplay = "DiaryMap_Locked"; }))));
        // 0.534 s is about 16 frames at 30 a second, so the text is still there at frame 9 and
        // gone by frame 18.
        AssertShownFor("Locked", 9, 18);   // "Locked": 6 × 0.089 s
    }

    [Fact]
    public void DisplayTextWithoutTheDurationAlgorithmShowsForItsDuration()
    {
        PlaneTextObject caption = Caption();
        Start(() => Tree(caption, Button("Talker", 100, "sent", null, Make<EventCreatorDisplayTextLogicOrder>(o =>
        {
            o.ArchitercureComponent = caption; o.TextToDisplay = "Hi"; o.TextAsKey = false; o.UseDurationAlg = false; o.DisplayDuration = 2f;
        }))));
        // With the duration algorithm off, the 2 s DisplayDuration is 60 frames; 54 falls inside
        // that and 66 falls past it.
        AssertShownFor("Hi", 54, 66);
    }

    [Fact]
    public void DisplayRandomTextShowsOneOfItsKeys()
    {
        PlaneTextObject caption = Caption();
        Start(() => Tree(caption, Button("Talker", 100, "sent", null, Make<EventCreatorDisplayRNDTextLogicOrder>(o =>
        {
            o.ReceiverComponent = caption; o.RegularReactionCount = 1; o.RegularReactionKeys[0] = "DiaryMap_Locked";
        }))));
        // With one regular reaction, the random pick has only "DiaryMap_Locked" to choose from, so
        // the timing matches the keyed "Locked" test.
        AssertShownFor("Locked", 9, 18);
    }
    #endregion

    #region 3 cursor
    /// <summary>
    /// Names tell the textures apart in failure output. The Hand frames are compared by reference
    /// through Assert.Same and array equality.
    /// </summary>
    private static readonly Texture2D Arrow = new Texture2D(32, 32) { name = "arrow" };
    private static readonly Texture2D ArrowHardware = new Texture2D(32, 32) { name = "arrowHardware" };
    private static readonly Texture2D Item = new Texture2D(32, 32) { name = "item" };
    private static readonly Texture2D[] Hand = { new Texture2D(32, 32), new Texture2D(32, 32), new Texture2D(32, 32), new Texture2D(32, 32) };

    /// <summary>Cursors "arrow" (software and hardware, the default) and "hand" (4 software frames at 8 FPS).</summary>
    private static void CursorScene()
    {
        // Hardware turns software cursors off and then asks, so "hardware" on S1 confirms the
        // switch; Ask only reads the setting without changing it.
        Tree(Button("Hand", 100, null, null, Make<SetCursorLogicOrder>(o => o.CursorID = "hand")),
            Button("Hardware", 250, "software", "hardware", Make<SoftwareCursorsLogicOrder>(o => o.EnableSoftwareCursors = false), Make<GetCustomCursorsLogicOrder>(o => { })),
            Button("Take", 400, null, null, Make<SetCustomCursorLogicOrder>(o => o.CustomCursorTexture = Item)),
            Button("Drop", 550, null, null, Make<SetCustomCursorLogicOrder>(o => o.HideCustomCursor = true)),
            Button("Ask", 700, "asked: software", "asked: hardware", Make<GetCustomCursorsLogicOrder>(o => { })));
        SceneObject<CursorManager>(m =>
        {
            // Only "arrow" has a hardware texture, which is the one expected once software cursors
            // are off.
            m.CursorDescriptors.Add(new CursorDescriptor { cursorID = "arrow", softwareCursorTexture = new[] { Arrow }, hardwareCursorTexture = new[] { ArrowHardware } });
            m.CursorDescriptors.Add(new CursorDescriptor { cursorID = "hand", softwareCursorTexture = Hand, softwareCursorsFPS = 8f });
            m.DefaultCursorID = "arrow";
        });
    }

    [Fact]
    public void SoftwareCursorsFollowTheProfileAndTheOrder()
    {
        Start(CursorScene);
        // At start the default "arrow" shows its software texture in ForceSoftware mode, which Ask
        // then confirms comes from software cursors being on.
        Assert.Same(Arrow, Cursor.texture);
        Assert.Equal(CursorMode.ForceSoftware, Cursor.mode);
        Press(700);
        Assert.Contains("asked: software", Host.Log);
        Press(250);
        Assert.Contains("hardware", Host.Log);
        Assert.Same(ArrowHardware, Cursor.texture);
        Assert.Equal(CursorMode.Auto, Cursor.mode);
        Assert.False(ProfileManager.Instance.ActiveProfile.SoftCursorActvated);
    }

    [Fact]
    public void SetCursorAnimatesItsFramesAtItsFps()
    {
        Start(CursorScene);
        Press(100);
        // seen records each texture change once. At 8 FPS a frame lasts 0.125 s, about 3.75 game
        // frames, so 16 frames (≈0.53 s) pass four changes: Hand[1], Hand[2], Hand[3], then back
        // to Hand[0].
        var seen = new System.Collections.Generic.List<Texture2D> { Cursor.texture };
        for (int i = 0; i < 16; i++)
        {
            Host.Frame(Dt);
            if (Cursor.texture != seen[seen.Count - 1]) seen.Add(Cursor.texture);
        }
        Assert.Equal(new[] { Hand[0], Hand[1], Hand[2], Hand[3], Hand[0] }, seen.ToArray());
    }

    [Fact]
    public void AnItemCursorStaysUntilItIsDropped()
    {
        Start(CursorScene);
        Press(400);
        Assert.Same(Item, Cursor.texture);
        // Setting "hand" while the item cursor is up leaves the item showing. Hiding the item
        // later brings back the default "arrow", not "hand".
        Press(100);
        Assert.Same(Item, Cursor.texture);
        Press(550);
        Assert.Same(Arrow, Cursor.texture);
    }
    #endregion

    #region 4 screen
    [Fact]
    public void FullscreenOrderSwitchesTheScreen()
    {
        // Each button sets the mode and then reads it back, so the word printed comes from
        // GetFullscreen and not from the value that was set.
        Start(() => Tree(
            Button("Full", 100, "fullscreen", "windowed", Make<FullscreenLogicOrder>(o => o.EnableFullscreen = true), Make<GetFullscreenLogicOrder>(o => { })),
            Button("Window", 250, "fullscreen", "windowed", Make<FullscreenLogicOrder>(o => o.EnableFullscreen = false), Make<GetFullscreenLogicOrder>(o => { }))));
        Press(100);
        Assert.Contains("fullscreen", Host.Log);
        Assert.True(Screen.fullScreen);
        Press(250);
        Assert.Contains("windowed", Host.Log);
        Assert.False(Screen.fullScreen);
    }

    [Fact]
    public void QuittingClearsThePlayerPrefs()
    {
        Start(() => { Tree(); SceneObject<ResolutionManager>(m => { }); });
        // The key is written after the scene has started, so only the quit can be what removes it.
        PlayerPrefs.SetString("Screenmanager Is Fullscreen mode", "1");
        Host.Quit();
        Assert.False(PlayerPrefs.HasKey("Screenmanager Is Fullscreen mode"));
    }
    #endregion

    #region 5 rapid clicks
    [Theory]
    [InlineData(ProfileDifficultyEnum.Normal, true)]
    [InlineData(ProfileDifficultyEnum.Casual, false)]
    public void TooManyClicksLockTheCursorForThreeSecondsOutsideCasual(ProfileDifficultyEnum difficulty, bool locks)
    {
        // The difficulty is set before RapidClickManager wakes, so the manager sees the difficulty
        // under test from its start.
        Start(() => { Tree(); ProfileManager.Instance.ActiveProfile.PlayerDifficulty = difficulty; SceneObject<RapidClickManager>(m => { }); });
        RapidClickManager.Instance.ActivateClickManagerFromOutside();
        // Six clicks at (640, 700) hit only the empty plane; only their count and pace matter, not
        // what they land on.
        for (int i = 0; i < 6; i++) Host.Click(640, 700, Dt);
        Host.Frames(15, Dt);   // the one-second window ends
        Assert.Equal(locks, Screen.lockCursor);
        Host.Frames(80, Dt);
        // 95 frames after the clicks the lock still holds; the existing comment below gives its
        // end at 3 s.
        Assert.Equal(locks, Screen.lockCursor);
        Host.Frames(15, Dt);   // 3 s after the lock
        // For Casual, locks is false, so all three checks read unlocked and the test only confirms
        // that no lock ever happened.
        Assert.False(Screen.lockCursor);
    }

    [Fact]
    public void FiveClicksASecondDoNotLockTheCursor()
    {
        Start(() => { Tree(); SceneObject<RapidClickManager>(m => { }); });
        RapidClickManager.Instance.ActivateClickManagerFromOutside();
        // Five clicks is one fewer than the six that lock in the previous test, and the cursor
        // stays free through 20 more frames.
        for (int i = 0; i < 5; i++) Host.Click(640, 700, Dt);
        Host.Frames(20, Dt);
        Assert.False(Screen.lockCursor);
    }
    #endregion

    #region 6 survey and exit
    private static void SurveyScene()
    {
        Tree(Button("Survey", 100, null, null, Make<ShowSurveyURLLogicOrder>(o => { })),
            Button("Exit", 250, null, null, Make<ApplicationExitLogicOrder>(o => { })));
    }

    [Fact]
    public void TheSurveyOpensOnTheOrderAndOnQuit()
    {
        // The file has two URLs, and only the first line is opened.
        File.WriteAllText(Path.Combine(Application.dataPath, "survey.txt"), "http://example.invalid/s\nhttp://example.invalid/other\n");
        Start(SurveyScene);
        Press(100);
        Assert.Equal(new[] { "http://example.invalid/s" }, Application.openedURLs);
        Host.Quit();
        // The quit opens the same first URL a second time, after the one the order opened.
        Assert.Equal(new[] { "http://example.invalid/s", "http://example.invalid/s" }, Application.openedURLs);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WithoutASurveyUrlNothingOpens(bool emptyFile)
    {
        // false leaves no survey.txt in the freshly made folder; true writes an empty one. Neither
        // opens anything, on the order or on quit.
        if (emptyFile) File.WriteAllText(Path.Combine(Application.dataPath, "survey.txt"), "");
        Start(SurveyScene);
        Press(100);
        Host.Quit();
        Assert.Empty(Application.openedURLs);
    }

    [Fact]
    public void ApplicationExitSendsTheQuitToEveryObjectOnce()
    {
        File.WriteAllText(Path.Combine(Application.dataPath, "survey.txt"), "http://example.invalid/s\n");
        // Exit is pressed twice but only one URL opens, so the second ApplicationExit does not
        // deliver the quit again.
        Start(() => { SurveyScene(); SceneObject<SurveyManager>(m => { }); });
        Press(250);
        Press(250);
        Assert.Equal(new[] { "http://example.invalid/s" }, Application.openedURLs);
    }
    #endregion

    #region 7 achievements
    /// <summary>Buttons Start, Hint and End send achievement events; Check asks whether completeHOBWithoutHint is complete.</summary>
    private static void AchievementScene()
    {
        Tree(Button("Start", 100, null, null, Make<AchievementEventLogicOrder>(o => o.AchiEvent = AchievementEventType.startHOBMinigame)),
            Button("Hint", 250, null, null, Make<AchievementEventLogicOrder>(o => o.AchiEvent = AchievementEventType.usedHintInMinigame)),
            Button("End", 400, null, null, Make<AchievementEventLogicOrder>(o => o.AchiEvent = AchievementEventType.endHOBMinigame)),
            Button("Check", 550, "complete", "not complete", Make<AchievementCompleteLogicOrder>(o => o.Achievement = AchievementType.completeHOBWithoutHint)));
    }

    [Theory]
    [InlineData("Start End", "complete")]
    [InlineData("Start Hint End", "not complete")]
    [InlineData("End", "not complete")]
    [InlineData("Start Hint Start End", "complete")]
    public void AHobMinigameEndedWithoutAHintCompletesTheAchievement(string clicks, string answer)
    {
        Start(AchievementScene);
        // Index × 150 + 100 gives Start 0 → 100, Hint 1 → 250, End 2 → 400. "Start Hint Start End"
        // completes because the second Start begins a fresh minigame with no hint in it; "End"
        // alone never started one.
        foreach (string click in clicks.Split(' ')) Press(Array.IndexOf(new[] { "Start", "Hint", "End" }, click) * 150 + 100);
        Press(550);
        Assert.Contains(answer, Host.Log);
    }
    #endregion

    #region 8 analytics
    [Fact]
    public void AnalyticsStartsWithTheProfilePrefixAndDeviceAsUser()
    {
        // A fresh device id each run means the user id can only match if it was built from this
        // exact value.
        string device = "device-" + Guid.NewGuid().ToString("N");
        SystemInfo.deviceUniqueIdentifier = device;
        // Fixing the platform makes the platform part of the user id read WindowsPlayer; Dispose
        // restores the real one.
        Application.platform = RuntimePlatform.WindowsPlayer;
        Start(() => { Tree(); new GameObject("Analytics").AddComponent<UnityAnalyticsIntegration>(); });
        Assert.Equal("YOUR_UNITY_ANALYTICS_APP_ID", UnityAnalytics.AppId);
        // The user id is a profile-and-platform prefix, a space, and then the device id set above.
        Assert.Equal("CE_WindowsPlayer_LordaTia " + device, UnityAnalytics.UserId);
    }
    #endregion

    #region 9 Android expansion files
    /// <summary>
    /// Relative paths under streaming assets; Copied finds the same relative path under persistent
    /// data.
    /// </summary>
    private const string Splash = "DR/SplashScreen/splash_logo.mp4";
    private const string Menu = "DR/MainMenu/raven-menu.mp4";

    /// <summary>The download scene on an Android device whose expansion folder holds the main OBB file or not;
    /// the streaming assets hold two of the listed videos.</summary>
    private string ObbScene(bool obbPresent)
    {
        // The expansion folder sits inside the scratch data folder, so Dispose removes it along
        // with the OBB file.
        string expansion = Path.Combine(Application.dataPath, "obb");
        Directory.CreateDirectory(expansion);
        if (obbPresent) File.WriteAllText(Path.Combine(expansion, "main.1.com.game.obb"), "obb");
        // These make DownloadObbV2 see an Android device whose expansion folder is this one; the
        // constructor cleared both, and Dispose restores the originals.
        Environment.SetEnvironmentVariable("OBB_RUNNING_ON_ANDROID", "1");
        Environment.SetEnvironmentVariable("OBB_EXPANSION_PATH", expansion);
        foreach (string video in new[] { Splash, Menu })
        {
            string file = Path.Combine(Application.streamingAssetsPath, video);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "video " + video);
        }
        // Registering SplashScreen lets the download scene load it once copying is done, which
        // then shows in Application.loadedLevelName.
        Host.RegisterScene("SplashScreen", () => { });
        Start(() => new GameObject("Download").AddComponent<DownloadObbV2>());
        return expansion;
    }

    private static string Copied(string video) { return Path.Combine(Application.persistentDataPath, video); }

    [Fact]
    public void WithTheObbFoundTheVideosAreCopiedThenTheSplashScreenLoads()
    {
        // A copy of the menu video already exists with other content. It must survive unchanged
        // while the missing splash video is copied beside it.
        Directory.CreateDirectory(Path.GetDirectoryName(Copied(Menu)));
        File.WriteAllText(Copied(Menu), "kept");
        ObbScene(true);
        Host.Frames(200, Dt);
        Assert.Equal("video " + Splash, File.ReadAllText(Copied(Splash)));
        Assert.Equal("kept", File.ReadAllText(Copied(Menu)));
        Assert.Equal("SplashScreen", Application.loadedLevelName);
    }

    [Fact]
    public void WithoutTheObbStartDownloadFetchesItAndWaitsForIt()
    {
        string expansion = ObbScene(false);
        // Before the click, the size notice is shown and there is no waiting label yet.
        Assert.Contains("The game needs to download 250MB of game content. It's recommended to use WIFI connection.", GUI.labels);
        Assert.DoesNotContain("Waiting for download.", GUI.labels);
        // 496 is the middle of that band; subtracting it from 768 turns it into the bottom-up y
        // that Host.Click uses.
        Host.Click(640, 768 - 496, Dt);   // the Start Download button, GUI y 466..526 from the top
        Host.Frames(30, Dt);
        Assert.Contains("Waiting for download.", GUI.labels);
        // While the OBB is missing, nothing is copied, even after the download has started.
        Assert.False(File.Exists(Copied(Splash)));
        // The OBB file appears only now, and within 200 frames the waiting scene notices it,
        // copies the videos and loads SplashScreen.
        File.WriteAllText(Path.Combine(expansion, "main.1.com.game.obb"), "obb");
        Host.Frames(200, Dt);
        Assert.True(File.Exists(Copied(Splash)));
        Assert.Equal("SplashScreen", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(false, "Use GooglePlayDownloader only on Android device!")]
    [InlineData(true, "External storage is not available!")]
    public void TheDownloadSceneSaysWhatItLacks(bool onAndroid, string message)
    {
        // Off Android, the first message is shown. On Android, the expansion path stays cleared by
        // the constructor, which gives the storage message; only the last label is checked.
        Environment.SetEnvironmentVariable("OBB_RUNNING_ON_ANDROID", onAndroid ? "1" : null);
        Start(() => new GameObject("Download").AddComponent<DownloadObbV2>());
        Assert.Equal(message, GUI.labels[GUI.labels.Count - 1]);
    }
    #endregion
}

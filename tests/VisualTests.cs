// Visual: tweens, camera, flip-book planes, global particles and the effect scripts,
// each run from a scene built in code with frames of a known delta time.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static SceneBuilder;

public class VisualTests : GameTest
{
    #region Scene helpers
    /// <summary>Records the sounds asked for; stands in for the scene's audio manager.</summary>
    private class SoundLog : AudioManager
    {
        /// <summary>
        /// Each requested sound name is appended in call order. The flip-book tests compare this
        /// list with whole arrays, so one play and one reset must show up as exactly two entries.
        /// </summary>
        public readonly List<string> Played = new List<string>();
        /// <summary>
        /// The base audio behaviour is not called, so no sound is really played. The tests read the
        /// log back through AudioManager.Instance cast to this type, so an instance must exist in
        /// the scene before that cast.
        /// </summary>
        public override void PlayAudioSound(string itemName) { Played.Add(itemName); }
    }

    /// <summary>A clickable drawn plane object with its renderer control on a child, as the game's prefabs hold it.</summary>
    private static T Drawn<T>(string id, float x, float y) where T : PlaneObjectVisual
    {
        // The object is 100 by 100 at (x, y). The relative resize in the tween test starts from
        // this size: 100 + 20 and 100 + 10 give the asserted (120, 110).
        T po = Template<T>(id, 100, 100, x, y);
        // Both flags are set so that a click at the object's point lands on it and does not pass
        // through to what lies behind.
        po.CollisionDetection = true;
        po.ClickThrough = false;
        // The renderer lives on a child object carrying the movie-texture control. MaterialOf and
        // the flip-book checks reach the material through ObjectControll.
        GameObject child = Host.NewAsset(id + "Renderer", typeof(PlaneMovieTextureObjectControll));
        // The shader text declares _MainTex, _Color and _Glow. That lets the flip-book frame swap,
        // the tint and alpha tweens and the "_Glow" float order each find a property to write.
        child.GetComponent<Renderer>().sharedMaterial = new Material("Properties { _MainTex (\"Texture\", 2D) _Color (\"Tint\", Color) _Glow (\"Glow\", Float) }");
        // Passing false keeps the child's local transform as created, so it sits on its parent
        // rather than keeping a separate world position.
        child.transform.SetParent(po.transform, false);
        return po;
    }

    /// <summary>"Lid" at (400, 384) on screen.</summary>
    private static PlaneObjectVisual Lid() { return Drawn<PlaneObjectVisual>("Lid", 400, 384); }

    private static void ClickLid() { Host.Click(400, 384, Dt); }

    /// <summary>The owner's left click runs each order; each order's S0 prints "&lt;order&gt; S0" (and S1 likewise where it has one).</summary>
    private static void OnClick(BaseArchitectureComponent owner, params BaseGUILogicOrder[] orders)
    {
        // One graph, named "Click", holds every order given. All of them hang off the same
        // left-click verifier, so one click starts them together.
        LogicGraph graph = Graph(owner, "Click");
        LogicEventVerifierGraphNode click = Verifier(graph, LeftClick());
        foreach (BaseGUILogicOrder order in orders)
        {
            LogicOrderGraphNode node = Order(graph, order);
            Link(graph, click, NodeSlotsFlags.S0, node);
            // The printed text is the order's string form plus the slot. The assertions expect
            // names such as "Change Alpha S0", so a test can tell from the log when, and on which
            // slot, an order finished.
            Link(graph, node, NodeSlotsFlags.S0, Order(graph, Print(order + " S0")));
            // S1 is wired only for orders whose AvailableSignalsOUT includes it. An order without
            // that slot gets no S1 printer, and so never logs one.
            if ((order.AvailableSignalsOUT & NodeSlotsFlags.S1) != 0) Link(graph, node, NodeSlotsFlags.S1, Order(graph, Print(order + " S1")));
        }
    }

    /// <summary>Game / Part / Room / Plane holding the plane objects; extra components sit in the part.</summary>
    private static void Tree(BaseLayerComponent[] onPlane, params BaseLayerComponent[] inPart)
    {
        // The plane is 1280 by 768, centred at (640, 384), and holds the clickable objects. Click
        // positions in the tests are given in this space.
        BaseGamePlane plane = Template<BaseGamePlane>("Plane", 1280, 768, 640, 384, onPlane);
        // The room is always the part's first child; the extra components from inPart follow it.
        List<BaseLayerComponent> partChildren = new List<BaseLayerComponent> { Template<BaseGameComponent>("Room", 1280, 768, 640, 384, plane) };
        partChildren.AddRange(inPart);
        // Managers receives the finished Game, Part, Room and Plane chain. Tests look objects up
        // afterwards with Live or ComponentManager, not through the template references.
        Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, Template<BaseGamePart>("Part", 1280, 768, 640, 384, partChildren.ToArray())));
    }

    /// <summary>
    /// The material is read through the live object's renderer control, so the value checked is the
    /// one on screen, not the template's shared material.
    /// </summary>
    private static Material MaterialOf(string id) { return Live<PlaneObjectVisual>(id).ObjectControll.renderer.material; }

    /// <summary>
    /// The bounds are inclusive on both sides. The default tolerance of 0.001 suits values derived
    /// from whole frames; callers widen it where frame rounding adds more error.
    /// </summary>
    private static void Near(float expected, float actual, float tolerance = 1e-3f) { Assert.InRange(actual, expected - tolerance, expected + tolerance); }
    #endregion

    #region Tweens
    [Fact]
    public void TweensMoveTheirValuesAlongTheCurveAndEndOnTheTarget()
    {
        Start(() =>
        {
            PlaneObjectVisual lid = Lid();
            // Alpha starts at 0.2 and the alpha order interpolates from the current value. The
            // half-way reading of 0.6 is therefore the midpoint between 0.2 and 1.
            lid.PlaneObjectAlpha = 0.2f;
            WithGUIElementsComponent notes = Template<WithGUIElementsComponent>("Notes", 1280, 768, 640, 384);
            // All eight orders start on the same click. Seven of them run for 2 seconds, so after
            // 1 second each should be half-way. ChangePosition has no duration and applies at
            // once.
            OnClick(lid,
                Make<ChangeAlphaLogicOrder>(o => { o.AffectedObjectsArray[0] = lid; o.ChangeDuration = 2f; o.InterpolateFromCurrent = true; }),
                Make<ChangeAngleOverTimeLogicOrder>(o => { o.AffectedObjectsArray[0] = lid; o.ChangeDuration = 2f; o.NewAngle = 90f; }),
                Make<ChangeCoordsOverTimeLogicOrder>(o => { o.AffectedObjectsArray[0] = lid; o.ChangeDuration = 2f; o.NewCoords = new Vector2(600f, 184f); }),
                Make<ChangeScaleOverTimeLogicOrder>(o => { o.AffectedObjectsArray[0] = lid; o.ChangeDuration = 2f; o.NewScale = new Vector2(2f, 3f); }),
                Make<ChangeTintColorOverTimeLogicOrder>(o => { o.AffectedObjectsArray[0] = lid; o.ChangeDuration = 2f; o.NewTintColor = Color.red; }),
                Make<ChangeShaderFloatLogicOrder>(o => { o.AffectedObjectsArray[0] = lid; o.ChangeDuration = 2f; o.ShaderPropertyName = "_Glow"; o.NewValue = 1f; }),
                Make<ChangeGUIColorOverTimeLogicOrder>(o => { o.AffectedObjectsArray[0] = notes; o.ChangeDuration = 2f; o.NewTintColor = Color.black; }),
                Make<ChangePositionLogicOrder>(o => { o.LayerComponent = lid; o.ChangeCoords = false; o.ChangeSize = true; o.SizeAbsolute = false; o.NewSize = new Vector2(20f, 10f); }));
            // Notes goes into the part rather than on the plane. It is a GUI component, and its
            // colour is checked through GUIColor instead of a material.
            Tree(new BaseLayerComponent[] { lid }, notes);
        });
        // Live and RetrieveAnyObject return the scene's instances. The templates captured inside
        // Start are not what the assertions read.
        PlaneObjectVisual live = Live<PlaneObjectVisual>("Lid");
        ComponentManager.RetrieveAnyObject("Notes", out BaseArchitectureComponent notesFound);
        WithGUIElementsComponent liveNotes = (WithGUIElementsComponent)notesFound;

        ClickLid();
        // The relative resize has already applied and reported S0 right after the press, while the
        // timed orders are still running.
        Assert.Equal(new Vector2(120f, 110f), live.LayerComponentSize);
        Assert.Contains("Change Position S0", Host.Log);
        Host.Frames(28, Dt); // 1 s since the press

        Near(0.6f, live.PlaneObjectAlpha);   // lerp(0.2 - 0, 0, 0.5) + 0.5
        Near(0.6f, MaterialOf("Lid").color.a);
        // Rotation goes from 0 to 90 degrees, so half-way is 45.
        Near(45f, live.LayeComponentRotation);
        Near(0.7071f, live.transform.right.y, 0.01f);   // turned 45 degrees about z: sin 45
        // Coordinates go from (400, 384) toward (600, 184); half-way is (500, 284).
        Near(500f, live.LayerComponentCoord.x, 0.01f);
        Near(284f, live.LayerComponentCoord.y, 0.01f);
        // Scale goes from 1 toward (2, 3); half-way is (1.5, 2).
        Near(1.5f, live.PlaneObjectScale.x);
        Near(2f, live.PlaneObjectScale.y);
        // The tint goes from white toward red. Green drops from 1 to 0.5 at half-way, while red
        // stays at 1 throughout.
        Near(0.5f, MaterialOf("Lid").color.g);
        Near(1f, MaterialOf("Lid").color.r);
        // _Glow goes from 0 toward 1 on the same timing, so half-way it reads 0.5.
        Near(0.5f, MaterialOf("Lid").GetFloat("_Glow"));
        // The GUI colour goes from white toward black; half-way, red is 0.5.
        Near(0.5f, liveNotes.GUIColor.r);
        // A timed order signals S0 only once its tween has finished. At half-way its printer has
        // not yet run.
        Assert.DoesNotContain("Change Alpha S0", Host.Log);

        // The extra 31 frames carry the total past the 2-second duration. Every value must now
        // equal its target exactly, not just be near it.
        Host.Frames(31, Dt);
        Assert.Equal(1f, live.PlaneObjectAlpha);
        Assert.Equal(90f, live.LayeComponentRotation);
        Assert.Equal(new Vector2(600f, 184f), live.LayerComponentCoord);
        Assert.Equal(new Vector2(2f, 3f), live.PlaneObjectScale);
        Assert.Equal(Color.red, live.TintColor);
        Assert.Equal(1f, live.GetShaderFloatProperty("_Glow"));
        Assert.Equal(Color.black, liveNotes.GUIColor);
        // Only three order names are checked here for S0 at the end.
        foreach (string order in new[] { "Change Alpha", "Change Angle over time", "Change Coords over time" })
            Assert.Contains(order + " S0", Host.Log);
    }

    [Fact]
    public void GeneralCommandsHelpersMakeOrdersThatRunOnTheLiveObject()
    {
        PlaneObjectVisual lid = null;
        // The orders below are built against this captured template reference, while the checks
        // read the instance returned by Live. The test passes only if the orders reach the live
        // object.
        Start(() => { lid = Lid(); lid.PlaneObjectAlpha = 0.3f; Tree(new BaseLayerComponent[] { lid }); });
        PlaneObjectVisual live = Live<PlaneObjectVisual>("Lid");

        GeneralCommands.ApplyLogicOrder(true, lid, GeneralCommands.CreateChangeAlphaLogicOrderNOTOverTime(lid, 1.5f));
        // A requested alpha of 1.5 is outside the 0..1 range, so it is stored as 1. The
        // NOT-over-time helper applies it with no frames run.
        Assert.Equal(1f, live.PlaneObjectAlpha); // clamped, at once

        // Over 1 second the position moves from (400, 384) to (500, 434). After 0.3 seconds it
        // reads (430, 399), which is 30% of the 100 and 50 step.
        GeneralCommands.ApplyLogicOrder(true, lid, GeneralCommands.CreateChangeCoordsLogicOrderOverTime(lid, 1f, null, null, new Vector2(500f, 434f)));
        // A duration of 0 and a null curve make the helper fall back to defaults. The two warnings
        // below record that, and the 0.5-second default duration drives the timing check.
        GeneralCommands.ApplyLogicOrder(true, lid, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(lid, 0f, null));
        Assert.Contains("Warning: CreateChangeAlphaLogicOrder creating default duration!", Host.Log);
        Assert.Contains("Warning: CreateChangeAlphaLogicOrder creating default alpha curve!", Host.Log);
        Host.Frames(9, Dt); // 0.3 s of the default 0.5 s curve 1 -> 0 with flat tangents: 1 - (3t² - 2t³) at t = 0.6
        Near(0.352f, live.PlaneObjectAlpha);
        Near(430f, live.LayerComponentCoord.x, 0.01f);
        Near(399f, live.LayerComponentCoord.y, 0.01f);

        // By now both tweens have passed their ends, the 0.5-second alpha fade and the 1-second
        // move. Each value must equal its target exactly.
        Host.Frames(25, Dt);
        Assert.Equal(0f, live.PlaneObjectAlpha);
        Assert.Equal(new Vector2(500f, 434f), live.LayerComponentCoord);
    }

    [Fact]
    public void HierarchicalAlphaReachesEveryVisualUnderTheStartObjectButTheExcludedOnes()
    {
        Start(() =>
        {
            // Jar and Bell go under Shelf, while Lid stays directly on the plane. That puts Lid
            // outside the hierarchy the order walks.
            PlaneObjectVisual lid = Lid(), jar = Drawn<PlaneObjectVisual>("Jar", 900, 268), bell = Drawn<PlaneObjectVisual>("Bell", 900, 568);
            BaseGamePlane shelf = Template<BaseGamePlane>("Shelf", 1280, 768, 640, 384, jar, bell);
            OnClick(lid, Make<ChangeAlphaLogicOrder>(o =>
            {
                o.HierarchicalEffectOnSceneChildren = true;
                o.HierarchicalStartObject = shelf;
                // The count is set alongside the array entry; the order reads exclusions using
                // this count.
                o.ExcludeFromHierarchyCount = 1;
                o.ExcludeFromHierarchyArray[0] = bell;
                // The new alpha is instant, so the results can be checked right after the click
                // with no frames run.
                o.InstantNewAlpha = 0f;
            }));
            Tree(new BaseLayerComponent[] { lid, shelf });
        });
        ClickLid();
        // Jar is under the start object and not excluded, so it drops to 0. Bell is excluded and
        // Lid is outside Shelf, so both keep 1.
        Assert.Equal(0f, Live<PlaneObjectVisual>("Jar").PlaneObjectAlpha);
        Assert.Equal(1f, Live<PlaneObjectVisual>("Bell").PlaneObjectAlpha);
        Assert.Equal(1f, Live<PlaneObjectVisual>("Lid").PlaneObjectAlpha);
        Assert.Contains("Change Alpha S0", Host.Log);
    }

    [Fact]
    public void ChangePositionOfAnObjectNotInTheSceneGoesOutS1()
    {
        Start(() =>
        {
            // Ghost is built but never added to Tree, so the order points at an object that is not
            // in the live scene.
            PlaneObjectVisual lid = Lid(), ghost = Drawn<PlaneObjectVisual>("Ghost", 900, 268);
            OnClick(lid, Make<ChangePositionLogicOrder>(o => { o.LayerComponent = ghost; o.NewCoords = new Vector2(1f, 1f); }));
            Tree(new BaseLayerComponent[] { lid });
        });
        ClickLid();
        // When the target is not found in the scene, only S1 is signalled; S0 is never reached.
        Assert.Contains("Change Position S1", Host.Log);
        Assert.DoesNotContain("Change Position S0", Host.Log);
    }
    #endregion

    #region Camera
    [Fact]
    public void SceneStartSetsUpTheOrthoCameraAndItsParticleCamera()
    {
        // No camera is set up in the scene, so one is created at start, as the warning below
        // shows.
        Start(() => Tree(new BaseLayerComponent[] { Lid() }));
        GameVisualisationManager gvm = GameVisualisationManager.Instance;
        Assert.Contains("Warning: No instance of OrthoCamera, a new one is created.", Host.Log);

        Camera main = gvm.ManagerCamera.camera, particles = gvm.ManagerCamera.OrthoParticleCamera.camera;
        Assert.True(main.orthographic && particles.orthographic);
        Assert.Equal(384.5f, main.orthographicSize);
        Assert.Equal(384.5f, particles.orthographicSize);
        Assert.Equal(-91f, main.transform.position.z);   // one unit behind the layers' depth of 90
        Assert.Equal(341f, main.farClipPlane);
        Assert.Equal(341f, particles.farClipPlane);
        // The particle camera is a child of the main camera and so follows its pans. Depth 1 and
        // depth-only clearing draw it over the main view without wiping it.
        Assert.Same(main.transform, particles.transform.parent);
        Assert.Equal(1f, particles.depth);
        Assert.Equal(CameraClearFlags.Depth, particles.clearFlags);
    }

    [Fact]
    public void CameraOrdersPanZoomAndFadeOverTheirDuration()
    {
        Start(() =>
        {
            PlaneObjectVisual lid = Lid();
            OnClick(lid,
                Make<ChangeCameraSizeOverTimeLogicOrder>(o => { o.ChangeDuration = 2f; o.NewSize = 200f; }),
                Make<ChangeCameraPosOverTimeLogicOrder>(o => { o.ChangeDuration = 2f; o.NewPos = new Vector2(100f, 50f); }),
                Make<CameraFadeLogicOrder>(o => { o.StartColor = Color.black; o.EndColor = new Color(0f, 0f, 0f, 0f); o.FadeDuration = 2f; }));
            Tree(new BaseLayerComponent[] { lid });
        });
        GameVisualisationManager gvm = GameVisualisationManager.Instance;
        OrthoCamera camera = gvm.ManagerCamera;

        ClickLid();
        Host.Frames(28, Dt); // 1 s since the press
        // The size moves from 384.5 to 200 over 2 seconds. Half-way is (384.5 + 200) / 2 = 292.25,
        // and both cameras report it.
        Near(292.25f, gvm.CameraSize, 0.01f);
        Near(292.25f, camera.camera.orthographicSize, 0.01f);
        Near(292.25f, camera.OrthoParticleCamera.camera.orthographicSize, 0.01f);
        // The camera moves from (0, 0) toward (100, 50); half-way its local position is (50, 25).
        Near(50f, camera.transform.localPosition.x, 0.01f);
        Near(25f, camera.transform.localPosition.y, 0.01f);
        Assert.True(camera.CameraFadeChache.FadingInProgress);
        // The fade goes from black with alpha 1 to alpha 0 over 2 seconds, so half-way alpha is
        // 0.5.
        Near(0.5f, camera.CameraFadeChache.LastUsedFadeColor.a, 0.01f);

        Host.Frames(31, Dt);
        Assert.Equal(200f, camera.camera.orthographicSize);
        Assert.Equal(new Vector2(100f, 50f), gvm.CameraPosition);
        Assert.Equal(0f, camera.CameraFadeChache.LastUsedFadeColor.a);
        foreach (string order in new[] { "Change Camera Size over time", "Change Camera Pos over time", "Camera Fade" })
            Assert.Contains(order + " S0", Host.Log);
    }

    [Fact]
    public void ANegativeCameraSizeAtOnceIsClampedToZeroAndTheLensToOne()
    {
        Start(() =>
        {
            PlaneObjectVisual lid = Lid();
            // A duration of 0 applies the size at once. The -10 is clamped to 0 in the manager's
            // CameraSize, while the camera's own orthographicSize is set to 1.
            OnClick(lid, Make<ChangeCameraSizeOverTimeLogicOrder>(o => { o.ChangeDuration = 0f; o.NewSize = -10f; }));
            Tree(new BaseLayerComponent[] { lid });
        });
        ClickLid();
        Assert.Equal(0f, GameVisualisationManager.Instance.CameraSize);
        Assert.Equal(1f, GameVisualisationManager.Instance.ManagerCamera.camera.orthographicSize);
    }
    #endregion

    #region Flip-book planes
    /// <summary>"Tv" at (900, 268): three frames at 0.5, 1.2 and 2.0 s of a 2.5 s movie, with a sound.</summary>
    private static PlaneMovieTextureObject Tv()
    {
        // The movie lasts 2.5 seconds, and its frames swap at 0.5, 1.2 and 2.0 seconds. The timing
        // list must match the texture list in count, or no swap happens.
        PlaneMovieTextureObject tv = Drawn<PlaneMovieTextureObject>("Tv", 900, 268);
        tv.TrueDurationValue = 2.5f;
        tv.SoundAudioItem = "tv_hum";
        foreach (string frame in new[] { "f0", "f1", "f2" }) tv.AlternativeAnimTextures.Add(new Texture2D(1, 1) { name = frame });
        tv.AlternativeAnimTiming.AddRange(new[] { 0.5f, 1.2f, 2.0f });
        return tv;
    }

    private static ControlMovieTextureLogicOrder Control(PlaneMovieTextureObject tv, ControlMovieTextureEnum action)
    {
        return Make<ControlMovieTextureLogicOrder>(o => { o.MovieTextureComp = tv; o.MovieTextureAction = action; });
    }

    /// <summary>
    /// The name is null until the first swap has put a frame texture into _MainTex.
    /// </summary>
    private static string Frame() { return MaterialOf("Tv").GetTexture("_MainTex")?.name; }

    [Fact]
    public void PlayingAFlipBookSwapsItsFramesOnTimeAndTheDelayWaitsForItsEnd()
    {
        Start(() =>
        {
            PlaneObjectVisual lid = Lid();
            PlaneMovieTextureObject tv = Tv();
            LogicGraph graph = Graph(lid, "Play");
            LogicOrderGraphNode play = Order(graph, Control(tv, ControlMovieTextureEnum.Play));
            // The delay order follows Play on S0. It holds its own S0 until the movie ends, so
            // "movie done" marks the end of play.
            LogicOrderGraphNode delay = Order(graph, Make<MovieTextureDelayLogicOrder>(o => o.MovieTextureObject = tv));
            Link(graph, Verifier(graph, LeftClick()), NodeSlotsFlags.S0, play);
            Link(graph, play, NodeSlotsFlags.S0, delay);
            Link(graph, delay, NodeSlotsFlags.S0, Order(graph, Print("movie done")));
            // The sound logger is created during scene build, so AudioManager.Instance is this
            // logger when Play asks for the sound.
            new GameObject("AudioManager").AddComponent<SoundLog>();
            Tree(new BaseLayerComponent[] { lid, tv });
        });
        PlaneMovieTextureObject live = Live<PlaneMovieTextureObject>("Tv");

        ClickLid();
        Assert.True(live.IsPlaying);
        // Play asks for the sound once, at the press.
        Assert.Equal(new[] { "tv_hum" }, ((SoundLog)AudioManager.Instance).Played);
        Host.Frames(10, Dt);   // 0.4 s
        Assert.Null(Frame());
        Host.Frames(6, Dt);    // 0.6 s
        Assert.Equal("f0", Frame());
        Host.Frames(21, Dt);   // 1.3 s
        Assert.Equal("f1", Frame());
        Host.Frames(24, Dt);   // 2.1 s
        Assert.Equal("f2", Frame());
        Assert.True(live.IsPlaying);
        Assert.DoesNotContain("movie done", Host.Log);
        Host.Frames(15, Dt);   // 2.6 s
        // Just past the 2.5-second duration, playback stops and the waiting delay order lets
        // "movie done" through.
        Assert.False(live.IsPlaying);
        Assert.Contains("movie done", Host.Log);
    }

    [Fact]
    public void ADesktopMovieLoopsPlaysAndStopsTheMovieTextureOfItsMaterial()
    {
        Start(() =>
        {
            PlaneObjectVisual lid = Lid(), stop = Drawn<PlaneObjectVisual>("Stop", 200, 568);
            PlaneMovieTextureObject tv = Drawn<PlaneMovieTextureObject>("Tv", 900, 268);
            // Turning off the static-frame mode makes this object drive the MovieTexture already
            // in its material, instead of swapping frame textures.
            tv.UseStaticAnimationsOnAnDroidIOS = false;
            tv.Loop = true;
            tv.ObjectControll.renderer.sharedMaterial.SetTexture("_MainTex", new MovieTexture());
            OnClick(lid, Control(tv, ControlMovieTextureEnum.Play));
            OnClick(stop, Control(tv, ControlMovieTextureEnum.Stop));
            Tree(new BaseLayerComponent[] { lid, tv, stop });
        });
        // Loop is already on at start, but the movie does not play until the Play order runs.
        MovieTexture movie = (MovieTexture)MaterialOf("Tv").GetTexture("_MainTex");
        Assert.True(movie.loop);
        Assert.False(movie.isPlaying);

        ClickLid();
        Assert.True(movie.isPlaying);
        // Stop sits at (200, 568) in layer space but is clicked at (200, 200). The click's y is
        // 768 minus the layer y, and Lid at y 384 is the case where both match.
        Host.Click(200, 200, Dt);
        Assert.False(movie.isPlaying);
    }

    [Fact]
    public void StopHoldsTheFrameAndResetPlaysFromTheStart()
    {
        Start(() =>
        {
            PlaneObjectVisual lid = Lid(), stop = Drawn<PlaneObjectVisual>("Stop", 200, 568), reset = Drawn<PlaneObjectVisual>("Reset", 1000, 568);
            PlaneMovieTextureObject tv = Tv();
            OnClick(lid, Control(tv, ControlMovieTextureEnum.Play));
            OnClick(stop, Control(tv, ControlMovieTextureEnum.Stop));
            OnClick(reset, Control(tv, ControlMovieTextureEnum.Reset));
            new GameObject("AudioManager").AddComponent<SoundLog>();
            Tree(new BaseLayerComponent[] { lid, tv, stop, reset });
        });
        PlaneMovieTextureObject live = Live<PlaneMovieTextureObject>("Tv");

        ClickLid();
        Host.Frames(37, Dt);   // 1.3 s
        Assert.Equal("f1", Frame());
        Host.Click(200, 200, Dt);
        Assert.False(live.IsPlaying);
        // After Stop, thirty more frames leave the frame unchanged, because a stopped flip-book
        // does not swap.
        Host.Frames(30, Dt);
        Assert.Equal("f1", Frame());

        // The Reset button at layer (1000, 568) is clicked at y 200, using the same flip as Stop.
        Host.Click(1000, 200, Dt);
        Assert.True(live.IsPlaying);
        Host.Frames(8, Dt);    // 0.4 s since the press
        // Reset restarts timing from zero but keeps the shown texture. It stays f1 until the
        // 0.5-second mark brings back f0.
        Assert.Equal("f1", Frame());
        Host.Frames(6, Dt);    // 0.6 s
        Assert.Equal("f0", Frame());
        // Play and Reset each ask for the hum once, giving two entries.
        Assert.Equal(new[] { "tv_hum", "tv_hum" }, ((SoundLog)AudioManager.Instance).Played);
    }

    [Fact]
    public void AFlipBookWithoutADurationOrWithUnmatchedTimingsWarnsAndDoesNotSwap()
    {
        Start(() =>
        {
            PlaneMovieTextureObject tv = Tv();
            // Both faults are set up together, a zero duration and two timings for three textures.
            // Each produces its own warning when the scene is built.
            tv.TrueDurationValue = 0f;
            tv.Loop = true;
            tv.PlayOnStart = true;
            tv.AlternativeAnimTiming.RemoveAt(2);
            Tree(new BaseLayerComponent[] { tv });
        });
        Assert.Contains(Host.Log, l => l.StartsWith("Warning: MovieTexture Tv") && l.EndsWith("does not have set TruDurationValue!"));
        Assert.Contains(Host.Log, l => l.StartsWith("Warning: MovieTexture Tv") && l.EndsWith("does not have the same count in AlterAnim textures and timing!"));
        Host.Frames(30, Dt);
        // PlayOnStart still starts playback, but no frame is ever placed.
        Assert.True(Live<PlaneMovieTextureObject>("Tv").IsPlaying);
        Assert.Null(Frame());
    }

    [Fact]
    public void ControllingAMovieThatIsNotInTheSceneGoesOutS1()
    {
        Start(() =>
        {
            PlaneObjectVisual lid = Lid();
            // The flip-book is created here but never placed in Tree, so the control order finds
            // no live target.
            OnClick(lid, Control(Tv(), ControlMovieTextureEnum.Play));
            Tree(new BaseLayerComponent[] { lid });
        });
        ClickLid();
        Assert.Contains("Movie Texture control S1", Host.Log);
        Assert.DoesNotContain("Movie Texture control S0", Host.Log);
    }
    #endregion

    #region Global particles
    /// <summary>A manager that knows "sparks": a wrap placed where it is asked, living 1 + 0.5 + 0.5 s.</summary>
    private static void Sparks()
    {
        // The system lasts 1 second and its particles 0.5; with ExtraTimeToLive 0.5, the wrap
        // lives 2 seconds.
        ParticleSystem system = Host.NewAsset("SparksSystem", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        system.duration = 1f;
        system.startLifetime = 0.5f;
        GlobalParticleWrap wrap = Host.NewAsset("Sparks", typeof(GlobalParticleWrap)).GetComponent<GlobalParticleWrap>();
        wrap.ParticleSystem = system;
        wrap.ExtraTimeToLive = 0.5f;
        // The true flag sets the starting position rather than the ending one.
        wrap.FillStartingPositionOrElseEndingPosition = true;
        GlobalParticleManager manager = new GameObject("GlobalParticleManager").AddComponent<GlobalParticleManager>();
        // The order finds its prefab by this ID; "ghost" in a later test has no entry here.
        manager.GlobalParticlesDescriptors.Add(new GlobalParticleDescriptor { globalParticle = wrap, globalParticleID = "sparks" });
    }

    [Fact]
    public void AGlobalParticleIsPlacedOverItsObjectInTheParticleCamerasLayerAndIsRemovedAfterItsLifetime()
    {
        Start(() =>
        {
            PlaneObjectVisual lid = Lid();
            OnClick(lid, Make<InstantiateGlobalParticleLogicOrder>(o => { o.GlobalParticleID = "sparks"; o.PositionAsComponent = lid; }));
            Sparks();
            Tree(new BaseLayerComponent[] { lid });
        });
        // The layer is set after scene start. The culling-mask check shows the particle camera is
        // matched to the spawned particle's layer.
        GameVisualisationManager.Instance.GlobalParticlesLayer = 8;
        ClickLid();
        Assert.Contains("Instantiate Global Particle S0", Host.Log);
        GlobalParticleWrap particle = UnityEngine.Object.FindObjectOfType<GlobalParticleWrap>();
        Vector3 lid = Live<PlaneObjectVisual>("Lid").transform.position;
        // Only x and y are compared; the particle's depth is left free.
        Assert.Equal(new Vector2(lid.x, lid.y), (Vector2)particle.transform.position);
        Camera particles = GameVisualisationManager.Instance.ManagerCamera.OrthoParticleCamera.camera;
        Assert.Equal(8, particle.gameObject.layer);
        Assert.Equal(1 << particle.gameObject.layer, particles.cullingMask);   // the particle camera draws the particle

        Host.Frames(52, Dt);   // 1.8 s
        // Unity's overloaded == makes a destroyed object compare equal to null. That is why these
        // checks use the operator and not a plain null assertion.
        Assert.True(particle != null);
        Host.Frames(12, Dt);   // 2.2 s
        Assert.True(particle == null);
        // Removal also clears the manager's list, not just the scene object.
        Assert.Empty(GlobalParticleManager.Instance.GlobalParticlesList);
    }

    [Fact]
    public void AGlobalParticleAtTheMouseIsPlacedInParticleSpace()
    {
        Start(() =>
        {
            PlaneObjectVisual board = Lid();
            // The board is enlarged to cover the whole 1280 by 768 plane, so a click anywhere hits
            // it.
            board.LayerComponentSize = new Vector2(1280f, 768f);
            OnClick(board, Make<InstantiateGlobalParticleLogicOrder>(o => { o.GlobalParticleID = "sparks"; o.UseVector = true; o.UseMousePosition = true; }));
            Sparks();
            Tree(new BaseLayerComponent[] { board });
        });
        Host.Click(700, 500, Dt);
        // The mouse at (700, 500) minus the screen centre (640, 384) gives (60, 116).
        Assert.Equal(new Vector2(60f, 116f), (Vector2)UnityEngine.Object.FindObjectOfType<GlobalParticleWrap>().transform.position);
    }

    [Fact]
    public void AnUnknownGlobalParticleIdLogsAnErrorAndSpawnsNothing()
    {
        Start(() =>
        {
            PlaneObjectVisual lid = Lid();
            OnClick(lid, Make<InstantiateGlobalParticleLogicOrder>(o => { o.GlobalParticleID = "ghost"; o.UseVector = true; }));
            Sparks();
            Tree(new BaseLayerComponent[] { lid });
        });
        ClickLid();
        Assert.Contains("Error: Could not find global particle descriptor: ghost", Host.Log);
        Assert.Null(UnityEngine.Object.FindObjectOfType<GlobalParticleWrap>());
        // A failed lookup still lets the order go out S0.
        Assert.Contains("Instantiate Global Particle S0", Host.Log);
    }
    #endregion

    #region Effect scripts
    /// <summary>Loads a scene of one GameObject with the given components, set up by the caller, and runs its first frame.</summary>
    private static T Effect<T>(Action<GameObject> setup, params Type[] components) where T : Component
    {
        // The setup runs inside the registered scene's build, so the fields are set before the
        // first frame is run below.
        Host.RegisterScene("Effect", () => setup(new GameObject("Effect", components)));
        Application.LoadLevel("Effect");
        Host.Frame(Dt);
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    [Fact]
    public void LightingFlashesOffThenFadesAndHoldsWhileKept()
    {
        Lighting lighting = Effect<Lighting>(go =>
        {
            Lighting l = go.GetComponent<Lighting>();
            // With flashFlg set, the light first goes off, is lit at 0.3 seconds and fades at 1
            // per second. The keepOnTime and keepTime values hold it still from 0.5 to 1 second.
            l.flashFlg = true;
            l.keepOnTime = 0.5f;
            l.keepTime = 0.5f;
        }, typeof(Light), typeof(Lighting));
        Light light = lighting.GetComponent<Light>();
        Host.Frames(5, Dt);    // 0.2 s
        Assert.False(light.enabled);
        Assert.Equal(1f, light.intensity);
        Host.Frames(8, Dt);    // 0.43 s: lit since 0.3 s, fading 1 a second
        Assert.True(light.enabled);
        Near(0.87f, light.intensity, 0.04f);
        Host.Frames(9, Dt);    // 0.73 s: kept since 0.5 s
        Assert.True(lighting.lightKeepFlg);
        float kept = light.intensity;
        Near(0.8f, kept, 0.04f);
        Host.Frames(6, Dt);    // 0.93 s
        // While kept, the intensity does not change at all, so exact equality is used.
        Assert.Equal(kept, light.intensity);
        Host.Frames(9, Dt);    // 1.23 s: keep ended at 1 s
        Assert.False(lighting.lightKeepFlg);
        // Once the hold has ended, fading resumes at 1 per second: 0.23 seconds removes about
        // 0.23.
        Near(kept - 0.23f, light.intensity, 0.04f);
    }

    [Fact]
    public void LightingFlickersBetweenFullAndItsMinimum()
    {
        Lighting lighting = Effect<Lighting>(go => { Lighting l = go.GetComponent<Lighting>(); l.flashingFlg = true; l.minLight = 0.2f; }, typeof(Light), typeof(Lighting));
        Light light = lighting.GetComponent<Light>();
        // Flickering starts by rising. Crossing 1 on the first frame turns on lightOffFlg, so the
        // light then falls toward minLight.
        Assert.True(lighting.lightOffFlg);   // rose past 1 on the first frame
        Host.Frames(24, Dt);
        Near(0.23f, light.intensity, 0.04f);
        Host.Frames(4, Dt);
        // Near the 0.2 minimum the flag clears, and the light rises again, gaining about 0.2 over
        // the next six frames.
        Assert.False(lighting.lightOffFlg);
        float low = light.intensity;
        Host.Frames(6, Dt);
        Near(low + 0.2f, light.intensity, 0.01f);
    }

    [Fact]
    public void MeshAnimeStepsThroughTheSpriteSheetWhileItsParticlesPlay()
    {
        MeshAnime anime = Effect<MeshAnime>(go =>
        {
            go.GetComponent<Renderer>().sharedMaterial = new Material("sheet");
            go.GetComponent<ParticleSystem>().loop = true;
            MeshAnime m = go.GetComponent<MeshAnime>();
            // A 4 by 2 sheet gives a texture scale of (0.25, 0.5). A frame's column offset is its
            // index mod 4 times 0.25, and row 0 is the top half at y 0.5.
            m.uvX = 4;
            m.uvY = 2;
            // At 20 frames a second, a timer of 1/6 second gives index 3, at (0.75, 0.5). A timer
            // of 1/3 second gives index 6, which is column 2 of row 1, at (0.5, 0).
            m.animeSpeed = 20f;
        }, typeof(Renderer), typeof(ParticleSystem), typeof(MeshAnime));
        Material material = anime.GetComponent<Renderer>().material;
        Host.Frames(4, Dt);    // 5 frames: timer 1/6 s, frame 3 = last column of the top row
        Assert.Equal(new Vector2(0.75f, 0.5f), material.GetTextureOffset("_MainTex"));
        Assert.Equal(new Vector2(0.25f, 0.5f), material.GetTextureScale("_MainTex"));
        Host.Frames(5, Dt);    // timer 1/3 s, frame 6 = third column of the bottom row
        Assert.Equal(new Vector2(0.5f, 0f), material.GetTextureOffset("_MainTex"));

        // Once the particle system stops, the offset, scale and timer all go back to zero on the
        // next frame.
        anime.GetComponent<ParticleSystem>().Stop();
        Host.Frame(Dt);
        Assert.Equal(Vector2.zero, material.GetTextureOffset("_MainTex"));
        Assert.Equal(Vector2.zero, material.GetTextureScale("_MainTex"));
        Assert.Equal(0f, anime.timer);
    }

    [Fact]
    public void MeshAnimeScrollsTheOffsetUpAndWrapsPastOne()
    {
        MeshAnime anime = Effect<MeshAnime>(go =>
        {
            go.GetComponent<Renderer>().sharedMaterial = new Material("stream");
            go.GetComponent<MeshAnime>().offsetAnimeYFlg = true;
            go.GetComponent<MeshAnime>().offsetSpd = 0.9f;
        }, typeof(Renderer), typeof(MeshAnime));
        Material material = anime.GetComponent<Renderer>().material;
        Host.Frames(19, Dt);   // 20 frames of 0.03
        Near(0.6f, material.mainTextureOffset.y);
        Host.Frames(14, Dt);   // 34 frames: 1.02 passed 1, back to 0
        // On passing 1, the offset is set to 0 rather than keeping the 0.02 over, and the next
        // frame adds 0.03 from there.
        Assert.Equal(0f, material.mainTextureOffset.y);
        Host.Frame(Dt);
        Near(0.03f, material.mainTextureOffset.y);
    }

    [Fact]
    public void ParticleActionSpinsAndMovesAlongItsForwardAxis()
    {
        ParticleAction action = Effect<ParticleAction>(go =>
        {
            ParticleAction a = go.GetComponent<ParticleAction>();
            a.moveOnFlg = true;
            a.setRot = new Vector3(0f, 0f, 90f);
        }, typeof(ParticleAction));
        Host.Frames(29, Dt);   // 1 s
        // The object moves 5 along z in one second while setRot turns it 90 degrees about z.
        Near(5f, action.transform.position.z, 0.01f);
        Near(1f, action.transform.right.y, 0.01f);   // turned 90 degrees about z
    }

    [Fact]
    public void ThisDestroyRemovesItsObjectAfterItsTime()
    {
        ThisDestroy destroy = Effect<ThisDestroy>(go => { }, typeof(ThisDestroy));
        GameObject go = destroy.gameObject;
        // The component is already disabled after the first frame, yet the object is still removed
        // at about 1 second. The removal therefore does not depend on the component staying
        // enabled.
        Assert.False(destroy.enabled);
        Host.Frames(26, Dt);   // 0.9 s
        Assert.True(go != null);
        Host.Frames(6, Dt);    // 1.1 s
        Assert.True(go == null);
    }
    #endregion
}

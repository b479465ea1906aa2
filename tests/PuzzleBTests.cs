// Puzzle minigames, second half: each game is built in code as a minigame component whose plane holds the pieces,
// each piece's graph passes its click to the game's control logic order, and the game's own graph prints on "minigameEnded".
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneBuilder;

/// <summary>
/// Each test builds one minigame in code inside Start, drives it through Host clicks, mouse moves
/// and frame ticks, and reads the result from live objects, the live logic and the "won" line in
/// Host.Log.
/// </summary>
public class PuzzleBTests : GameTest
{
    #region Scene helpers
    /// <summary>A minigame component template whose graph prints "won" on its end signal.</summary>
    private static T Minigame<T>(string id) where T : BaseMinigameGameComponent
    {
        // The component spans the whole 1280 by 768 screen, centred at (640, 384), like the plane,
        // part and game around it.
        T game = Template<T>(id, 1280, 768, 640, 384);
        // Won() searches the log for exactly this line, so the id passed here must match the id
        // the test later checks.
        On(game, Signal("minigameEnded"), Print(id + ": won"));
        return game;
    }

    /// <summary>Part, game and managers around the minigame, with its plane holding the pieces.</summary>
    private static void Scene(BaseMinigameGameComponent game, params PlaneObjectVisual[] pieces)
    {
        // Pieces belong to the plane, and the plane is a child of the minigame, so every piece's
        // click stays inside this game.
        AddChild(game, Template<BaseGamePlane>("Plane", 1280, 768, 640, 384, pieces));
        // The hierarchy goes outward as Game, then Part, then the minigame, and Managers receives
        // only that outermost template.
        Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, Template<BaseGamePart>("Part", 1280, 768, 640, 384, game)));
    }

    /// <summary>A piece at its centre (x, y) in the full-screen plane, y down; clickable unless told.</summary>
    private static PlaneObjectVisual Piece(string id, float x, float y, float size = 80, bool clickable = true)
    {
        PlaneObjectVisual po = Template<PlaneObjectVisual>(id, size, size, x, y);
        // Covers, lights, lock images, value marks and the door pass false, so clicks at their
        // centres reach the clickable piece at the same spot.
        po.CollisionDetection = clickable;
        po.ClickThrough = false;
        return po;
    }

    /// <summary>
    /// Wires a left click on the piece to the given order, which is how every piece passes its
    /// click to its game's logic.
    /// </summary>
    private static void OnClick(PlaneObject piece, BaseGUILogicOrder order) { On(piece, LeftClick(), order); }

    /// <summary>
    /// Reads a template's logic while the scene is still being described, before Start has made it
    /// live.
    /// </summary>
    private static T LogicOf<T>(BaseArchitectureComponent c) where T : ArchitectureComponentLogic { return (T)c.ArchitectureComponentLogic; }

    private static T LiveLogic<T>(string gameId) where T : ArchitectureComponentLogic
    {
        BaseGameComponent game;
        // Looks up the running component by its id after Start, so assertions read live state
        // rather than the template's.
        ComponentManager.RetrieveBaseGameComponent(gameId, out game);
        return (T)game.ArchitectureComponentLogic;
    }

    /// <summary>Screen point of a live object's centre (world units = pixels, world origin at the screen centre).</summary>
    private static Vector2 ScreenOf(string id)
    {
        Vector3 p = Live<PlaneObject>(id).transform.position;
        // Screen coordinates run y up from the bottom-left corner, so world (0, 0) maps to (640,
        // 384) and world (100, -50) to (740, 334).
        return new Vector2(p.x + 640, p.y + 384);
    }

    /// <summary>Clicks a live piece through the mouse, then runs frames for the given seconds.</summary>
    private static void Tap(string id, float seconds = 0f)
    {
        Vector2 s = ScreenOf(id);
        // The point comes from the live transform, so the tap hits a piece wherever a shuffle or
        // animation has moved it.
        Host.Click(s.x, s.y, Dt);
        Tick(seconds);
    }

    /// <summary>
    /// The frame count is rounded up so at least the requested time passes; zero seconds runs no
    /// extra frames, leaving only the click's own frame.
    /// </summary>
    private static void Tick(float seconds) { Host.Frames((int)System.Math.Ceiling(seconds / Dt), Dt); }

    /// <summary>
    /// Log holds whole lines, so this tests for an exact match, not for a substring.
    /// </summary>
    private static bool Won(string id) { return Host.Log.Contains(id + ": won"); }

    /// <summary>
    /// Reads the live object's hidden flag, not the template's.
    /// </summary>
    private static bool Hidden(string id) { return Live<PlaneObject>(id).PlaneObjectHidden; }

    /// <summary>A minigame with only a skip button, whose click runs the given control order.</summary>
    private static void SkipScene<TGame, TOrder>(string name, System.Action<TOrder, TGame> setup) where TGame : BaseMinigameGameComponent where TOrder : BaseGUILogicOrder
    {
        TGame game = Minigame<TGame>(name);
        // The skip button sits near the bottom centre of the screen, clear of anything else in the
        // scene.
        PlaneObjectVisual skip = Piece("Skip", 640, 700);
        // The order's fields are filled by the caller's setup, which receives both the order and
        // the typed game.
        OnClick(skip, Make<TOrder>(o => setup(o, game)));
        Scene(game, skip);
    }
    #endregion

    [Fact]
    public void LockReleaseOnSumOpensEachLockWhenTheSwitchesSumToItsValue()
    {
        Start(() =>
        {
            LockReleaseOnSumGameComponent game = Minigame<LockReleaseOnSumGameComponent>("Locks");
            var pieces = new List<PlaneObjectVisual>();
            // Builds one switch: a clickable button at y 200 and a column of small non-clickable
            // marks, one per value, 50 px apart, starting at y 300.
            LockReleaseOnSum_Switch_Descriptor Switch(string id, float x, params int[] values)
            {
                PlaneObjectVisual sw = Piece(id, x, 200);
                OnClick(sw, Make<LockReleaseOnSumLogicOrder>(o => { o.LockRelaseGameComponent = game; o.ObjectAction = LockReleaseOnSumObjectActionEnum.SwitchClick; }));
                pieces.Add(sw);
                var d = new LockReleaseOnSum_Switch_Descriptor { itemID = id, switchObject = sw };
                for (int i = 0; i < values.Length; i++)
                {
                    // The mark's id is the switch id plus "v" plus its value, which gives names
                    // such as S2v3 that the assertions read.
                    pieces.Add(Piece(id + "v" + values[i], x, 300 + 50 * i, 40, false));
                    // pieces.Last() is the mark just added, so each value descriptor points at its
                    // own mark.
                    d.SwitchValues.Add(new LockReleaseOnSum_SwitchValue_Descriptor { value = values[i], switchObjectValue = pieces.Last() });
                }
                return d;
            }
            LockReleaseOnSum_Lock_Descriptor Lock(string id, float x, int sum)
            {
                // Both lock images share one spot, and only the closed one starts visible.
                PlaneObjectVisual open = Piece(id + "open", x, 600, 60, false), closed = Piece(id + "closed", x, 600, 60, false);
                open.PlaneObjectHidden = true;
                pieces.Add(open);
                pieces.Add(closed);
                return new LockReleaseOnSum_Lock_Descriptor { itemID = id, lockOpenObject = open, lockClosedObject = closed, lockSumVale = sum };
            }
            var logic = LogicOf<LockReleaseOnSumComponentLogic>(game);
            // S1 holds the values 0, 1 and 2 and S2 holds 0 and 3, so both start at 0 and the
            // starting sum is 0.
            logic.SwitchDescriptors.Add(Switch("S1", 200, 0, 1, 2));
            logic.SwitchDescriptors.Add(Switch("S2", 400, 0, 3));
            // The lock values are 1 and 4; once both locks have opened, the game is won.
            logic.LockDescriptors.Add(Lock("L1", 800, 1));
            logic.LockDescriptors.Add(Lock("L2", 1000, 4));
            Scene(game, pieces.ToArray());
        });

        // S2 steps from 0 to 3, so its 0 mark hides and its 3 mark shows; the sum 0 + 3 = 3
        // matches neither lock, so both stay closed.
        Tap("S2");
        Assert.True(Hidden("S2v0"));
        Assert.False(Hidden("S2v3"));
        Assert.True(Hidden("L1open") && Hidden("L2open"));
        // S1 steps to 1, so the sum 1 + 3 = 4 opens L2 alone.
        Tap("S1");
        Assert.True(Hidden("L1open"));
        Assert.False(Hidden("L2open"));
        Assert.True(Hidden("L2closed"));
        Assert.False(Won("Locks"));

        // S2 steps past its last value back to 0, so the sum 1 + 0 = 1 opens L1, and the win comes
        // even though the sum no longer equals L2's 4.
        Tap("S2");
        Assert.False(Hidden("L1open"));
        Assert.True(Won("Locks"));
    }

    /// <summary>The MagicTree's three centred rings, each passing its click to the game, turning in half a second.</summary>
    private static void MagicTree(System.Action<MagicTreeComponentLogic> setup)
    {
        MagicTreeGameComponent game = Minigame<MagicTreeGameComponent>("Tree");
        var logic = LogicOf<MagicTreeComponentLogic>(game);
        PlaneObjectVisual Ring(string id, float size, MagicTreeActionEnum action)
        {
            // All three rings share the screen centre and differ only in size, so a point hits the
            // smallest ring that covers it.
            PlaneObjectVisual ring = Piece(id, 640, 384, size);
            OnClick(ring, Make<MagicTreeControlLogicOrder>(o => { o.MagicTreeComponent = game; o.MagicTreeAction = action; }));
            return ring;
        }
        logic.OuterRing = Ring("Outer", 500, MagicTreeActionEnum.outerRingClick);
        logic.MiddleRing = Ring("Middle", 300, MagicTreeActionEnum.middleRingClick);
        logic.InnerRing = Ring("Inner", 100, MagicTreeActionEnum.innerRingClick);
        // Each click turns its ring over half a second; the tests wait exactly this long before
        // they read the angles.
        logic.RingAnimationTime = 0.5f;
        setup(logic);
        Scene(game, logic.OuterRing, logic.MiddleRing, logic.InnerRing);
    }

    [Fact]
    public void MagicTreeWinsWhenAllRingsStandAtZeroAndIgnoresClicksWhileARingTurns()
    {
        Start(() => MagicTree(logic =>
        {
            // With six symbol types one step is 360 / 6 = 60 degrees, so the inner ring goes from
            // 300 to 360 and reads back as 0.
            logic.InnerRing.LayeComponentRotation = 300;
            logic.NumberOfSymbolTypes = 6;
        }));

        // At the exact centre only the inner ring, 100 px wide, is hit.
        Host.Click(640, 384, Dt);
        // The middle ring, beside the inner one, is clicked while the inner ring turns.
        Host.Click(740, 384, Dt);
        // While the inner ring still turns, the middle ring's click is expected to be dropped; its
        // 0 below confirms that.
        Assert.True(LiveLogic<MagicTreeComponentLogic>("Tree").RingsAreMoving);
        Assert.False(Won("Tree"));
        Tick(0.5f);
        // The outer and middle rings start at 0, so once the inner ring reaches 0 every ring
        // stands at 0 and the game ends.
        Assert.Equal(0f, Live<PlaneObject>("Inner").LayeComponentRotation);
        Assert.Equal(0f, Live<PlaneObject>("Middle").LayeComponentRotation);
        Assert.True(Won("Tree"));
    }

    [Fact]
    public void MagicTreeRingDraggedTwoStepsPastAFullTurnEndsOneStepOnAndTheGameGoesOn()
    {
        Start(() => MagicTree(logic =>
        {
            // Eight symbol types give 45 degree steps, so a click on the inner ring turns it from
            // 315 to 0.
            logic.InnerRing.LayeComponentRotation = 315;
            logic.MiddleRing.LayeComponentRotation = 315;
            logic.NumberOfSymbolTypes = 8;
            // The association makes an inner-ring click move the middle ring two steps as well:
            // 315 + 2 × 45 = 405, which wraps to 45.
            logic.InnerAssociations.Add(new MagicTreeAssociation { times = 2, assocMiddleRing = true });
        }));

        Host.Click(640, 384, Dt);
        Tick(0.5f);
        Assert.Equal(0f, Live<PlaneObject>("Inner").LayeComponentRotation);
        Assert.Equal(45f, Live<PlaneObject>("Middle").LayeComponentRotation);
        // The middle ring stands at 45, so not every ring is at 0 and no win is logged.
        Assert.False(Won("Tree"));
    }

    [Fact]
    public void MagicTreeRingDraggedByTwoEntriesInOneTimedTurnTakesBothSteps()
    {
        Start(() => MagicTree(logic =>
        {
            logic.InnerRing.LayeComponentRotation = 300;
            logic.MiddleRing.LayeComponentRotation = 240;
            logic.NumberOfSymbolTypes = 6;
            // Two entries that both name the middle ring each add one 60 degree step in the same
            // turn: 240 + 60 + 60 = 360, read as 0.
            logic.InnerAssociations.Add(new MagicTreeAssociation { assocMiddleRing = true });
            logic.InnerAssociations.Add(new MagicTreeAssociation { assocMiddleRing = true });
        }));

        Host.Click(640, 384, Dt);
        Tick(0.5f);
        Assert.Equal(0f, Live<PlaneObject>("Middle").LayeComponentRotation);
        Assert.True(Won("Tree"));
    }

    [Theory]
    [InlineData(0.2f)]
    [InlineData(0f)]   // instant flips
    public void MatchFindsPairsOnTheirValuesAndCoversAMismatchAgain(float time)
    {
        // Seeding the shared generator before Start makes the card shuffle the same on every run.
        RandomGenerators.MultipurposeRandomGenerator = new System.Random(3);
        Start(() =>
        {
            MatchMinigameComponent game = Minigame<MatchMinigameComponent>("Match");
            var logic = LogicOf<MatchMinigameComponentLogic>(game);
            logic.AnimationTime = logic.HideTime = time;
            var pieces = new List<PlaneObjectVisual>();
            string[] ids = { "A1", "A2", "B1", "B2" };
            for (int i = 0; i < ids.Length; i++)
            {
                // Each cover sits on its face with clicks switched off, so a tap on the face's
                // centre reaches the face.
                PlaneObjectVisual face = Piece(ids[i], 200 + 200 * i, 300), cover = Piece("Cover" + ids[i], 200 + 200 * i, 300, 80, false);
                OnClick(face, Make<MatchMinigameControlLogicOrder>(o => { o.MatchMinigameComp = game; o.MatchAction = MatchMinigameActionEnum.ObjectClick; }));
                pieces.Add(face);
                pieces.Add(cover);
                // i / 2 is integer division, so A1 and A2 get value 0 and B1 and B2 get value 1;
                // the pairs are matched by value, not by id.
                logic.StartingState.Add(new MatchMinigameDescriptor { ID = ids[i], VisualObject = face, CoverVisualObject = cover, ObjectValue = i / 2 });
            }
            Scene(game, pieces.ToArray());
        });
        // This checks only that the shuffle moved at least one card from its laid-out x of 200,
        // 400, 600 or 800.
        Assert.NotEqual(new[] { 200f, 400f, 600f, 800f }, new[] { "A1", "A2", "B1", "B2" }.Select(id => Live<PlaneObject>(id).LayerComponentCoord.x));
        float Cover(string id) { return Live<PlaneObjectVisual>("Cover" + id).PlaneObjectAlpha; }

        // An alpha of 0 means the cover has faded and the face shows; with time 0 the flip happens
        // at once.
        Tap("A1", 0.2f);
        Assert.Equal(0f, Cover("A1"));
        // A1 and B1 carry different values, so after the 0.5 seconds both covers are back at alpha
        // 1 and no card is marked as matched.
        Tap("B1", 0.5f);
        Assert.Equal(1f, Cover("A1"));
        Assert.Equal(1f, Cover("B1"));
        Assert.DoesNotContain(LiveLogic<MatchMinigameComponentLogic>("Match").CurrentState, c => c.MatchFound);

        // A1 and A2 form the first pair and B2 and B1 the second; only the last card of the second
        // pair completes the game.
        Tap("A1", 0.2f);
        Tap("A2", 0.2f);
        Tap("B2", 0.2f);
        Assert.False(Won("Match"));
        Tap("B1", 0.2f);
        Assert.Equal(0f, Cover("B1"));
        Assert.True(Won("Match"));
    }

    [Fact]
    public void ReconstructionPlacesTheHeldPieceOnlyOnItsOwnPlace()
    {
        Start(() =>
        {
            ReconstructionGameComponent game = Minigame<ReconstructionGameComponent>("Bones");
            PlaneObjectVisual Action(string id, float x, ReconstructionActionEnum action)
            {
                PlaneObjectVisual po = Piece(id, x, 300);
                OnClick(po, Make<ReconstructionControlLogicOrder>(o => { o.ReconstructionComponent = game; o.ReconstructionAction = action; }));
                return po;
            }
            // The loose bone is the only piece that takes an item into the hand; Place and Other
            // are both positions.
            PlaneObjectVisual loose = Action("Loose", 200, ReconstructionActionEnum.TakeItemIntoHand);
            // Place is the descriptor's own position, while Other belongs to no descriptor, which
            // makes it the wrong target.
            PlaneObjectVisual place = Action("Place", 600, ReconstructionActionEnum.ClickPosition), other = Action("Other", 900, ReconstructionActionEnum.ClickPosition);
            LogicOf<ReconstructionComponentLogic>(game).StartingState.Add(new ReconstructionDescriptor
            {
                objectDescID = "bone", notPlacedObject = loose, placedObject = place, inHandTexture = new Texture2D(16, 16)
            });
            Scene(game, loose, place, other);
        });
        var logic = LiveLogic<ReconstructionComponentLogic>("Bones");

        Tap("Loose");
        Assert.NotNull(logic.ItemInHandDesc);
        // While the bone is held, its loose piece stops taking clicks.
        Assert.False(Live<PlaneObject>("Loose").collider.enabled);
        // A click on a position that is not the bone's own drops the held item and turns the loose
        // piece's collider back on, leaving the bone unplaced.
        Tap("Other");
        Assert.Null(logic.ItemInHandDesc);
        Assert.True(Live<PlaneObject>("Loose").collider.enabled);
        Assert.False(logic.CurrentState[0].reconstructed);

        Tap("Loose");
        // The bone's own place, clicked with the bone in hand, marks it reconstructed, and with
        // only one descriptor the game ends.
        Tap("Place");
        Assert.True(logic.CurrentState[0].reconstructed);
        Assert.True(Won("Bones"));
    }

    [Fact]
    public void ReconstructionRotatedPlacesAPieceOnlyAfterItIsTurnedToTheRequiredAngle()
    {
        Start(() =>
        {
            ReconstructionRotatedGameComponent game = Minigame<ReconstructionRotatedGameComponent>("Mosaic");
            var logic = LogicOf<ReconstructionRotatedComponentLogic>(game);
            ReconstructionRotatedControlLogicOrder Act(ReconstructionRotatedActionEnum action)
            {
                return Make<ReconstructionRotatedControlLogicOrder>(o => { o.ReconstructionRotatedComponent = game; o.ReconstructionRotatedAction = action; });
            }
            // Both pieces are 200 px wide, so the loose piece covers plane x 200 to 400 and y 200
            // to 400.
            PlaneObjectVisual loose = Piece("Loose", 300, 300, 200), place = Piece("Place", 900, 300, 200);
            // Hovering over the loose piece, not clicking it, is what brings up the gizmos; the
            // enter and leave verifiers need no settings.
            On(loose, Make<MouseEnterEventVerifier>(v => { }), Act(ReconstructionRotatedActionEnum.EnterUnplacedObject));
            On(loose, Make<MouseLeaveEventVerifier>(v => { }), Act(ReconstructionRotatedActionEnum.LeaveUnplacedObject));
            OnClick(place, Act(ReconstructionRotatedActionEnum.ClickPosition));
            PlaneObjectVisual Gizmo(string id, ReconstructionRotatedActionEnum action)
            {
                PlaneObjectVisual gizmo = Piece(id, 100, 700, 40);
                // The gizmos start hidden, disabled and click-through, so they take part only
                // after a hover shows them.
                gizmo.ClickThrough = true;
                gizmo.PlaneObjectHidden = true;
                gizmo.PlaneObjectEnabled = false;
                OnClick(gizmo, Act(action));
                return gizmo;
            }
            logic.GizmoTakeObject = Gizmo("Take", ReconstructionRotatedActionEnum.TakeItemIntoHand);
            logic.GizmoRotateCCWObject = Gizmo("TurnLeft", ReconstructionRotatedActionEnum.RotateCounterClockWise);
            logic.GizmoRotateCWObject = Gizmo("TurnRight", ReconstructionRotatedActionEnum.RotateClockWise);
            // The offsets are added to the hovered piece's plane coordinates: Take lands at (300,
            // 240), TurnLeft at (360, 300) and TurnRight at (240, 300).
            logic.GizmoTakeOffset = new Vector2(0, -60);
            logic.GizmoRotateCCWOffset = new Vector2(60, 0);
            logic.GizmoRotateCWOffset = new Vector2(-60, 0);
            Texture2D t = new Texture2D(16, 16);
            logic.StartingState.Add(new ReconstructionRotatedDescriptor
            {
                objectDescID = "tile", notPlacedObject = loose, placedObject = place, PlacingRequiredRotation = FourRotationStateEnum.Rotation_90,
                inHandTexture_0 = t, inHandTexture_90 = t, inHandTexture_180 = t, inHandTexture_270 = t
            });
            Scene(game, loose, place, logic.GizmoTakeObject, logic.GizmoRotateCCWObject, logic.GizmoRotateCWObject);
        });
        var live = LiveLogic<ReconstructionRotatedComponentLogic>("Mosaic");
        // The mouse first goes to screen (640, 100), which is plane (640, 668) and over no piece,
        // so the next move is a fresh entry; screen y 468 is 768 − 300, the loose piece's centre.
        void Hover() { Host.SetMouse(640, 100); Host.Frame(Dt); Host.SetMouse(300, 468); Tick(0.2f); }

        Hover();
        // (300, 300) + (0, −60) = (300, 240), the Take gizmo's expected spot after the hover.
        Assert.Equal(new Vector2(300, 240), Live<PlaneObject>("Take").LayerComponentCoord);
        Tap("Take");
        Assert.NotNull(live.ItemInHandDesc);
        // At rotation 0 the tile does not meet the required 90, so the click on its place drops it
        // without placing it.
        Tap("Place");
        Assert.Null(live.ItemInHandDesc);
        Assert.False(live.CurrentState[0].reconstructed);

        Hover();
        // A counter-clockwise turn adds 90 degrees, so the piece reads 90 and its state becomes
        // Rotation_90 after the 0.2 seconds.
        Tap("TurnLeft", 0.2f);
        Assert.Equal(90f, Live<PlaneObject>("Loose").LayeComponentRotation, 3);
        Assert.Equal(FourRotationStateEnum.Rotation_90, live.CurrentState[0].actualRotationState);
        Tap("Take");
        Tap("Place");
        Assert.True(live.CurrentState[0].reconstructed);
        Assert.True(Won("Mosaic"));
    }

    [Fact]
    public void RepeatingSequencesIsWonByRepeatingTheHintAndAWrongClickReplaysIt()
    {
        Start(() =>
        {
            RepeatingSequencesMinigameComponent game = Minigame<RepeatingSequencesMinigameComponent>("Simon");
            var logic = LogicOf<RepeatingSequencesMinigameComponentLogic>(game);
            var pieces = new List<PlaneObjectVisual>();
            foreach (string id in new[] { "A", "B", "C" })
            {
                // pieces.Count is read before the Add, so the pieces land at x 200, 400 and 600,
                // all at y 500.
                PlaneObjectVisual po = Piece(id, 200 + 200 * pieces.Count, 500);
                OnClick(po, Make<RepeatingSequencesMinigameControlLogicOrder>(o => { o.RepeatingSequencesMinigameComp = game; o.RepeatingSequencesAction = RepeatingSequencesMinigameActionEnum.ObjectClick; }));
                // The descriptor ids are the lower-case letters that the sequence names, and the
                // hint raises each piece to y 300.
                logic.StartingState.Add(new RepeatingSequencesObjectDescriptor { ID = id.ToLower(), PlaneObject = po, ObjectInPosition = new Vector2(po.LayerComponentCoord.x, 300) });
                pieces.Add(po);
            }
            var sequence = new RepeatingSequencesSequenceDescriptor { ID = "s1" };
            sequence.SequenceObjectsIds.AddRange(new[] { "a", "b" });
            logic.StartingStateSequences.Add(sequence);
            Scene(game, pieces.ToArray());
        });
        var live = LiveLogic<RepeatingSequencesMinigameComponentLogic>("Simon");
        // 1.4 seconds in, the hint is still playing and A, its first piece, stands raised at y
        // 300.
        Tick(1.4f);
        Assert.True(live.CurrentlyAnimating);
        Assert.Equal(300f, Live<PlaneObject>("A").LayerComponentCoord.y);
        // Clicks during the hint are dropped, so C stays at y 500.
        Tap("C", 0.3f);
        Assert.Equal(500f, Live<PlaneObject>("C").LayerComponentCoord.y);
        // One more second finishes the hint and A drops back to y 500.
        Tick(1f);
        Assert.False(live.CurrentlyAnimating);
        Assert.Equal(500f, Live<PlaneObject>("A").LayerComponentCoord.y);

        // B is the wrong first piece: it rises as clicked but the sequence index stays 0, and the
        // hint plays again.
        Tap("B");
        Assert.True(Live<PlaneObject>("B").LayerComponentCoord.y < 500f);
        Assert.Equal(0, live.IndexOfCurrentSequenceInternal);
        // 1.3 seconds on, the replayed hint is running; 1.7 seconds after that, both the wait and
        // the animation are over and B is back down.
        Tick(1.3f);
        Assert.True(live.CurrentlyAnimating);
        Tick(1.7f);
        Assert.False(live.WaitingFlag || live.CurrentlyAnimating);
        Assert.Equal(500f, Live<PlaneObject>("B").LayerComponentCoord.y);

        // A, then B, repeats the sequence a, b; the index moves to 1 after A, and B completes it.
        Tap("A", 0.3f);
        Assert.Equal(1, live.IndexOfCurrentSequenceInternal);
        Tap("B", 0.3f);
        Assert.True(Won("Simon"));
    }

    [Fact]
    public void RosetteIsWonWhenItsTurnsBringItIntoRangeAndIgnoresClicksWhileTurning()
    {
        Start(() =>
        {
            RosetteMinigameComponent game = Minigame<RosetteMinigameComponent>("Rosette");
            PlaneObjectVisual rosette = Piece("R", 640, 384, 200);
            // One click turns the rosette by RotationValue over AnimationTime; the win range is
            // 170 to 190.
            OnClick(rosette, Make<RosetteMinigameControlLogicOrder>(o => { o.RosetteMinigameComp = game; o.RosetteAction = RosetteMinigameActionEnum.RosetteRotation; }));
            LogicOf<RosetteMinigameComponentLogic>(game).StartingState.Add(new RosetteMinigameDescriptor
            {
                ID = "r", Rosette = rosette, RotationValue = 90, MinFinalRotation = 170, MaxFinalRotation = 190, AnimationTime = 0.3f
            });
            Scene(game, rosette);
        });

        // No frames run after this click, so the rosette is still turning when the next one
        // arrives.
        Tap("R");
        // That second click falls inside the turn and is expected to be dropped, so only one 90
        // degree step lands.
        Tap("R", 0.3f);
        Assert.Equal(90f, Live<PlaneObject>("R").LayeComponentRotation, 3);
        Assert.False(Won("Rosette"));
        // The second step counts, giving 90 + 90 = 180, which lies between 170 and 190.
        Tap("R", 0.3f);
        Assert.Equal(180f, Live<PlaneObject>("R").LayeComponentRotation, 3);
        Assert.True(Won("Rosette"));
    }

    [Fact]
    public void SafeIsOpenedByDraggingTheHandleInTheRequiredDirectionIntoTheRange()
    {
        Start(() =>
        {
            SafeGameComponent game = Minigame<SafeGameComponent>("Safe");
            var logic = LogicOf<SafeComponentLogic>(game);
            // The handle sits at the screen centre, 200 px wide, so the drag radius of 80 px stays
            // on it.
            logic.SafeHandleObject = Piece("Handle", 640, 384, 200);
            OnClick(logic.SafeHandleObject, Make<SafeControlLogicOrder>(o => { o.SafeGComponent = game; o.ObjectAction = SafeObjectActionEnum.HandleClick; }));
            PlaneObjectVisual door = Piece("Door", 1000, 384, 100, false);
            door.PlaneObjectHidden = true;
            // The combination needs an angle from 80 to 100 with CW false, so only a
            // counter-clockwise turn can open it, and the door it reveals starts hidden.
            logic.SafeDescriptors.Add(new SafeDescriptor { itemID = "c1", angleMinEuler = 80, angleMaxEuler = 100, CW = false, activateWhenDoneObject = door });
            Scene(game, logic.SafeHandleObject, door);
        });
        // Presses the handle 80 px right of its centre, moves the mouse around it by the given degrees a frame, releases.
        void Drag(int steps, float degrees)
        {
            // Each drag starts at angle 0 on the circle, 80 px right of the centre, so the handle
            // turns by the mouse's angle relative to that start.
            Host.SetMouse(720, 384);
            Host.Frame(Dt);
            Host.SetMouseButton(0, true);
            Host.Frame(Dt);
            for (int i = 1; i <= steps; i++)
            {
                // Screen y runs up, so negative degrees sweep the mouse clockwise and positive
                // ones counter-clockwise.
                double a = i * degrees * System.Math.PI / 180;
                Host.SetMouse((float)(640 + 80 * System.Math.Cos(a)), (float)(384 + 80 * System.Math.Sin(a)));
                Host.Frame(Dt);
            }
            Host.SetMouseButton(0, false);
            Host.Frame(Dt);
        }

        // Twenty-seven steps of −10 come to −270, which the handle reads as 90; that is in range,
        // but the turn was clockwise, so the door stays hidden.
        Drag(27, -10);
        Assert.Equal(90f, Live<PlaneObject>("Handle").LayeComponentRotation, 2);
        Assert.True(Hidden("Door"));
        Assert.False(Won("Safe"));
        // A single +5 step turns the handle counter-clockwise from 90 to 95, still in range, which
        // shows the door and ends the game.
        Drag(1, 5);
        Assert.Equal(95f, Live<PlaneObject>("Handle").LayeComponentRotation, 2);
        Assert.False(Hidden("Door"));
        Assert.True(Won("Safe"));
    }

    [Fact]
    public void SimpleSeqWithMixLightsButtonsInOrderAndMixesThemOnAWrongPress()
    {
        // The fixed seed makes the button mix after a wrong press the same on every run.
        RandomGenerators.MultipurposeRandomGenerator = new System.Random(2);
        Start(() =>
        {
            SimpleSeqWithMixMinigameComponent game = Minigame<SimpleSeqWithMixMinigameComponent>("Seq");
            On(game, Signal("resetSignal"), Print("Seq: reset"));
            var logic = LogicOf<SimpleSeqWithMixMinigameComponentLogic>(game);
            var pieces = new List<PlaneObjectVisual>();
            // Buttons 0 and 1 form the order 0 then 1; X also carries order 1 but is flagged to be
            // ignored, so pressing it counts as wrong.
            foreach (var (id, order) in new[] { ("0", 0), ("1", 1), ("X", 1) })
            {
                // StartingStateSlots.Count grows by one per pass, so the x values are 200, 500 and
                // 800, and each slot starts under its own button.
                float x = 200 + 300 * logic.StartingStateSlots.Count;
                PlaneObjectVisual button = Piece("B" + id, x, 300), light = Piece("C" + id, x, 300, 40, false);
                OnClick(button, Make<SimpleSeqWithMixControlLogicOrder>(o => { o.SimpleSequenceMinigameComp = game; o.SimpleSequenceAction = SimpleSeqWithMixMinigameActionEnum.SequenceSegmentClick; }));
                // Each light is a small piece over its button, and its alpha shows whether that
                // step is lit.
                logic.StartingState.Add(new SimpleSeqWithMixMinigameDescriptor { ID = id, ButtonObject = button, ControllObject = light, SequenceOrder = order, IgnoreValue = id == "X" });
                logic.StartingStateSlots.Add(new SimpleSeqWithMixSlotDescriptor { ID = "slot" + id, SlotCoords = new Vector2(x, 300) });
                pieces.Add(button);
                pieces.Add(light);
            }
            Scene(game, pieces.ToArray());
        });
        var live = LiveLogic<SimpleSeqWithMixMinigameComponentLogic>("Seq");
        float Light(string id) { return Live<PlaneObjectVisual>("C" + id).PlaneObjectAlpha; }

        Tap("B0", 0.3f);
        Assert.Equal(1f, Light("0"));
        // The wrong press sends the reset signal, sets the counter back to 0 and turns light 0 off
        // again.
        Tap("BX", 0.3f);
        Assert.Contains("Seq: reset", Host.Log);
        Assert.Equal(0, live.SequenceCounter);
        Assert.Equal(0f, Light("0"));
        // Light 0 still shares its button's position after the mix, so each light moves together
        // with its button.
        Assert.Equal(Live<PlaneObject>("B0").LayerComponentCoord, Live<PlaneObject>("C0").LayerComponentCoord);
        // This checks only that the mix moved at least one button off its starting x.
        Assert.NotEqual(new[] { 200f, 500f, 800f }, new[] { "B0", "B1", "BX" }.Select(id => Live<PlaneObject>(id).LayerComponentCoord.x));

        // Tap reads the live positions, so the buttons are found after the mix; 0 then 1 wins, and
        // light 1 shows the last step lit.
        Tap("B0", 0.3f);
        Assert.False(Won("Seq"));
        Tap("B1", 0.3f);
        Assert.Equal(1f, Light("1"));
        Assert.True(Won("Seq"));
    }

    [Theory]
    [InlineData("Locks")]
    [InlineData("Tree")]
    [InlineData("Match")]
    [InlineData("Bones")]
    [InlineData("Mosaic")]
    [InlineData("Simon")]
    [InlineData("Rosette")]
    [InlineData("Safe")]
    [InlineData("Seq")]
    public void TheSkipActionOfEachControlOrderEndsItsGame(string name)
    {
        Start(() =>
        {
            // Each case builds a scene whose only piece is the skip button and fills that game's
            // own control order with its skip action; "Seq" takes the default case.
            switch (name)
            {
                case "Locks": SkipScene<LockReleaseOnSumGameComponent, LockReleaseOnSumLogicOrder>(name, (o, g) => { o.LockRelaseGameComponent = g; o.ObjectAction = LockReleaseOnSumObjectActionEnum.Skip; }); break;
                case "Tree": SkipScene<MagicTreeGameComponent, MagicTreeControlLogicOrder>(name, (o, g) => { o.MagicTreeComponent = g; o.MagicTreeAction = MagicTreeActionEnum.SkipGame; }); break;
                case "Match": SkipScene<MatchMinigameComponent, MatchMinigameControlLogicOrder>(name, (o, g) => { o.MatchMinigameComp = g; o.MatchAction = MatchMinigameActionEnum.SkipMinigame; }); break;
                case "Bones": SkipScene<ReconstructionGameComponent, ReconstructionControlLogicOrder>(name, (o, g) => { o.ReconstructionComponent = g; o.ReconstructionAction = ReconstructionActionEnum.SkipGame; }); break;
                case "Mosaic": SkipScene<ReconstructionRotatedGameComponent, ReconstructionRotatedControlLogicOrder>(name, (o, g) => { o.ReconstructionRotatedComponent = g; o.ReconstructionRotatedAction = ReconstructionRotatedActionEnum.SkipGame; }); break;
                case "Simon": SkipScene<RepeatingSequencesMinigameComponent, RepeatingSequencesMinigameControlLogicOrder>(name, (o, g) => { o.RepeatingSequencesMinigameComp = g; o.RepeatingSequencesAction = RepeatingSequencesMinigameActionEnum.SkipMinigame; }); break;
                case "Rosette": SkipScene<RosetteMinigameComponent, RosetteMinigameControlLogicOrder>(name, (o, g) => { o.RosetteMinigameComp = g; o.RosetteAction = RosetteMinigameActionEnum.SkipMinigame; }); break;
                case "Safe": SkipScene<SafeGameComponent, SafeControlLogicOrder>(name, (o, g) => { o.SafeGComponent = g; o.ObjectAction = SafeObjectActionEnum.Skip; }); break;
                default: SkipScene<SimpleSeqWithMixMinigameComponent, SimpleSeqWithMixControlLogicOrder>(name, (o, g) => { o.SimpleSequenceMinigameComp = g; o.SimpleSequenceAction = SimpleSeqWithMixMinigameActionEnum.SkipMinigame; }); break;
            }
        });
        // Nothing has been clicked yet, so the end line must be absent before the skip.
        Assert.False(Won(name));
        Tap("Skip");
        // Assert.Single demands exactly one matching line, so a skip that ended the game twice
        // would fail here.
        Assert.Single(Host.Log, name + ": won");
    }
}

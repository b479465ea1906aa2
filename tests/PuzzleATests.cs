// Puzzle minigames (first half) played from scenes built in code: each piece's click runs its graph, whose
// control order drives the minigame logic; the minigame's own graph prints when "minigameEnded" arrives.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static SceneBuilder;
using static PuzzleAScene;

/// <summary>
/// Each test builds one minigame called Puzzle through Start. It then clicks or drags pieces with
/// screen points measured from the top-left and checks the live logic, the live pieces and whether
/// Ended reached Host.Log.
/// </summary>
public class PuzzleATests : GameTest
{
    /// <summary>Three rings, 8 symbols, half-second turns; a click turns the inner or the middle ring clockwise.</summary>
    private static void AlignSymbolsOnRings(Action<AlignSymbolsOnRingsComponentLogic> setup)
    {
        // Only the inner and middle rings get a click. setup runs after the defaults, so a test
        // can change rotations or add associations before Scene builds the tree.
        AlignSymbolsOnRingsGameComponent game = Minigame<AlignSymbolsOnRingsGameComponent>();
        AlignSymbolsOnRingsComponentLogic logic = (AlignSymbolsOnRingsComponentLogic)game.ArchitectureComponentLogic;
        PlaneObjectVisual inner = Piece("RI", 300, 300), middle = Piece("RM", 600, 300), outer = Piece("RO", 900, 300);
        OnClick(inner, Make<AlignSymbolsOnRingsControlLogicOrder>(o => { o.AlignSymbolsOnRingsComponent = game; o.AlignSymbolsOnRingsAction = AlignSymbolsOnRingsActionEnum.innerRingCW; }));
        OnClick(middle, Make<AlignSymbolsOnRingsControlLogicOrder>(o => { o.AlignSymbolsOnRingsComponent = game; o.AlignSymbolsOnRingsAction = AlignSymbolsOnRingsActionEnum.middleRingCW; }));
        logic.InnerRing = inner; logic.MiddleRing = middle; logic.OuterRing = outer;
        // With 8 symbol types, the starting rotations the tests use, 45 and 90, are multiples of
        // 360 / 8.
        logic.NumberOfSymbolTypes = 8;
        logic.RingAnimationTime = 0.5f;
        setup(logic);
        Scene(game, inner, middle, outer);
    }

    [Fact]
    public void AlignSymbolsOnRingsIsWonByTurningTheInnerRingBackAndIgnoresATurnWhileRingsMove()
    {
        // The inner ring starts one 45-degree step off. The middle click comes while the inner
        // ring is still turning, so the test expects it to be ignored and the middle ring to stay
        // at 0.
        Start(() => AlignSymbolsOnRings(logic => logic.InnerRing.LayeComponentRotation = 45f));
        ClickAt(300, 300);
        ClickAt(600, 300);
        Assert.DoesNotContain(Ended, Host.Log);
        Host.Frames(15, Dt);
        Assert.Equal(0f, Live<PlaneObjectVisual>("RI").LayeComponentRotation);
        Assert.Equal(0f, Live<PlaneObjectVisual>("RM").LayeComponentRotation);
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void AlignSymbolsOnRingsRingLinkedTwiceInOneTimedTurnTakesBothSteps()
    {
        // The inner ring is linked to the middle ring twice. One inner click is expected to bring
        // the middle ring from 90 to 0, two 45-degree steps, within the same timed turn.
        Start(() => AlignSymbolsOnRings(logic =>
        {
            logic.InnerRing.LayeComponentRotation = 45f;
            logic.MiddleRing.LayeComponentRotation = 90f;
            logic.InnerAssociations.Add(new AlignSymbolsOnRingsAssociation { assocMiddleRing = true });
            logic.InnerAssociations.Add(new AlignSymbolsOnRingsAssociation { assocMiddleRing = true });
        }));
        ClickAt(300, 300);
        Host.Frames(15, Dt);
        Assert.Equal(0f, Live<PlaneObjectVisual>("RM").LayeComponentRotation);
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void ButtonPadlockIsWonByOneCounterClockwiseTurnAndIgnoresAPressWhileTurning()
    {
        Start(() =>
        {
            ButtonPadlockMinigameComponent game = Minigame<ButtonPadlockMinigameComponent>();
            ButtonPadlockMinigameComponentLogic logic = (ButtonPadlockMinigameComponentLogic)game.ArchitectureComponentLogic;
            List<BaseLayerComponent> pieces = new List<BaseLayerComponent>();
            // The three segments start true, false, true, and S0 is marked as the root.
            bool[] values = { true, false, true };
            for (int i = 0; i < values.Length; i++)
            {
                // Segments take no clicks; only the Turn piece runs the control order.
                PlaneObjectVisual segment = Piece("S" + i, 300 + 200 * i, 300, false);
                logic.StartingState.Add(new ButtonPadlockMinigameDescriptor { ID = "S" + i, VisualObject = segment, StartValue = values[i], UseThisAsRoot = i == 0 });
                pieces.Add(segment);
            }
            PlaneObjectVisual button = Piece("Turn", 640, 600);
            OnClick(button, Make<ButtonPadlockMinigameControlLogicOrder>(o => { o.ButtonPadlockMinigameComp = game; o.ButtonPadlockAction = ButtonPadlockMinigameActionEnum.PadlockRotation; o.ClockWise = false; o.NumberOfSegments = 1; }));
            pieces.Add(button);
            Scene(game, pieces.ToArray());
        });
        // The second press comes while the first turn is running, so the test expects just one
        // counter-clockwise step. The order becomes S1, S2, S0, with S1 at 120 degrees (360 / 3)
        // and tinted green.
        ClickAt(640, 600);
        ClickAt(640, 600);
        Host.Frames(15, Dt);
        ButtonPadlockMinigameComponentLogic logic = Logic<ButtonPadlockMinigameComponentLogic>();
        Assert.Equal(new[] { "S1", "S2", "S0" }, logic.CurrentState.ConvertAll(d => d.ID));
        Assert.Equal(120f, Live<PlaneObjectVisual>("S1").LayeComponentRotation, 3);
        Assert.Equal(Color.green, Live<PlaneObjectVisual>("S1").TintColor);
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void CenteredRingsIsWonByTurningRingOneAndIgnoresRingTwoWhileTurning()
    {
        Start(() =>
        {
            CenteredRingsGameComponent game = Minigame<CenteredRingsGameComponent>();
            CenteredRingsComponentLogic logic = (CenteredRingsComponentLogic)game.ArchitectureComponentLogic;
            List<BaseLayerComponent> pieces = new List<BaseLayerComponent>();
            // The starting identities run 1, 2, 3, 4 four times. In the ending, pieces 0 to 3 are
            // shifted by one place and pieces 12 to 15 by two, while pieces 4 to 11 are unchanged.
            int[] ending = { 4, 1, 2, 3, 1, 2, 3, 4, 1, 2, 3, 4, 3, 4, 1, 2 };
            for (int i = 0; i < 16; i++)
            {
                PlaneObjectVisual piece = Piece("C" + i, 100 + 70 * i, 200, false);
                logic.StartingState.Add(new CenteredRingDescriptor { identity = i % 4 + 1, associatedPlaneObject = piece });
                logic.EndingState.Add(new CenteredRingDescriptor { identity = ending[i] });
                pieces.Add(piece);
            }
            for (int r = 0; r < 2; r++)
            {
                PlaneObjectVisual button = Piece("Ring" + (r + 1), 300 + 300 * r, 500);
                CenteredRingsActionEnum action = r == 0 ? CenteredRingsActionEnum.Ring1Action : CenteredRingsActionEnum.Ring2Action;
                OnClick(button, Make<CenteredRingsControlLogicOrder>(o => { o.CenteredRingsGameComponent = game; o.CenteredRingAction = action; }));
                pieces.Add(button);
            }
            logic.RingAnimationTime = 0.5f;
            Scene(game, pieces.ToArray());
        });
        // The Ring2 click falls inside Ring1's half-second turn and is expected to be ignored. The
        // single Ring1 turn alone must leave C0 at -90, C12 at 180 and C4 untouched at 0.
        ClickAt(300, 500);
        ClickAt(600, 500);
        Host.Frames(15, Dt);
        Assert.Equal(-90f, Live<PlaneObjectVisual>("C0").LayeComponentRotation, 3);
        Assert.Equal(180f, Live<PlaneObjectVisual>("C12").LayeComponentRotation, 3);
        Assert.Equal(0f, Live<PlaneObjectVisual>("C4").LayeComponentRotation);
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void ColumnCompletesARightColumnOnlyAfterTheOneBeforeIt()
    {
        Start(() =>
        {
            ColumnGameComponent game = Minigame<ColumnGameComponent>();
            ColumnComponentLogic logic = (ColumnComponentLogic)game.ArchitectureComponentLogic;
            List<BaseLayerComponent> pieces = new List<BaseLayerComponent>();
            for (int c = 1; c <= 2; c++)
            {
                // Both columns expect part index 1, the b part, and each sends its own signal, c1
                // or c2, when done.
                ColumnDescriptor column = new ColumnDescriptor { itemID = "C" + c, correctPartIndex = 1, partInPlaceSignal = "c" + c, partsSiluethe = Piece("Sil" + c, 300 * c, 300, false) };
                pieces.Add(column.partsSiluethe);
                foreach (string part in new[] { "a", "b" })
                {
                    // Both parts of a column share one spot, and only part a starts enabled.
                    PlaneObjectVisual p = Piece("P" + c + part, 300 * c, 300);
                    p.PlaneObjectEnabled = part == "a";
                    OnClick(p, Make<ColumnControlLogicOrder>(o => { o.ColumnGComponent = game; o.ObjectAction = ColumnObjectActionEnum.ColumnPartClick; }));
                    column.PartsList.Add(p);
                    pieces.Add(p);
                }
                logic.ColumnPartDescriptors.Add(column);
                PrintSignal(game, "c" + c);
            }
            Scene(game, pieces.ToArray());
        });
        // Column 2 is clicked first. Its part b is expected to become enabled, but c2 is held back
        // until column 1 is done. One click on column 1 then logs c1, c2 and Ended in that order.
        ClickAt(600, 300);
        Assert.DoesNotContain("Puzzle: c2", Host.Log);
        Assert.True(Live<PlaneObjectVisual>("P2b").PlaneObjectEnabled);
        ClickAt(300, 300);
        Assert.Equal(new[] { "Puzzle: c1", "Puzzle: c2", Ended }, Host.Log.FindAll(l => l.StartsWith("Puzzle: ")));
    }

    [Fact]
    public void DollIsWonByDraggingTheLimbIntoItsWindowAfterATurnTheWrongWay()
    {
        Start(() =>
        {
            DollMinigameComponent game = Minigame<DollMinigameComponent>();
            DollMinigameComponentLogic logic = (DollMinigameComponentLogic)game.ArchitectureComponentLogic;
            // The limb's rotation may range from -90 to 90, but only 20 to 30 wins.
            PlaneObjectVisual limb = Piece("P", 1000, 384);
            OnClick(limb, Make<DollMinigameControlLogicOrder>(o => { o.DollMinigameComp = game; o.DollAction = DollMinigameActionEnum.StartMovingPart; }));
            DollMinigameDescriptor arm = new DollMinigameDescriptor { ID = "arm" };
            arm.Parts.Add(new DollMinigameDollPartDescriptor { ID = "P", RotatingPart = limb, MinRotation = -90, MaxRotation = 90, MinFinalRotation = 20, MaxFinalRotation = 30 });
            logic.StartingState.Add(arm);
            Scene(game, limb);
        });
        float x = 1000;
        // The limb sits at y 384, which is the same from the top or the bottom of a 768 screen, so
        // Host can take it as is.
        Host.SetMouse(x, 384);
        Host.Frame(Dt);
        Host.SetMouseButton(0, true);
        // Four moves of 2 pixels to the left turn the limb the wrong way, to the -2 the test
        // expects, which is outside the window, so nothing ends.
        for (int i = 0; i < 4; i++) { Host.SetMouse(x -= 2, 384); Host.Frame(Dt); }
        Host.SetMouseButton(0, false);
        Host.Frame(Dt);
        Assert.Equal(-2f, Live<PlaneObjectVisual>("P").LayeComponentRotation);
        Assert.DoesNotContain(Ended, Host.Log);
        Host.SetMouseButton(0, true);
        Host.Frame(Dt);
        // Sixty moves of 2 pixels to the right are expected to stop the limb at 20, the start of
        // the final window, and end the minigame.
        for (int i = 0; i < 60; i++) { Host.SetMouse(x += 2, 384); Host.Frame(Dt); }
        Assert.Equal(20f, Live<PlaneObjectVisual>("P").LayeComponentRotation);
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void DragBallsIsWonByDraggingTheBallIntoItsWindowAfterADragTheWrongWay()
    {
        Start(() =>
        {
            DragBallsGameComponent game = Minigame<DragBallsGameComponent>();
            DragBallsComponentLogic logic = (DragBallsComponentLogic)game.ArchitectureComponentLogic;
            PlaneTextureObject ball = Piece<PlaneTextureObject>("B", 640, 400);
            PlaneTextureObject indicator = Piece<PlaneTextureObject>("BI", 900, 400, false);
            OnClick(ball, Make<DragBallControlLogicOrder>(o => { o.DragBallGameComponent = game; o.ObjectAction = DragBallObjectActionEnum.BallClick; }));
            // The ball runs from y 500 to y 300 in steps of 0.01. Its position counts as correct
            // between 0.75 and 1 of that run.
            logic.DragBallDescriptors.Add(new DragBallDescriptor { itemID = "B", ballItem = ball, correctPositionIndicator = indicator, startBallCoords = new Vector2(640, 500), endBallCords = new Vector2(640, 300), ballItemMoveUnits = 0.01f, correctPositionStart = 0.75f, correctPositionEnd = 1f });
            Scene(game, ball, indicator);
        });
        // 368 is 768 - 400, the ball's centre in Host coordinates. Three moves of -10 drag it down
        // the screen, and the test expects it at y 460.
        Drag(640, 368, -10, 3);
        Assert.Equal(460f, Live<PlaneTextureObject>("B").LayerComponentCoord.y, 3);
        Assert.DoesNotContain(Ended, Host.Log);
        // 308 is 768 - 460, the ball's new centre. Six moves of +10 drag it up until the indicator
        // shows and the game ends.
        Drag(640, 308, 10, 6);
        Assert.False(Live<PlaneTextureObject>("BI").PlaneObjectHidden);
        Assert.Contains(Ended, Host.Log);
    }

    /// <summary>Presses at a screen point, moves the mouse by dy per frame, then releases.</summary>
    private static void Drag(float x, float y, float dy, int frames)
    {
        // The first frame only moves the pointer. The button goes down on the next frame, and dy
        // counts in Host coordinates, where y grows upward.
        Host.SetMouse(x, y);
        Host.Frame(Dt);
        Host.SetMouseButton(0, true);
        Host.Frame(Dt);
        for (int i = 0; i < frames; i++) { Host.SetMouse(x, y += dy); Host.Frame(Dt); }
        Host.SetMouseButton(0, false);
        Host.Frame(Dt);
    }

    [Fact]
    public void FilesIsWonBySwappingFilesIntoOrderAfterAWrongSwap()
    {
        Start(() =>
        {
            FilesMinigameComponent game = Minigame<FilesMinigameComponent>();
            FilesMinigameComponentLogic logic = (FilesMinigameComponentLogic)game.ArchitectureComponentLogic;
            List<BaseLayerComponent> pieces = new List<BaseLayerComponent>();
            for (int i = 0; i < 3; i++)
            {
                PlaneObjectVisual down = Piece("F" + i + "down", 300 + 300 * i, 300), up = Piece("F" + i + "up", 300 + 300 * i, 300, false);
                OnClick(down, Make<FilesMinigameControlLogicOrder>(o => { o.FilesMinigameComp = game; o.FilesMinionAction = FilesMinigameActionEnum.ObjectClick; }));
                logic.FileSlotDescriptors.Add(new FilesMinigameFileSlotDescriptor { ID = "F" + i, FileDownObject = down, FileUpObject = up });
                // The slots start as 2, 1, 0 and must end as 0, 1, 2.
                logic.StartingState.Add(2 - i);
                logic.EndingState.Add(i);
                pieces.Add(down);
                pieces.Add(up);
            }
            Scene(game, pieces.ToArray());
        });
        // The first click lifts F0 and hides its down object. The click on F1 swaps the two,
        // giving 1, 2, 0, and clears the selection to -1.
        ClickAt(300, 300);
        Assert.True(Live<PlaneObjectVisual>("F0down").PlaneObjectHidden);
        ClickAt(600, 300);
        FilesMinigameComponentLogic logic = Logic<FilesMinigameComponentLogic>();
        Assert.Equal(new[] { 1, 2, 0 }, logic.CurrentState);
        Assert.Equal(-1, logic.FirstIndexSelected);
        Assert.DoesNotContain(Ended, Host.Log);
        // Swapping slots 0 and 2 gives 0, 2, 1, and swapping slots 1 and 2 then gives 0, 1, 2, the
        // ending state.
        foreach (float[] swap in new[] { new[] { 300f, 900f }, new[] { 600f, 900f } })
        {
            ClickAt(swap[0], 300);
            ClickAt(swap[1], 300);
        }
        Assert.Equal(new[] { 0, 1, 2 }, logic.CurrentState);
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void FinalFightIsWonByClickingBothHalvesOfEachPairAndAWrongHalfCancelsTheSelection()
    {
        Start(() =>
        {
            FinalFightGameComponent game = Minigame<FinalFightGameComponent>();
            FinalFightComponentLogic logic = (FinalFightComponentLogic)game.ArchitectureComponentLogic;
            List<BaseLayerComponent> pieces = new List<BaseLayerComponent>();
            foreach (string pair in new[] { "A", "B" })
            {
                // Each pair has its own two selector objects; they are shown only, not clicked.
                PlaneObjectVisual sel1 = Piece(pair + "1sel", 300, 100, false), sel2 = Piece(pair + "2sel", 600, 100, false);
                pieces.Add(sel1);
                pieces.Add(sel2);
                PlaneObjectVisual[] p = Pair(pair, pair == "A" ? 300 : 500, pieces, Make<FinalFightMinigameControlLogicOrder>(o => { o.FinalFightMinigameComp = game; o.FinalFightAction = FinalFightObjectActionEnum.SymbolClick; }));
                logic.FinalFightPairDescriptors.Add(new FinalFightDescriptor { itemID = pair, symbolObjectPair1 = p[0], symbolObjectPair2 = p[1], symbolSelectorPair1 = sel1, symbolSelectorPair2 = sel2 });
            }
            Scene(game, pieces.ToArray());
        });
        // A1 is clicked, then B2, the wrong half. The test expects A's selection to be cancelled
        // and B2 to stay selected without finishing pair B.
        ClickAt(300, 300);
        ClickAt(600, 500);
        List<FinalFightCurrentDescriptor> pairs = Logic<FinalFightComponentLogic>().FinalFightCurrentDescriptors;
        Assert.False(pairs[0].pair1Selected);
        Assert.True(pairs[1].pair2Selected);
        Assert.False(pairs[1].pairDone);
        // B1 completes pair B, and A1 then A2 complete pair A. After that A1 is expected to be
        // disabled and Ended to be logged.
        foreach (float[] click in new[] { new[] { 300f, 500f }, new[] { 300f, 300f }, new[] { 600f, 300f } }) ClickAt(click[0], click[1]);
        Assert.False(Live<PlaneObjectVisual>("A1").PlaneObjectEnabled);
        Assert.Contains(Ended, Host.Log);
    }

    /// <summary>The two clickable halves "X1" (x 300) and "X2" (x 600) of a pair at height y, each running the order.</summary>
    private static PlaneObjectVisual[] Pair(string id, float y, List<BaseLayerComponent> pieces, BaseGUILogicOrder order)
    {
        // Both halves sit at height y, at x 300 and 600. The one order instance is linked into
        // both halves' click graphs.
        PlaneObjectVisual[] halves = { Piece(id + "1", 300, y), Piece(id + "2", 600, y) };
        foreach (PlaneObjectVisual half in halves) OnClick(half, order);
        pieces.AddRange(halves);
        return halves;
    }

    [Fact]
    public void HutShelfIsWonByClickingBothHalvesOfEachPairAndAWrongHalfCancelsTheSelection()
    {
        Start(() =>
        {
            HutShelfGameComponent game = Minigame<HutShelfGameComponent>();
            HutShelfComponentLogic logic = (HutShelfComponentLogic)game.ArchitectureComponentLogic;
            // Unlike FinalFight, the logic holds one pair of selectors for all pairs.
            List<BaseLayerComponent> pieces = new List<BaseLayerComponent> { Piece("Sel1", 100, 100, false), Piece("Sel2", 200, 100, false) };
            logic.Selector1Object = (PlaneObjectVisual)pieces[0];
            logic.Selector2Object = (PlaneObjectVisual)pieces[1];
            foreach (string pair in new[] { "A", "B" })
            {
                PlaneObjectVisual[] p = Pair(pair, pair == "A" ? 300 : 500, pieces, Make<HutShelfMinigameControlLogicOrder>(o => { o.HutShelfMinigameComp = game; o.HutShelfAction = HutShelfObjectActionEnum.SymbolClick; }));
                logic.HutShelfPairDescriptors.Add(new HutShelfDescriptor { itemID = pair, symbolObjectPair1 = p[0], symbolObjectPair2 = p[1] });
            }
            Scene(game, pieces.ToArray());
        });
        ClickAt(300, 300);
        // The first selector is expected to move onto the clicked half at 300, 300.
        Assert.Equal(new Vector2(300, 300), Live<PlaneObjectVisual>("Sel1").LayerComponentCoord);
        ClickAt(600, 500);
        List<HutShelfCurrentDescriptor> pairs = Logic<HutShelfComponentLogic>().HutShelfCurrentDescriptors;
        Assert.False(pairs[0].pair1Selected);
        Assert.True(pairs[1].pair2Selected);
        Assert.False(pairs[1].pairDone);
        foreach (float[] click in new[] { new[] { 300f, 500f }, new[] { 300f, 300f }, new[] { 600f, 300f } }) ClickAt(click[0], click[1]);
        Assert.False(Live<PlaneObjectVisual>("A1").PlaneObjectEnabled);
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void GearsIsWonByPlacingTheGearOnItsFinalPlaceAfterPuttingItBackOnTheWrongOne()
    {
        Start(() =>
        {
            GearsMinigameComponent game = Minigame<GearsMinigameComponent>();
            GearsMinigameComponentLogic logic = (GearsMinigameComponentLogic)game.ArchitectureComponentLogic;
            // The gear starts on top of PA at the same point, and Test at 900 runs the
            // correct-place check.
            PlaneObjectVisual placeA = Piece("PA", 300, 300), placeB = Piece("PB", 600, 300), gear = Piece("G", 300, 300), test = Piece("Test", 900, 300);
            foreach (PlaneObjectVisual place in new[] { placeA, placeB })
                OnClick(place, Make<GearsMinigameControlLogicOrder>(o => { o.GearsMinigameComp = game; o.GearsAction = GearsMinigameActionEnum.GearPlaceClick; }));
            OnClick(gear, Make<GearsMinigameControlLogicOrder>(o => { o.GearsMinigameComp = game; o.GearsAction = GearsMinigameActionEnum.GearClick; }));
            LogicGraph graph = Graph(test, "TestClick");
            var check = Order(graph, Make<GearsMgCorrectPlaceLogicOrder>(o => { o.GearGameComponent = game; o.TestingWheel = gear; }));
            // The check prints "G: right place" from S0 and "G: wrong place" from S1.
            Link(graph, Verifier(graph, LeftClick()), NodeSlotsFlags.S0, check);
            Link(graph, check, NodeSlotsFlags.S0, Order(graph, Print("G: right place")));
            Link(graph, check, NodeSlotsFlags.S1, Order(graph, Print("G: wrong place")));
            logic.StartingGearState.Add(new GearsMinigameGearDescriptor { ID = "G", GearObject = gear, GearCurrentPlacedAt = placeA, FinalGearPlacement = placeB, InHandGearTexture = new Texture2D(8, 8) });
            logic.StartingGearPlaceState.Add(new GearsMinigameGearPlaceDescriptor { ID = "PA", GearPlaceObject = placeA });
            logic.StartingGearPlaceState.Add(new GearsMinigameGearPlaceDescriptor { ID = "PB", GearPlaceObject = placeB });
            Scene(game, placeA, placeB, gear, test);
        });
        // The first click at 300, 300 is expected to pick up the gear. The second puts it back on
        // PA, so the check reports the wrong place and the hand is empty.
        ClickAt(300, 300);
        Assert.False(Logic<GearsMinigameComponentLogic>().HandIsEmpty());
        ClickAt(300, 300);
        ClickAt(900, 300);
        Assert.True(Logic<GearsMinigameComponentLogic>().HandIsEmpty());
        Assert.DoesNotContain(Ended, Host.Log);
        // The gear is picked up again and set on PB, its final place. Ended is logged before the
        // check then reports the right place.
        ClickAt(300, 300);
        ClickAt(600, 300);
        ClickAt(900, 300);
        Assert.Equal(new[] { "G: wrong place", Ended, "G: right place" }, Host.Log.FindAll(l => l.StartsWith("G: ") || l == Ended));
    }
}

/// <summary>The scenes the puzzle tests play: Game / Part / minigame component / full-screen plane / pieces.</summary>
public static class PuzzleAScene
{
    /// <summary>
    /// PrintSignal on the component Puzzle prints its id, ": " and the signal, so minigameEnded
    /// logs exactly this text.
    /// </summary>
    public const string Ended = "Puzzle: minigameEnded";

    /// <summary>Clicks the point given like a piece's centre (from the top-left, y down).</summary>
    public static void ClickAt(float x, float y) { Host.Click(x, 768 - y, 1f / 30f); }

    /// <summary>The live logic of the minigame "Puzzle".</summary>
    public static T Logic<T>() where T : BaseMinigameComponentLogic
    {
        BaseGameComponent component;
        // The minigame is found by its id, Puzzle, in the running scene. The cast throws if T is
        // not the type of its logic.
        ComponentManager.RetrieveBaseGameComponent("Puzzle", out component);
        return (T)component.ArchitectureComponentLogic;
    }

    /// <summary>A plane object centred at x, y from the top-left; clickable unless told.</summary>
    public static T Piece<T>(string id, float x, float y, bool clickable = true) where T : PlaneObject
    {
        // Pieces are 100 by 100. Passing false leaves a selector, silhouette or indicator without
        // collision, so it does not catch clicks meant for the pieces.
        T piece = Template<T>(id, 100, 100, x, y);
        piece.CollisionDetection = clickable;
        piece.ClickThrough = false;
        return piece;
    }

    public static PlaneObjectVisual Piece(string id, float x, float y, bool clickable = true) { return Piece<PlaneObjectVisual>(id, x, y, clickable); }

    /// <summary>A left click on the object runs the order.</summary>
    public static void OnClick(BaseArchitectureComponent owner, BaseGUILogicOrder order)
    {
        // The click graph is named after the owner's id plus Click and starts its order from the
        // S0 slot of a left-click verifier.
        LogicGraph graph = Graph(owner, owner.ArchitectureComponentID + "Click");
        Link(graph, Verifier(graph, LeftClick()), NodeSlotsFlags.S0, Order(graph, order));
    }

    /// <summary>Prints "Puzzle: signal" when the minigame gets the signal.</summary>
    public static void PrintSignal(BaseArchitectureComponent owner, string signal)
    {
        LogicGraph graph = Graph(owner, signal);
        // The printed text is the owner's id, ": " and the signal, which gives "Puzzle: c1" for
        // Column's signals.
        Link(graph, Verifier(graph, Signal(signal)), NodeSlotsFlags.S0, Order(graph, Print(owner.ArchitectureComponentID + ": " + signal)));
    }

    /// <summary>The full-screen minigame component "Puzzle".</summary>
    public static T Minigame<T>() where T : BaseMinigameGameComponent
    {
        // Every minigame is named Puzzle and covers the full screen, which Logic and Ended rely
        // on.
        return Template<T>("Puzzle", 1280, 768, 640, 384);
    }

    /// <summary>Puts the pieces on one plane under the minigame and adds the end print and the managers.</summary>
    public static void Scene(BaseGameComponent minigame, params BaseLayerComponent[] pieces)
    {
        // The end printer is added for every minigame. The pieces go on one full-screen plane
        // under it, and Part and Game wrap the minigame before Managers takes the tree.
        PrintSignal(minigame, "minigameEnded");
        AddChild(minigame, Template<BaseGamePlane>("Plane", 1280, 768, 640, 384, pieces));
        BaseGamePart part = Template<BaseGamePart>("Part", 1280, 768, 640, 384, minigame);
        Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, part));
    }
}

// Puzzle minigames, third part (Sum15 and SwapSequence, each driven by two control orders): each piece's click runs its
// graph, whose control order drives the minigame logic; the minigame's own graph prints when "minigameEnded" arrives.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static SceneBuilder;
using static PuzzleAScene;

/// <summary>
/// Each test builds its scene inside Start, then clicks pieces through the host and reads back tint
/// colours, coordinates and the component logic's state. Host.Frames(10, Dt) after a click lets the
/// swap animation run before positions or the win are checked.
/// </summary>
public class PuzzleCTests : GameTest
{
    /// <summary>The magic square 2 7 6 / 9 5 1 / 4 3 8 with its first two cells swapped; cell i is centred at Cell(i).</summary>
    private static readonly int[] Square = { 7, 2, 6, 9, 5, 1, 4, 3, 8 };

    /// <summary>
    /// Cells lie on a 3x3 grid with a 200 pixel pitch, filled row by row: i % 3 picks the column
    /// and i / 3 the row, so Cell(4) is (640, 350) and Cell(8) is (840, 550).
    /// </summary>
    private static Vector2 Cell(int i) { return new Vector2(440 + 200 * (i % 3), 150 + 200 * (i / 3)); }

    private static void ClickCell(int i) { ClickAt(Cell(i).x, Cell(i).y); }

    /// <summary>Nine stones S0-S8 (each with its moving copy M0-M8) running the order, and the eight line indicators I0-I7
    /// (rows, columns, then the diagonals from the top left and from the bottom left).</summary>
    private static void Sum15Scene(Func<SumItemsMinigameComponent, BaseGUILogicOrder> order, int fixedCell = -1)
    {
        SumItemsMinigameComponent game = Minigame<SumItemsMinigameComponent>();
        Sum15MinigameComponentLogic logic = (Sum15MinigameComponentLogic)game.ArchitectureComponentLogic;
        List<BaseLayerComponent> pieces = new List<BaseLayerComponent>();
        for (int i = 0; i < 9; i++)
        {
            PlaneObjectVisual stone = Piece("S" + i, Cell(i).x, Cell(i).y), moving = Piece("M" + i, Cell(i).x, Cell(i).y, false);
            OnClick(stone, order(game));
            // The descriptor ID repeats the stone's visual name; with the default fixedCell of -1
            // no stone is marked as immovable.
            logic.StartingState.Add(new Sum15MinigameDescriptor { ID = "S" + i, Value = Square[i], PlaneObject = stone, MovingPartObject = moving, CannotBeMoved = i == fixedCell });
            pieces.Add(stone);
            pieces.Add(moving);
        }
        PlaneObjectVisual[] ind = new PlaneObjectVisual[8];
        // Indicators sit in one row at y 720, x 100 to 1150, below the last row of cell centres at
        // y 550.
        for (int k = 0; k < 8; k++) pieces.Add(ind[k] = Piece("I" + k, 100 + 150 * k, 720, false));
        logic.IndicatorsDescriptor = new Sum15MinigameIndicatorsDescriptor { FirstRowIndicator = ind[0], SecondRowIndicator = ind[1], ThirdRowIndicator = ind[2],
            FirstColumnIndicator = ind[3], SecondColumnIndicator = ind[4], ThirdColumnIndicator = ind[5],
            DiagonalLeftTopToRightBotIndicator = ind[6], DiagonalLeftBotToRightTopIndicator = ind[7] };
        // Positions are asserted only after 10 frames, so those frames have to span this 0.2
        // second swap.
        logic.AnimationTime = 0.2f;
        Scene(game, pieces.ToArray());
    }

    [Fact]
    public void Sum15IsWonWhenEveryLineSumsTo15AndAWrongSwapTurnsTheBrokenLinesRed()
    {
        Start(() => Sum15Scene(g => Make<Sum15MinigameControlLogicOrder>(o => { o.Sum15MinigameComp = g; o.Sum15Action = Sum15MinigameActionEnum.ObjectClick; })));
        // In the starting square every row sums to 15 (7+2+6, 9+5+1, 4+3+8), but the first column
        // gives 7+9+4 = 20, so I1 starts green and I3 red.
        Assert.Equal(Color.green, Live<PlaneObjectVisual>("I1").TintColor);
        Assert.Equal(Color.red, Live<PlaneObjectVisual>("I3").TintColor);
        // Swapping cells 3 and 6 exchanges the 9 and the 4; the second row becomes 4+5+1 = 10, so
        // I1 turns red and S3 now stands on cell 6.
        ClickCell(3);
        ClickCell(6);
        Host.Frames(10, Dt);
        Assert.Equal(Color.red, Live<PlaneObjectVisual>("I1").TintColor);
        Assert.Equal(Cell(6), Live<PlaneObjectVisual>("S3").LayerComponentCoord);
        Assert.DoesNotContain(Ended, Host.Log);
        // Swapping 3 and 6 again restores the start, and swapping cells 0 and 1 then gives 2 7 6 /
        // 9 5 1 / 4 3 8, where every row, column and diagonal sums to 15.
        foreach (int[] swap in new[] { new[] { 3, 6 }, new[] { 0, 1 } })
        {
            ClickCell(swap[0]);
            ClickCell(swap[1]);
            Host.Frames(10, Dt);
        }
        for (int k = 0; k < 8; k++) Assert.Equal(Color.green, Live<PlaneObjectVisual>("I" + k).TintColor);
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void SumItemsOrderPlaysTheSameSquareAndAFixedStoneIsNoSwapTarget()
    {
        // The trailing 4 makes the centre stone the one that cannot be moved.
        Start(() => Sum15Scene(g => Make<SumItemsMinigameControlLogicOrder>(o => { o.SumItemsMinigameComp = g; o.SumItemsAction = SumItemsMinigameActionEnum.ObjectClick; }), 4));
        ClickCell(0);
        ClickCell(4);
        // The click on the fixed centre stone neither replaces the selection of cell 0 nor starts
        // a swap.
        Assert.Equal(0, Logic<Sum15MinigameComponentLogic>().FirstIndexSelected);
        Assert.False(Logic<Sum15MinigameComponentLogic>().StonesAreMoving);
        // Cell 1 is a valid target, so stones 0 and 1 swap and the square becomes magic, which
        // ends the game.
        ClickCell(1);
        Host.Frames(10, Dt);
        Assert.Equal(Cell(0), Live<PlaneObjectVisual>("S1").LayerComponentCoord);
        Assert.Contains(Ended, Host.Log);
    }

    /// <summary>Slots A-D at x 300, 500, 800, 1000 (A and B swap with each other, so do C and D), holding the stones named
    /// in start; stone s is the visual "Vs" (moving copy "Ms") running the order. The end layout is x y z w.</summary>
    private static void SwapScene(string[] start, Func<SwapSequenceMinigameComponent, BaseGUILogicOrder> order, Func<SwapSequenceMinigameComponent, BaseLayerComponent> extra = null)
    {
        SwapSequenceMinigameComponent game = Minigame<SwapSequenceMinigameComponent>();
        SwapSequenceMinigameComponentLogic logic = (SwapSequenceMinigameComponentLogic)game.ArchitectureComponentLogic;
        List<BaseLayerComponent> pieces = new List<BaseLayerComponent>();
        // Index i of these arrays describes slot i: A swaps with B and C with D, and final names
        // the stone each slot must end up holding.
        string[] slots = { "A", "B", "C", "D" }, partners = { "B", "A", "D", "C" }, final = { "x", "y", "z", "w" };
        for (int i = 0; i < 4; i++)
        {
            float x = SlotX[i];
            // Visuals are named after the stone they carry (Vy, My), not after the slot, so a test
            // can follow a stone as it moves between slots.
            PlaneObjectVisual stone = Piece("V" + start[i], x, 300), moving = Piece("M" + start[i], x, 300, false);
            OnClick(stone, order(game));
            logic.StartingStateSlots.Add(new SwapSequenceSlotDescriptor { slotID = slots[i], swapWithSlotID = partners[i], currentObjectID = start[i], finalObejctID = final[i] });
            logic.StartingStateObjects.Add(new SwapSequenceObjDescriptor { objectID = start[i], objectPrefab = stone, movingObjectPrefab = moving });
            pieces.Add(stone);
            pieces.Add(moving);
        }
        if (extra != null) pieces.Add(extra(game));
        logic.StoneAnimationTime = 0.3f;
        Scene(game, pieces.ToArray());
    }

    private static readonly float[] SlotX = { 300, 500, 800, 1000 };

    /// <summary>
    /// Reads the current state in list order, which the tests compare against layouts written from
    /// slot A to slot D.
    /// </summary>
    private static string[] Slots() { return Logic<SwapSequenceMinigameComponentLogic>().CurrentState.ConvertAll(s => s.currentObjectID).ToArray(); }

    [Fact]
    public void SwapSequenceIsWonWhenEverySlotHoldsItsFinalStoneAfterASwapOutAndBack()
    {
        Start(() => SwapScene(new[] { "y", "x", "z", "w" },
            g => Make<SwapSequenceControlLogicOrders>(o => { o.SwapSeqComponent = g; o.SwapSeqAction = SwapSequenceAnimationActionEnum.ObjectClick; })));
        // One click on slot C swaps it with its partner D: y x z w becomes y x w z, and stone z
        // moves to D's x of 1000.
        ClickAt(SlotX[2], 300);
        Host.Frames(10, Dt);
        Assert.Equal(new[] { "y", "x", "w", "z" }, Slots());
        Assert.Equal(new Vector2(SlotX[3], 300), Live<PlaneObjectVisual>("Vz").LayerComponentCoord);
        Assert.DoesNotContain(Ended, Host.Log);
        // Clicking C swaps z and w back, then clicking A swaps y and x, giving the final x y z w.
        foreach (float x in new[] { SlotX[2], SlotX[0] })
        {
            ClickAt(x, 300);
            Host.Frames(10, Dt);
        }
        Assert.Equal(new[] { "x", "y", "z", "w" }, Slots());
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void SwapStonesOrderSwapsIgnoresAClickWhileStonesMoveAndTheSkipOrderEndsTheGame()
    {
        // A and B start swapped while C and D start wrong too; the extra piece is a skip button at
        // (640, 600) that runs the skip order.
        Start(() => SwapScene(new[] { "y", "x", "w", "z" }, g => Make<SwapStonesControlLogicOrder>(o => o.SwapStonesComponent = g), g =>
        {
            PlaneObjectVisual skip = Piece("Skip", 640, 600);
            OnClick(skip, Make<SwapStonesSkipLogicOrder>(o => o.SwapStonesComponent = g));
            return skip;
        }));
        ClickAt(SlotX[0], 300);
        // The click on slot C comes straight after the A click, with no frames run between, while
        // A's stones are still moving, so only A and B change.
        ClickAt(SlotX[2], 300);
        Host.Frames(10, Dt);
        Assert.Equal(new[] { "x", "y", "w", "z" }, Slots());
        Assert.DoesNotContain(Ended, Host.Log);
        // The skip order ends the game at once, with no frames run after the click.
        ClickAt(640, 600);
        Assert.Contains(Ended, Host.Log);
    }
}

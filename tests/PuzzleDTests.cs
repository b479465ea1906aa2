// Puzzle minigames, fourth part (SimpleSequence, SoundSequence, Pipes, PickLock, Padlock, Tokkens), each won
// through its control order from the pieces' click graphs; the scenes come from PuzzleAScene (PuzzleATests.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static SceneBuilder;
using static PuzzleAScene;

/// <summary>
/// Each test builds its scene in Start and plays it with host clicks; Host.Frames(10, Dt) lets
/// animations finish before lights, rotations or positions are checked, and Ended in the host log
/// marks a win.
/// </summary>
public class PuzzleDTests : GameTest
{
    /// <summary>Segment buttons B0.. at x 300, 600, 900 (y 300) in their sequence order, each running the order, with
    /// the indicators L0.. above them; the minigame prints its reset signal.</summary>
    private static T SequenceScene<T>(int count, Func<T, BaseGUILogicOrder> order, params BaseLayerComponent[] extra) where T : BaseMinigameGameComponent
    {
        T game = Minigame<T>();
        // The logic is cast to SimpleSequenceMinigameComponentLogic whatever T is, so T's logic
        // must be that type or derive from it, or the cast throws InvalidCastException.
        SimpleSequenceMinigameComponentLogic logic = (SimpleSequenceMinigameComponentLogic)game.ArchitectureComponentLogic;
        // The extra pieces come first in the scene's list, ahead of the buttons and lights.
        List<BaseLayerComponent> pieces = new List<BaseLayerComponent>(extra);
        for (int i = 0; i < count; i++)
        {
            PlaneObjectVisual button = Piece("B" + i, 300 + 300 * i, 300), light = Piece("L" + i, 300 + 300 * i, 150, false);
            OnClick(button, order(game));
            // SequenceOrder equals the index, so the solution is B0, B1, B2 from left to right.
            logic.SequenceSegments.Add(new SimpleSeqWithMixMinigameDescriptor { ID = "B" + i, ButtonObject = button, ControllObject = light, SequenceOrder = i });
            pieces.Add(button);
            pieces.Add(light);
        }
        PrintSignal(game, "resetSignal");
        Scene(game, pieces.ToArray());
        return game;
    }

    /// <summary>
    /// Uses the same x formula as the scene, so button b is clicked at 300 + 300 * b, for example x
    /// 900 for b = 2.
    /// </summary>
    private static void ClickButtons(params int[] buttons) { foreach (int b in buttons) ClickAt(300 + 300 * b, 300); }

    /// <summary>
    /// These tests read an indicator as dark at alpha 0 and lit at alpha 1.
    /// </summary>
    private static float Alpha(string id) { return Live<PlaneObjectVisual>(id).PlaneObjectAlpha; }

    [Fact]
    public void SimpleSequenceIsWonInSequenceOrderAndAWrongSegmentResetsIt()
    {
        Start(() => SequenceScene<SimpleSequenceMinigameComponent>(3, g => Make<SimpleSequenceMinigameControlLogicOrder>(o => { o.SimpleSequenceMinigameComp = g; o.SimpleSequenceAction = SimpleSequenceMinigameActionEnum.SequenceSegmentClick; })));
        Assert.Equal(0f, Alpha("L0"));
        ClickButtons(0);
        Host.Frames(10, Dt);
        Assert.Equal(1f, Alpha("L0"));
        // B2 right after B0 skips B1, so the sequence resets: L0 goes dark again and the reset
        // signal is printed.
        ClickButtons(2);
        Host.Frames(10, Dt);
        Assert.Equal(0f, Alpha("L0"));
        Assert.Contains("Puzzle: resetSignal", Host.Log);
        Assert.DoesNotContain(Ended, Host.Log);
        ClickButtons(0, 1, 2);
        Host.Frames(10, Dt);
        Assert.Equal(1f, Alpha("L2"));
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void SoundSequencePlaysEachClickedSegmentsSoundAlsoWhenTheClickResetsIt()
    {
        Start(() =>
        {
            SoundSequenceMinigameComponent game = SequenceScene<SoundSequenceMinigameComponent>(2, g => Make<SoundSequenceMinigameControlLogicOrder>(o => { o.SoundSequenceMinigameComp = g; o.SoundSequenceAction = SoundSequenceMinigameActionEnum.SequenceSegmentClick; }));
            SoundSequenceMinigameComponentLogic logic = (SoundSequenceMinigameComponentLogic)game.ArchitectureComponentLogic;
            GameObject go = new GameObject("AudioManager");
            // The manager is filled while its GameObject is inactive and switched on last; Unity
            // runs Awake of a component added to an inactive object only on activation, so it
            // starts with its audio object and category already set.
            go.SetActive(false);
            AudioManager audio = go.AddComponent<AudioManager>();
            audio.audioObject = Host.NewAsset("AudioObject", typeof(AudioObject)).GetComponent<AudioObject>();
            AudioCategory tones = new AudioCategory(audio) { categoryName = "Tones" };
            for (int i = 0; i < 2; i++)
            {
                // Each clip has 5000 samples on one channel at 1000 Hz, so it lasts 5 seconds.
                tones.AddAudioItem(false, AudioClip.Create("tone" + i, 5000, 1, 1000, false));
                // Each button's segment is tied to the clip of the same index by its item name.
                logic.SegmentSounds.Add(new SoundSequenceMinigameDescriptor { SegmentObject = logic.SequenceSegments[i].ButtonObject, AudioItem = "tone" + i });
            }
            audio.audioCategories = new[] { tones };
            go.SetActive(true);
        });
        // B1 is out of order, yet its tone is expected to play before the sequence resets.
        ClickButtons(1);
        // The playing clip is found by the object name the audio code gives it.
        Assert.NotNull(GameObject.Find("AudioObject: I: tone1 , SI: tone1"));
        Assert.Null(GameObject.Find("AudioObject: I: tone0 , SI: tone0"));
        Assert.Contains("Puzzle: resetSignal", Host.Log);
        // With only two segments, B0 then B1 wins, and B0's tone plays this time.
        ClickButtons(0, 1);
        Assert.NotNull(GameObject.Find("AudioObject: I: tone0 , SI: tone0"));
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void PipesIsWonWhenEveryPipeStandsAtItsAngleAndAClickOnATurningPipeIsIgnored()
    {
        Start(() =>
        {
            PipesMinigameComponent game = Minigame<PipesMinigameComponent>();
            PipesMinigameComponentLogic logic = (PipesMinigameComponentLogic)game.ArchitectureComponentLogic;
            PlaneObjectVisual p0 = Piece("P0", 300, 300), p1 = Piece("P1", 600, 300);
            // P1 starts a quarter turn away from its solved 0 degrees.
            p1.LayeComponentRotation = 90f;
            foreach (PlaneObjectVisual pipe in new[] { p0, p1 })
                OnClick(pipe, Make<PipesMinigameControlLogicOrder>(o => { o.PipesMinigameComp = game; o.PipesAction = PipesMinigameActionEnum.ObjectClick; }));
            logic.Pipes.Add(new PipesMinigameDescriptor { Pipe = p0, SolvedRotation = 270f });
            logic.Pipes.Add(new PipesMinigameDescriptor { Pipe = p1, SolvedRotation = 0f });
            logic.AnimationTime = 0.3f;
            Scene(game, p0, p1);
        });
        // The second click arrives with no frames run after the first, while P0 is still turning,
        // and is expected to be ignored, so one click alone has to bring P0 to 270.
        ClickAt(300, 300);
        ClickAt(300, 300);
        Host.Frames(10, Dt);
        Assert.Equal(270f, Live<PlaneObjectVisual>("P0").LayeComponentRotation);
        Assert.DoesNotContain(Ended, Host.Log);
        // The win is not reported at the click; it comes only once P1's turn has run over the
        // following frames and P1 stands at 0.
        ClickAt(600, 300);
        Assert.DoesNotContain(Ended, Host.Log);
        Host.Frames(10, Dt);
        Assert.Equal(0f, Live<PlaneObjectVisual>("P1").LayeComponentRotation);
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void PickLockIsWonInPickingOrderAndAClickOnAPushedCylinderDropsThemAll()
    {
        Start(() => SequenceScene<PickLockGameComponent>(3, g => Make<PickLockMinigameControlLogicOrder>(o => { o.PickLockMinigameComp = g; o.PickLockAction = PickLockObjectActionEnum.CylinderClick; })));
        // B0 and B1 are picked in order, then B0 is clicked while already pushed, which drops both
        // pushed cylinders and prints the reset signal.
        ClickButtons(0, 1);
        ClickButtons(0);
        Host.Frames(10, Dt);
        Assert.Equal(0f, Alpha("L0"));
        Assert.Equal(0f, Alpha("L1"));
        Assert.Contains("Puzzle: resetSignal", Host.Log);
        // No frames run before the check, so the win follows straight from the third correct
        // click.
        ClickButtons(0, 1, 2);
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void PadlockIsWonWhenEveryItemShowsItsCodeStateAndAnIndexWithoutItemIsIgnored()
    {
        Start(() =>
        {
            PadlockGameComponent game = Minigame<PadlockGameComponent>();
            PadlockComponentLogic logic = (PadlockComponentLogic)game.ArchitectureComponentLogic;
            List<BaseLayerComponent> pieces = new List<BaseLayerComponent>();
            // Item i starts in state start[i] and is solved one state further on, modulo 3: item 0
            // goes from 0 to 1 and item 1 wraps from 2 to 0.
            int[] start = { 0, 2 };
            for (int i = 0; i < 3; i++)
            {
                PlaneObjectVisual key = Piece("K" + i, 300 + 300 * i, 500);
                // Key i runs the padlock action with value i; only two items are added, so K2's
                // action has no item behind it.
                PadlockActionEnum action = (PadlockActionEnum)i;
                OnClick(key, Make<PadlockControlLogicOrder>(o => { o.PadlockGameComponent = game; o.PadlockAction = action; }));
                pieces.Add(key);
                if (i == 2) continue;
                PadlockItemDescriptor item = new PadlockItemDescriptor { CurrentState = start[i], CodeState = (start[i] + 1) % 3 };
                // Each item has one object per state, named I{i}S{s} and stacked at one spot; the
                // object at full alpha shows the item's current state.
                for (int s = 0; s < 3; s++) item.StateObjects.Add(Piece("I" + i + "S" + s, 300 + 300 * i, 300, false));
                pieces.AddRange(item.StateObjects);
                logic.Items.Add(item);
            }
            logic.ItemAnimationTime = 0.2f;
            Scene(game, pieces.ToArray());
        });
        // Item 1 starts in state 2, so its state-0 object is invisible.
        Assert.Equal(0f, Alpha("I1S0"));
        // K2 first, which must change nothing and log no exception; then K0 moves item 0 to its
        // code state, but item 1 is still wrong, so the game goes on.
        ClickAt(900, 500);
        ClickAt(300, 500);
        Assert.DoesNotContain(Ended, Host.Log);
        ClickAt(600, 500);
        Host.Frames(10, Dt);
        // After K1, item 1 wraps from 2 to 0, so each item shows only its code state: I0S1 and
        // I1S0.
        Assert.Equal(new[] { 0f, 1f, 0f, 1f, 0f, 0f }, Array.ConvertAll(new[] { "I0S0", "I0S1", "I0S2", "I1S0", "I1S1", "I1S2" }, Alpha));
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
        Assert.Contains(Ended, Host.Log);
    }

    [Fact]
    public void TokkensIsWonByMovingTheSelectedTokenOntoAnEmptyPlaceAndAnEmptyPlaceAloneDoesNothing()
    {
        Start(() =>
        {
            TokkensMinigameComponent game = Minigame<TokkensMinigameComponent>();
            TokkensMinigameComponentLogic logic = (TokkensMinigameComponentLogic)game.ArchitectureComponentLogic;
            PlaneObjectVisual[] places = { Piece("P0", 300, 300), Piece("P1", 600, 300), Piece("P2", 900, 300) };
            PlaneObjectVisual gold = Piece("Gold", 300, 300), silver = Piece("Silver", 900, 300);
            // Places and tokens all run the same order, so a click where a token lies over its
            // place, as at (300, 300), runs that order either way.
            foreach (PlaneObjectVisual piece in new[] { places[0], places[1], places[2], gold, silver })
                OnClick(piece, Make<TokkensMinigameControlLogicOrder>(o => { o.TokkensMinigameComp = game; o.TokkensAction = TokkensMinigameActionEnum.ObjectClick; }));
            logic.Places.Add(new TokkensMinigameDescriptor { Place = places[0], Token = gold, Value = TokkensMinigameObjectValueEnum.Gold, FinalValue = TokkensMinigameObjectValueEnum.Empty });
            // P1 starts empty and must end with the gold token; P0 must end empty, and the silver
            // token already stands on its final place P2.
            logic.Places.Add(new TokkensMinigameDescriptor { Place = places[1], Value = TokkensMinigameObjectValueEnum.Empty, FinalValue = TokkensMinigameObjectValueEnum.Gold });
            logic.Places.Add(new TokkensMinigameDescriptor { Place = places[2], Token = silver, Value = TokkensMinigameObjectValueEnum.Silver, FinalValue = TokkensMinigameObjectValueEnum.Silver });
            logic.AnimationTime = 0.2f;
            Scene(game, places[0], places[1], places[2], gold, silver);
        });
        // Clicking the empty place with no token selected leaves both tokens where they are.
        ClickAt(600, 300);
        Host.Frames(10, Dt);
        Assert.Equal(new Vector2(300, 300), Live<PlaneObjectVisual>("Gold").LayerComponentCoord);
        Assert.Equal(new Vector2(900, 300), Live<PlaneObjectVisual>("Silver").LayerComponentCoord);
        // Selecting the gold token and then the empty P1 moves it there, which meets every
        // FinalValue and ends the game.
        ClickAt(300, 300);
        ClickAt(600, 300);
        Host.Frames(10, Dt);
        Assert.Equal(new Vector2(600, 300), Live<PlaneObjectVisual>("Gold").LayerComponentCoord);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
        Assert.Contains(Ended, Host.Log);
    }
}

// The hidden-object minigames (HOB, HOBPairs, HOBAnd4Items, PreHOB, FAP) played from scenes built in code:
// a click on a scene object runs its graph, whose control order drives the minigame; each minigame component
// prints "<id>: minigameEnded" when its end signal reaches its graph.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneBuilder;
using static HobScene;

public class HobTests : GameTest
{
    /// <summary>
    /// WorldToScreenPoint turns the live object's world position into the pixel Click expects, so a
    /// test can click wherever a builder placed an object.
    /// </summary>
    private static Vector3 ScreenPoint(string id)
    {
        return GameVisualisationManager.Instance.ManagerCamera.camera.WorldToScreenPoint(Live<PlaneObject>(id).transform.position);
    }

    /// <summary>Clicks each object at its centre, a few frames apart (slower than the rapid-click limit).</summary>
    private static void ClickOn(params string[] ids)
    {
        foreach (string id in ids)
        {
            Vector3 s = ScreenPoint(id);
            // At a Dt of 1/30 s, 4 frames put about 0.13 s before each click.
            Host.Frames(4, Dt);
            Host.Click(s.x, s.y, Dt);
        }
    }

    /// <summary>
    /// The frame count is rounded up, so at least the given time passes; 0.5 s is 15 frames.
    /// </summary>
    private static void Wait(float seconds) { Host.Frames((int)Math.Ceiling(seconds / Dt), Dt); }

    /// <summary>Quits (the visible objects save their data) and loads the scene again.</summary>
    private static void Reload()
    {
        // Quitting first writes the saved data that the reloaded scene reads. Loading "Test" runs
        // the builder that Start registered under that name again.
        Host.Quit();
        Application.LoadLevel("Test");
        Host.Frames(3, Dt);
    }

    /// <summary>Where the hint particles shown so far are headed.</summary>
    private static List<Vector3> HintParticles()
    {
        // Each particle's ending position is where a hint points.
        return GlobalParticleManager.Instance.GlobalParticlesList.Select(p => p.particle.EndingPosition).ToList();
    }

    private static T Logic<T>(string id) where T : ArchitectureComponentLogic
    {
        BaseGameComponent component;
        ComponentManager.RetrieveBaseGameComponent(id, out component);
        // This is a direct cast, so asking for the wrong logic type throws instead of returning
        // null.
        return (T)component.ArchitectureComponentLogic;
    }

    /// <summary>
    /// An object counts as shown only when it is both not hidden and still enabled.
    /// </summary>
    private static bool Shown(string id) { PlaneObject po = Live<PlaneObject>(id); return !po.PlaneObjectHidden && po.PlaneObjectEnabled; }

    private void Ended(string minigame, bool ended = true)
    {
        // Exact lines are counted, so a second minigameEnded fails the check. Any logged exception
        // also fails every call.
        Assert.Equal(ended ? 1 : 0, Host.Log.Count(l => l == minigame + ": minigameEnded"));
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    // ---- HOB ----

    [Fact]
    public void HobIsWonByFindingEveryItemOnTheList()
    {
        Start(BuildHob);
        Assert.Equal("KEY_A", Live<PlaneTextObject>("Slot0").Text);
        Assert.True(Live<PlaneTextObject>("Slot0").TextAsKey);
        // A and B are Plain, with no collision of their own, so this click reaching A shows the
        // Hob has turned their collision on.
        ClickOn("A");
        Assert.Contains("A: collected", Host.Log);
        // A found item is disabled, and its cross-out for slot 0 turns fully opaque while B's
        // cross-out stays at 0.
        Assert.False(Live<PlaneObject>("A").PlaneObjectEnabled);
        Assert.Equal(1f, Live<PlaneObjectVisual>("Cross0").PlaneObjectAlpha);
        Assert.Equal(0f, Live<PlaneObjectVisual>("Cross1").PlaneObjectAlpha);
        Ended("Hob", false);
        ClickOn("B");
        // B is the last required item, so this click ends the Hob exactly once.
        Ended("Hob");
    }

    [Fact]
    public void HobIgnoresAnObjectThatIsNotOnTheList()
    {
        Start(BuildHob);
        // X is clickable from the start, but it has no descriptor, so the collected order takes
        // its S1 branch.
        ClickOn("X");
        Assert.Contains("X: not collected", Host.Log);
        Assert.All(Logic<HOBComponentLogic>("Hob").CurrentItemsDescriptors, d => Assert.False(d.collected));
        Ended("Hob", false);
    }

    [Fact]
    public void HobHintPointsAtAnItemStillToFindAndRechargesAfterTheProfileTime()
    {
        Start(BuildHob);
        // With A already found, B is the only item left, so the single particle heads to B.
        ClickOn("A", "Hint");
        Assert.Equal(new[] { Live<PlaneObject>("B").transform.position }, HintParticles());
        // The hint is now in Used, so the button's state check fails and no second particle
        // appears.
        ClickOn("Hint");
        Assert.Single(HintParticles());
        // One second short of the profile's recharge time the state has not reached Ready. Another
        // 1.1 s takes it past that time.
        Wait(ProfileData.HintRechargeInMinigameNormal - 1f);
        Assert.NotEqual("Ready", HobHintStates.CurrentStateNode.StateID);
        Wait(1.1f);
        Assert.Equal("Ready", HobHintStates.CurrentStateNode.StateID);
    }

    [Fact]
    public void AHobWonWithoutAHintCountsAsAnAchievementInTheNextLevel()
    {
        Start(() =>
        {
            BuildHob();
            // The startHOBMinigame event is reported when the Hob loads, before any hint could be
            // used.
            On(HobLogic.GetComponent<HOBGameComponent>(), Make<ObjectLoadedEventVerifier>(v => { }), Make<AchievementEventLogicOrder>(o => o.AchiEvent = AchievementEventType.startHOBMinigame));
        });
        // Both items are found without touching the hint button.
        ClickOn("A", "B");
        Ended("Hob");
        Host.RegisterScene("Next", () =>
        {
            PlaneTextureObject check = Item("Check", 640, 384);
            On(check, LeftClick(), Make<AchievementCompleteLogicOrder>(o => o.Achievement = AchievementType.completeHOBWithoutHint), Print("complete"));
            // The new room is a plain BaseGameComponent, so it carries no minigame logic.
            Scene(Template<BaseGameComponent>("Room", 1280, 768, 640, 384), new[] { check });
        });
        Application.LoadLevel("Next");
        Host.Frames(3, Dt);
        ClickOn("Check");
        // The print follows the check order in the chain, so "complete" means the achievement
        // counts as done in the new level.
        Assert.Contains("complete", Host.Log);
    }

    [Fact]
    public void HobProgressIsSavedWithTheProfileAndRestored()
    {
        Start(BuildHob);
        ClickOn("A");
        Reload();
        // After the reload A is hidden as well as disabled.
        Assert.True(Live<PlaneObject>("A").PlaneObjectHidden);
        Assert.False(Live<PlaneObject>("A").PlaneObjectEnabled);
        Assert.Equal(1f, Live<PlaneObjectVisual>("Cross0").PlaneObjectAlpha);
        // Only B is left after the restore, so one click ends the Hob.
        ClickOn("B");
        Ended("Hob");
    }

    [Fact]
    public void HobTakesTheRequiredItemsFirstAndFillsTwelveSlotsAtRandom()
    {
        Start(() =>
        {
            BuildHob();
            // Thirteen extra items without itemRequired are inserted at index 0, ahead of A and B.
            // A and B still coming first proves that required items are taken first, whatever
            // their place in the list.
            for (int i = 0; i < 13; i++) HobLogic.HobItemDescriptors.Insert(0, new HOBItemDescriptor { collectingItem = Item("R" + i, 0, 0), itemID = "R" + i, itemTextKey = "KEY_R" });
        });
        List<string> ids = Logic<HOBComponentLogic>("Hob").CurrentItemsDescriptors.Select(d => d.hobItemDesscriptor.itemID).ToList();
        Assert.Equal(12, ids.Count);
        Assert.Equal(new[] { "A", "B" }, ids.Take(2));
        // The twelve slots are A, B and ten distinct R items out of the thirteen.
        Assert.Equal(10, ids.Distinct().Count(id => id.StartsWith("R")));
    }

    // ---- HOBPairs ----

    [Fact]
    public void HobPairsIsWonByMatchingEveryPairThenTakingTheFinalItem()
    {
        Start(BuildPairs);
        // The counter reads matched pairs over the two pair descriptors.
        Assert.Equal("(0/2)", Live<PlaneTextObject>("Count").Text);
        // A1 then A2 matches pair A. This disables both items and obstruction O1, the first in the
        // list, while O2 stays enabled.
        ClickOn("A1", "A2");
        Assert.Equal("(1/2)", Live<PlaneTextObject>("Count").Text);
        Assert.False(Live<PlaneObject>("A1").PlaneObjectEnabled);
        Assert.False(Live<PlaneObject>("O1").PlaneObjectEnabled);
        Assert.True(Live<PlaneObject>("O2").PlaneObjectEnabled);
        // A pair matches in either order. Once every pair is done, the counter shows the final
        // item's text key.
        ClickOn("B2", "B1");
        Assert.Equal("KEY_F", Live<PlaneTextObject>("Count").Text);
        Ended("Pairs", false);
        ClickOn("F");
        Ended("Pairs");
    }

    [Fact]
    public void HobPairsIgnoresTheFinalItemBeforeThePairsAndTheSameItemTwice()
    {
        Start(BuildPairs);
        // Clicking F before any pair is matched takes the S1 branch of AllPairsCollected. Clicking
        // A1 twice matches no pair, yet A1 still pairs with A2 afterwards.
        ClickOn("F", "A1", "A1");
        Assert.Contains("F: pairs remain", Host.Log);
        Assert.True(Shown("F"));
        Assert.Equal("(0/2)", Live<PlaneTextObject>("Count").Text);
        ClickOn("A2");
        Assert.Equal("(1/2)", Live<PlaneTextObject>("Count").Text);
        Ended("Pairs", false);
    }

    [Fact]
    public void HobPairsRestoredKeepsTheMatchedPairsAndTheirObstructionsHidden()
    {
        Start(BuildPairs);
        ClickOn("A1", "A2");
        Reload();
        // The id is passed as the assertion message, so a failure names the object.
        foreach (string id in new[] { "A1", "A2", "O1" }) Assert.True(Live<PlaneObject>(id).PlaneObjectHidden && !Live<PlaneObject>(id).PlaneObjectEnabled, id);
        Assert.True(Shown("B1") && Shown("F") && Shown("O2"));
        // B1 is Plain, so its collision being on after the reload shows the restored minigame
        // turned it on again.
        Assert.True(Live<PlaneObject>("B1").CollisionDetection && !Live<PlaneObject>("B1").ClickThrough);
        Assert.Equal("(1/2)", Live<PlaneTextObject>("Count").Text);
    }

    // ---- HOBAnd4Items ----

    [Fact]
    public void HobAnd4ItemsIsWonThroughItsIntroHobOutroAndFinalPhases()
    {
        Start(BuildAnd4);
        for (int i = 0; i < 4; i++)
        {
            // During the intro the hob items of every row are disabled.
            Assert.False(Live<PlaneObject>("H" + i + "a").PlaneObjectEnabled);
            // Each row's scene item Si is taken and then its panel item Ni is clicked, which sends
            // that row's introDone signal.
            ClickOn("S" + i, "N" + i);
        }
        Assert.Equal(4, Host.Log.Count(l => l == "And4: introDone"));
        // The hob items are clicked only after 3.1 s have passed.
        Wait(3.1f);
        for (int i = 0; i < 4; i++) ClickOn("H" + i + "a", "H" + i + "b", "H" + i + "c");
        // Finding all three items of row 3 shows the last of its cross lines.
        Assert.True(Shown("L3c"));
        // The outro starts between 4.9 and 5.1 s after the last hob item: it is absent at 4.9 s
        // and present 0.2 s later.
        Wait(4.9f);
        Assert.DoesNotContain("And4: placingBackPhase", Host.Log);
        Wait(0.2f);
        Assert.Contains("And4: placingBackPhase", Host.Log);
        ClickOn("Q0", "R1");   // another item's place takes nothing
        // Rows 1 to 3 are placed correctly, leaving row 0 as the only one still open.
        for (int i = 1; i < 4; i++) ClickOn("Q" + i, "R" + i);
        Assert.DoesNotContain("And4: lastPhaseEnter", Host.Log);
        // Placing the last open row enters the last phase and shows F.
        ClickOn("Q0", "R0");
        Assert.Contains("And4: lastPhaseEnter", Host.Log);
        Assert.True(Shown("F"));
        Ended("And4", false);
        ClickOn("F");
        Ended("And4");
    }

    [Fact]
    public void HobAnd4ItemsDropsTheItemInHandOnAClickElsewhereAndIgnoresAnEmptyHand()
    {
        Start(BuildAnd4);
        // Taking S0 into the hand hides it in the scene.
        ClickOn("S0");
        Assert.True(Live<PlaneObject>("S0").PlaneObjectHidden);
        // Screen y 60 is below F and its text, where no object lies, so the click lands elsewhere
        // and S0 comes back.
        Host.Click(640, 60, Dt);
        Assert.True(Shown("S0"));
        // With nothing in hand, a click on N0 sends no introDone.
        ClickOn("N0");
        Assert.DoesNotContain("And4: introDone", Host.Log);
        ClickOn("S0", "N0");
        Assert.Contains("And4: introDone", Host.Log);
    }

    // ---- PreHOB ----

    [Fact]
    public void PreHobIsWonByCollectingEveryPartAndPlacingEachBall()
    {
        Start(BuildPreHob);
        Assert.Equal("FIND", Live<PlaneTextObject>("PT0").Text);
        for (int i = 0; i < 5; i++)
        {
            // Two of the three parts are not enough. The third completes the ball, shows W in the
            // panel and switches the panel text to the place key.
            ClickOn("C" + i + "a", "C" + i + "b");
            Assert.False(Shown("W" + i));
            ClickOn("C" + i + "c");
            Assert.True(Shown("W" + i));
            Assert.Equal("PLACE", Live<PlaneTextObject>("PT" + i).Text);
            // Taking the whole ball and clicking its own spot runs PlaceItem and then the Placed
            // state order, whose S0 branch prints.
            ClickOn("W" + i, "PL" + i);
            Assert.Contains("PL" + i + ": placed", Host.Log);
            Assert.Equal("PLACED", Live<PlaneTextObject>("PT" + i).Text);
        }
        Ended("PreHob");
    }

    [Fact]
    public void PreHobIgnoresPlacingABallOnAnotherBallsSpot()
    {
        Start(BuildPreHob);
        // Ball 1 is completed and taken into the hand, then clicked on ball 0's spot. Nothing is
        // placed and the hand is emptied.
        ClickOn("C0a", "C0b", "C0c", "C1a", "C1b", "C1c", "W1", "PL0");
        Assert.DoesNotContain("PL0: placed", Host.Log);
        Assert.Null(Logic<PreHOBComponentLogic>("PreHob").ItemInHand);
        // The right ball on the same spot still places afterwards.
        ClickOn("W0", "PL0");
        Assert.Contains("PL0: placed", Host.Log);
    }

    [Fact]
    public void PreHobSilhouetteOfAWholeBallLightsUpUnderTheMouseAndFadesWhenItLeaves()
    {
        Start(BuildPreHob);
        ClickOn("C0a", "C0b", "C0c");
        // Sil0 sits on PL0 and is click-through, so it takes the mouse enter and leave events
        // without blocking clicks on the spot.
        Vector3 s = ScreenPoint("Sil0");
        Host.SetMouse(s.x, s.y);
        Wait(0.3f);
        // The alpha is compared to three decimals, and 0.3 s is enough for it to reach 1.
        Assert.Equal(1f, Live<PlaneObjectVisual>("Sil0").PlaneObjectAlpha, 3);
        Host.SetMouse(640, 20);
        Wait(0.2f);
        // Moving the mouse to 640, 20 near the bottom edge leaves the silhouette, and 0.2 s later
        // its alpha is 0.
        Assert.Equal(0f, Live<PlaneObjectVisual>("Sil0").PlaneObjectAlpha, 3);
    }

    [Fact]
    public void PreHobHintPointsAtAPartStillToFind()
    {
        Start(BuildPreHob);
        ClickOn("Hint");
        // Single returns the one particle's target and fails if the count is not exactly one.
        Vector3 target = Assert.Single(HintParticles());
        // With nothing collected yet, the hint may point at the first part of any of the five
        // balls.
        Assert.Contains(Enumerable.Range(0, 5), i => Live<PlaneObject>("C" + i + "a").transform.position == target);
    }

    // ---- FAP ----

    [Fact]
    public void FapIsWonByFindingEveryObjectThenPlacingEach()
    {
        Start(BuildFap);
        // CA is an Item, so it is clickable from the start, and the collected order's S0 branch
        // prints.
        ClickOn("CA");
        Assert.Contains("CA: collected", Host.Log);
        ClickOn("CB");
        // Within 5.1 s of the last object being found, the placing phase has begun and shows PA
        // and its spot PLA.
        Wait(5.1f);
        Assert.Contains("Fap: placingPhaseStart", Host.Log);
        Assert.True(Shown("PA") && Shown("PLA"));
        // Taking PA and clicking PLA places A and disables its spot.
        ClickOn("PA", "PLA");
        Assert.False(Live<PlaneObject>("PLA").PlaneObjectEnabled);
        Ended("Fap", false);
        ClickOn("PB", "PLB");
        Ended("Fap");
    }

    [Fact]
    public void FapIgnoresPlacingAnObjectOnAnotherObjectsSpot()
    {
        Start(BuildFap);
        ClickOn("CA", "CB");
        Wait(5.1f);
        // With A in hand, a click on B's spot leaves that spot enabled and empties the hand.
        ClickOn("PA", "PLB");
        Assert.True(Live<PlaneObject>("PLB").PlaneObjectEnabled);
        Assert.Null(Logic<FAPComponentLogic>("Fap").ItemInHand);
        Ended("Fap", false);
    }

    [Fact]
    public void FapHintPointsAtAnObjectStillToFind()
    {
        Start(BuildFap);
        // With A found, only B is left, so the hint heads to CB.
        ClickOn("CA", "Hint");
        Assert.Equal(new[] { Live<PlaneObject>("CB").transform.position }, HintParticles());
    }
}

/// <summary>The scenes the hidden-object tests play; objects are centred at x, y from the screen's top-left.</summary>
public static class HobScene
{
    /// <summary>
    /// This is kept static so a test's builder lambda can reach the Hob's logic after calling
    /// BuildHob.
    /// </summary>
    public static HOBComponentLogic HobLogic;
    /// <summary>
    /// BuildHob and BuildPreHob set these so tests can read the hint state. BuildFap keeps its hint
    /// graph local.
    /// </summary>
    public static StateGraph HobHintStates, PreHobHintStates;

    /// <summary>A clickable plane texture object.</summary>
    public static PlaneTextureObject Item(string id, float x, float y)
    {
        // The item is 60 by 60 with collision on and click-through off, so it catches clicks and
        // blocks whatever is behind it.
        PlaneTextureObject item = Template<PlaneTextureObject>(id, 60, 60, x, y);
        item.CollisionDetection = true;
        item.ClickThrough = false;
        return item;
    }

    /// <summary>A plane texture object that gets clicks only once its minigame turns its collision detection on.</summary>
    public static PlaneTextureObject Plain(string id, float x, float y) { return Template<PlaneTextureObject>(id, 60, 60, x, y); }

    public static PlaneTextObject Text(string id, float x, float y) { return Template<PlaneTextObject>(id, 80, 30, x, y); }

    public static void Then(LogicOrderGraphNode[] chain, NodeSlotsFlags slot, string message)
    {
        // A print is linked to the given slot of the chain's last order, whose branch the tests
        // check.
        LogicOrderGraphNode last = chain[chain.Length - 1];
        LogicGraph graph = (LogicGraph)last.GraphReference;
        Link(graph, last, slot, Order(graph, Print(message)));
    }

    /// <summary>The hint states: Charged (first) - Used - Ready - Charged.</summary>
    public static StateGraph HintStates()
    {
        StateGraph graph = ScriptableObject.CreateInstance<StateGraph>();
        // The nodes are added as Charged, Used, Ready, the index order HintButton and the builders
        // read back from NodesList.
        StateGraphNode[] nodes = new[] { "Charged", "Used", "Ready" }.Select(id => Make<StateGraphNode>(n => n.StateID = id)).ToArray();
        foreach (StateGraphNode node in nodes) graph.AddGraphNode(node);
        graph.InitStateID = "Charged";
        for (int i = 0; i < 3; i++)
        {
            StateGraphEdge edge = ScriptableObject.CreateInstance<StateGraphEdge>();
            // Edge i runs from node i to node (i + 1) % 3 on slot S0: Charged to Used, Used to
            // Ready, and Ready at i = 2 back to Charged.
            edge.EdgeSetup(nodes[i], false, NodeSlotsFlags.S0, nodes[(i + 1) % 3], true, NodeSlotsFlags.S0);
            graph.AddGraphEdge(edge);
        }
        return graph;
    }

    /// <summary>The hint button: a click while charged uses the hint, then runs the minigame's hint order.</summary>
    public static PlaneTextureObject HintButton(StateGraph states, BaseGUILogicOrder hintOrder)
    {
        PlaneTextureObject button = Item("Hint", 1200, 700);
        // Indices 0 and 1 are Charged and Used, by the order in which HintStates added them.
        StateGraphNode charged = (StateGraphNode)states.NodesList[0], used = (StateGraphNode)states.NodesList[1];
        // The Charged check comes first, so while the hint is Used or Ready the chain stops before
        // the move and the hint order.
        On(button, LeftClick(),
            Make<StateGraphCheckStateLogicOrder>(o => { o.SelectedStateGraph = states; o.StateGraphNode = charged; }),
            Make<MoveStateLogicOrder>(o => { o.SelectedStateGraph = states; o.StateGraphNode = used; }),
            hintOrder);
        return button;
    }

    /// <summary>The minigame component holds one full-screen plane with the objects, under a part and the game; it
    /// prints its signals. The particle manager knows the "hint" particle.</summary>
    public static void Scene(BaseGameComponent minigame, IEnumerable<BaseLayerComponent> objects)
    {
        // Each of the five minigame signals is printed as "<id>: <signal>" from the minigame's own
        // graph. These are the lines the tests count.
        foreach (string signal in new[] { "minigameEnded", "introDone", "placingBackPhase", "lastPhaseEnter", "placingPhaseStart" })
            On(minigame, Signal(signal), Print(minigame.ArchitectureComponentID + ": " + signal));
        // The plane is added under the minigame component itself, so that component holds the
        // objects directly.
        AddChild(minigame, Template<BaseGamePlane>("Plane", 1280, 768, 640, 384, objects.ToArray()));
        BaseGamePart part = Template<BaseGamePart>("Part", 1280, 768, 640, 384, minigame);
        Managers(Template<BaseGame>("Game", 1280, 768, 640, 384, part));
        GameObject particle = Host.NewAsset("HintParticle", typeof(GlobalParticleWrap), typeof(ParticleSystem));
        // The particle asset carries both a wrap and a ParticleSystem, and the wrap is pointed at
        // that system.
        particle.GetComponent<GlobalParticleWrap>().ParticleSystem = particle.GetComponent<ParticleSystem>();
        // The particle is registered under the id "hint", which every builder sets as its
        // HintParticleID.
        new GameObject("GlobalParticleManager").AddComponent<GlobalParticleManager>().GlobalParticlesDescriptors.Add(
            new GlobalParticleDescriptor { globalParticleID = "hint", globalParticle = particle.GetComponent<GlobalParticleWrap>() });
    }

    /// <summary>HOB: required items A and B with list slots and cross-outs, X not on the list, the hint button.</summary>
    public static void BuildHob()
    {
        HOBGameComponent hob = Template<HOBGameComponent>("Hob", 1280, 768, 640, 384);
        // The logic is stored in HobLogic before any items are made, so test lambdas can extend
        // the same object.
        HobLogic = (HOBComponentLogic)hob.ArchitectureComponentLogic;
        HobHintStates = HintStates();
        HobLogic.HintStateGraph = HobHintStates;
        // Indices 0 and 2 are Charged and Ready, by HintStates' order.
        HobLogic.HintChargedStateNode = (StateGraphNode)HobHintStates.NodesList[0];
        HobLogic.HintReadyForChargedStateNode = (StateGraphNode)HobHintStates.NodesList[2];
        HobLogic.HintParticleID = "hint";
        // The hint button is the first object in the list.
        List<BaseLayerComponent> objects = new List<BaseLayerComponent> { HintButton(HobHintStates, Make<HobHintClickLogicOrder>(o => o.HobGameComponent = hob)) };
        string[] ids = { "A", "B", "X" };
        for (int i = 0; i < ids.Length; i++)
        {
            // A at x 200 and B at 500 are Plain and clickable only once the Hob turns them on. X
            // is an Item at 800, clickable from the start.
            PlaneTextureObject item = ids[i] == "X" ? Item(ids[i], 800, 300) : Plain(ids[i], 200 + 300 * i, 300);
            // The collect order runs first. The collected order then branches to S0 or S1, and
            // Then attaches the prints to those slots.
            var click = On(item, LeftClick(),
                Make<HobObjectLogicOrder>(o => { o.HobGameComponent = hob; o.ObjectAction = HOBObjectActionEnum.CollectItem; }),
                Make<HobObjectCollectedLogicOrder>(o => { o.HobGameComponent = hob; o.CollectingItem = item; }));
            Then(click, NodeSlotsFlags.S0, ids[i] + ": collected");
            Then(click, NodeSlotsFlags.S1, ids[i] + ": not collected");
            objects.Add(item);
            // X gets the click graph but no descriptor, slot or cross-out.
            if (ids[i] == "X") continue;
            HobLogic.HobItemDescriptors.Add(new HOBItemDescriptor { collectingItem = item, itemID = ids[i], itemTextKey = "KEY_" + ids[i], itemRequired = true });
            // A slot and its cross-out share a spot, 40 px apart per index: y 650 for A and y 690
            // for B.
            HobLogic.ListTextSlots[i] = Template<PlaneTextObject>("Slot" + i, 200, 30, 200, 650 + 40 * i);
            HobLogic.CrossOutSlots[i] = Template<PlaneObjectVisual>("Cross" + i, 200, 30, 200, 650 + 40 * i);
            objects.Add(HobLogic.ListTextSlots[i]);
            objects.Add(HobLogic.CrossOutSlots[i]);
        }
        Scene(hob, objects);
    }

    /// <summary>HOBPairs: pairs A1/A2 and B1/B2, final item F, obstructions O1 and O2, the pairs counter.</summary>
    public static void BuildPairs()
    {
        HOBPairsGameComponent pairs = Template<HOBPairsGameComponent>("Pairs", 1280, 768, 640, 384);
        HOBPairsComponentLogic logic = (HOBPairsComponentLogic)pairs.ArchitectureComponentLogic;
        Func<HOBPairsObjectActionEnum, HobPairsControlLogicOrder> control = action => Make<HobPairsControlLogicOrder>(o => { o.HOBPairsGameComponent = pairs; o.ObjectAction = action; });
        List<BaseLayerComponent> objects = new List<BaseLayerComponent>();
        foreach (string id in new[] { "A1", "A2", "B1", "B2" })
        {
            // x is 200 + 300 times the objects made so far: A1 at 200, A2 at 500, B1 at 800, B2 at
            // 1100.
            PlaneTextureObject item = Plain(id, 200 + 300 * objects.Count, 300);
            On(item, LeftClick(), control(HOBPairsObjectActionEnum.CollectItem));
            objects.Add(item);
        }
        for (int i = 0; i < 2; i++)
            logic.HobPairsDescriptors.Add(new HOBPairDescriptor { itemID = "AB".Substring(i, 1), firstPairItem = (PlaneTextureObject)objects[2 * i], secondPairItem = (PlaneTextureObject)objects[2 * i + 1] });
        logic.FinalItemPlaneObject = Plain("F", 640, 500);
        // F is collected first, then the chain checks that every pair is done. Its S1 branch
        // prints "pairs remain".
        Then(On(logic.FinalItemPlaneObject, LeftClick(), control(HOBPairsObjectActionEnum.CollectItem), control(HOBPairsObjectActionEnum.AllPairsCollected)), NodeSlotsFlags.S1, "F: pairs remain");
        logic.FinalItemTextKey = "KEY_F";
        logic.PairsCountTextObject = Text("Count", 640, 700);
        // The obstructions line up with the pairs by list position, as the pairs test shows with A
        // and O1.
        logic.ObstructionList = new List<PlaneObjectVisual> { Plain("O1", 200, 100), Plain("O2", 400, 100) };
        objects.AddRange(new BaseLayerComponent[] { logic.FinalItemPlaneObject, logic.PairsCountTextObject, logic.ObstructionList[0], logic.ObstructionList[1] });
        Scene(pairs, objects);
    }

    /// <summary>HOBAnd4Items: per descriptor i (row i) the intro scene item Si and panel item Ni, hob items Hia..c with
    /// texts Tia..c and cross lines Lia..c, the outro panel item Qi and scene spot Ri; the final item F.</summary>
    public static void BuildAnd4()
    {
        HOBAnd4ItemsGameComponent and4 = Template<HOBAnd4ItemsGameComponent>("And4", 1280, 768, 640, 384);
        HOBAnd4ItemsComponentLogic logic = (HOBAnd4ItemsComponentLogic)and4.ArchitectureComponentLogic;
        List<BaseLayerComponent> objects = new List<BaseLayerComponent>();
        // The helper makes a Plain object with a click chain for one action and adds that object
        // to objects itself.
        Func<string, float, float, HOBAnd4ItemsObjectActionEnum, PlaneTextureObject> item = (id, x, y, action) =>
        {
            PlaneTextureObject po = Plain(id, x, y);
            On(po, LeftClick(), Make<HobAnd4ItemsControlLogicOrder>(o => { o.HOBAnd4ItemsGameComp = and4; o.ObjectAction = action; }));
            objects.Add(po);
            return po;
        };
        for (int i = 0; i < 4; i++)
        {
            // Rows are 110 px apart starting at y 100: 100, 210, 320 and 430.
            float y = 100 + 110 * i;
            HOBAnd4ItemsSpecialItemDescriptor d = new HOBAnd4ItemsSpecialItemDescriptor
            {
                itemID = "D" + i, signalWhenFirstPhaseDone = "introDone", firstPhaseItemTexture = new Texture2D(8, 8), secondPhaseItemTexture = new Texture2D(8, 8),
                firstPhaseSceneItem = item("S" + i, 60, y, HOBAnd4ItemsObjectActionEnum.IntroPhaseSceneObjectClick),
                firstPhasePanelItem = item("N" + i, 150, y, HOBAnd4ItemsObjectActionEnum.IntroPhasePanelObjectClick),
                hobItem1Object = item("H" + i + "a", 240, y, HOBAnd4ItemsObjectActionEnum.HOBPhaseObjectClick),
                hobItem2Object = item("H" + i + "b", 330, y, HOBAnd4ItemsObjectActionEnum.HOBPhaseObjectClick),
                hobItem3Object = item("H" + i + "c", 420, y, HOBAnd4ItemsObjectActionEnum.HOBPhaseObjectClick),
                hobItem1Text = Text("T" + i + "a", 510, y), hobItem2Text = Text("T" + i + "b", 600, y), hobItem3Text = Text("T" + i + "c", 690, y),
                hobItem1TextKey = "K", hobItem2TextKey = "K", hobItem3TextKey = "K",
                hobItem1CrossLine = Plain("L" + i + "a", 780, y), hobItem2CrossLine = Plain("L" + i + "b", 870, y), hobItem3CrossLine = Plain("L" + i + "c", 960, y),
                secondPhasePanelItem = item("Q" + i, 1050, y, HOBAnd4ItemsObjectActionEnum.OutroPhasePanelObjectClick),
                secondPhaseSceneItem = item("R" + i, 1140, y, HOBAnd4ItemsObjectActionEnum.OutroPhaseSceneObjectClick),
            };
            // Texts and cross lines are not made by the item helper, so they are added to the
            // scene here.
            objects.AddRange(new BaseLayerComponent[] { d.hobItem1Text, d.hobItem2Text, d.hobItem3Text, d.hobItem1CrossLine, d.hobItem2CrossLine, d.hobItem3CrossLine });
            logic.HobAnd4ItemsDescriptors.Add(d);
        }
        // The final item F sits below the four rows.
        logic.FinalItemObject = item("F", 640, 600, HOBAnd4ItemsObjectActionEnum.FinalItemClick);
        logic.FinalItemTextObject = Text("FT", 640, 670);
        logic.FinalItemTextKey = "KEY_F";
        objects.Add(logic.FinalItemTextObject);
        Scene(and4, objects);
    }

    /// <summary>PreHOB: per ball i (row i) the parts Cia..c, their panel images Pia..c, the whole ball Wi in the panel,
    /// its spot PLi under its silhouette Sili, the panel text PTi and done check Di; the hint button.</summary>
    public static void BuildPreHob()
    {
        PreHOBComponent preHob = Template<PreHOBComponent>("PreHob", 1280, 768, 640, 384);
        PreHOBComponentLogic logic = (PreHOBComponentLogic)preHob.ArchitectureComponentLogic;
        Func<PreHOBObjectActionEnum, PreHobControlLogicOrder> control = action => Make<PreHobControlLogicOrder>(o => { o.PreHOBGameComponent = preHob; o.ObjectAction = action; });
        PreHobHintStates = HintStates();
        logic.HintStateGraph = PreHobHintStates;
        logic.HintChargedStateNode = (StateGraphNode)PreHobHintStates.NodesList[0];
        logic.HintReadyForChargedStateNode = (StateGraphNode)PreHobHintStates.NodesList[2];
        logic.HintParticleID = "hint";
        logic.FindItTextKey = "FIND";
        logic.PlaceItTextKey = "PLACE";
        logic.PlacedTextKey = "PLACED";
        List<BaseLayerComponent> objects = new List<BaseLayerComponent> { HintButton(PreHobHintStates, Make<PreHobHintClickLogicOrder>(o => o.PreHobGameComponent = preHob)) };
        for (int i = 0; i < 5; i++)
        {
            // Rows start at y 80 and step by 110, reaching 520 for ball 4.
            float y = 80 + 110 * i;
            PreHOBItemDescriptor d = new PreHOBItemDescriptor
            {
                itemID = "Ball" + i, itemInHandTexture = new Texture2D(8, 8),
                collectingItem1 = Item("C" + i + "a", 60, y), collectingItem2 = Item("C" + i + "b", 150, y), collectingItem3 = Item("C" + i + "c", 240, y),
                item1InPanel = Plain("P" + i + "a", 360, y), item2InPanel = Plain("P" + i + "b", 440, y), item3InPanel = Plain("P" + i + "c", 520, y),
                wholeItemInPanel = Item("W" + i, 640, y), itemPlaced = Item("PL" + i, 760, y), itemSilhouette = Item("Sil" + i, 760, y),
            };
            // The silhouette shares the spot's place and comes later in the list, so click-through
            // lets clicks on it reach PL below.
            d.itemSilhouette.ClickThrough = true;
            foreach (PlaneTextureObject part in new[] { d.collectingItem1, d.collectingItem2, d.collectingItem3 }) On(part, LeftClick(), control(PreHOBObjectActionEnum.CollectItem));
            On(d.wholeItemInPanel, LeftClick(), control(PreHOBObjectActionEnum.TakeItemIntoHand));
            // The chain runs PlaceItem and then the Placed state order for this spot, whose S0
            // branch prints "PLi: placed".
            Then(On(d.itemPlaced, LeftClick(), control(PreHOBObjectActionEnum.PlaceItem),
                Make<PreHobObjectStateLogicOrder>(o => { o.PreHOBGameComponent = preHob; o.Item = d.itemPlaced; o.ObjectState = PreHOBObjectStateEnum.Placed; })), NodeSlotsFlags.S0, "PL" + i + ": placed");
            // The enter and leave verifiers drive the silhouette's light-up and fade.
            On(d.itemSilhouette, Make<MouseEnterEventVerifier>(v => { }), control(PreHOBObjectActionEnum.SilhouetteEnter));
            On(d.itemSilhouette, Make<MouseLeaveEventVerifier>(v => { }), control(PreHOBObjectActionEnum.SilhouetteExit));
            logic.PreHOBItemDescriptors.Add(d);
            // The panel text and done check for ball i go into index i of the logic's arrays.
            logic.PanelTextSlots[i] = Text("PT" + i, 900, y);
            logic.DoneChecks[i] = Plain("D" + i, 1000, y);
            objects.AddRange(new BaseLayerComponent[] { d.collectingItem1, d.collectingItem2, d.collectingItem3, d.item1InPanel, d.item2InPanel, d.item3InPanel,
                d.wholeItemInPanel, d.itemPlaced, d.itemSilhouette, logic.PanelTextSlots[i], logic.DoneChecks[i] });
        }
        Scene(preHob, objects);
    }

    /// <summary>FAP: objects A and B, each found at CA/CB, shown in the panel as PA/PB and placed on PLA/PLB (under the
    /// silhouettes SA/SB); list slots and cross-outs; the hint button.</summary>
    public static void BuildFap()
    {
        FAPGameComponent fap = Template<FAPGameComponent>("Fap", 1280, 768, 640, 384);
        FAPComponentLogic logic = (FAPComponentLogic)fap.ArchitectureComponentLogic;
        Func<FapObjectActionEnum, FapObjectLogicOrder> control = action => Make<FapObjectLogicOrder>(o => { o.FapGameComponent = fap; o.ObjectAction = action; });
        StateGraph states = HintStates();
        logic.HintStateGraph = states;
        logic.HintChargedStateNode = (StateGraphNode)states.NodesList[0];
        logic.HintReadyForChargedStateNode = (StateGraphNode)states.NodesList[2];
        logic.HintParticleID = "hint";
        List<BaseLayerComponent> objects = new List<BaseLayerComponent> { HintButton(states, Make<FapHintClickLogicOrder>(o => o.FapGameComponent = fap)) };
        // CA is at x 200 and CB at 500. PA and PB sit in the panel at y 650, x 200 and 400. The
        // spots are at 800 and 1000.
        for (int i = 0; i < 2; i++)
        {
            // "AB".Substring(i, 1) gives A for i = 0 and B for i = 1.
            string id = "AB".Substring(i, 1);
            FAPItemDescriptor d = new FAPItemDescriptor
            {
                itemID = id, itemTextKey = "KEY_" + id, itemInHandTexture = new Texture2D(8, 8),
                collectingItem = Item("C" + id, 200 + 300 * i, 200), itemInPanel = Item("P" + id, 200 + 200 * i, 650),
                itemPlaced = Item("PL" + id, 800 + 200 * i, 300), itemSilhouette = Plain("S" + id, 800 + 200 * i, 300),
            };
            // Collecting CA or CB prints on the collected order's S0 branch.
            Then(On(d.collectingItem, LeftClick(), control(FapObjectActionEnum.CollectItem),
                Make<FapObjectCollectedLogicOrder>(o => { o.FapGameComponent = fap; o.CollectingItem = d.collectingItem; })), NodeSlotsFlags.S0, "C" + id + ": collected");
            On(d.itemInPanel, LeftClick(), control(FapObjectActionEnum.TakeItemIntoHand));
            On(d.itemPlaced, LeftClick(), control(FapObjectActionEnum.PlaceItem));
            logic.FapItemDescriptors.Add(d);
            // The list slot and its cross-out share x 640, at y 650 for A and 690 for B.
            logic.ListTextSlots[i] = Text("Slot" + i, 640, 650 + 40 * i);
            logic.CrossOutSlots[i] = Plain("Cross" + i, 640, 650 + 40 * i);
            objects.AddRange(new BaseLayerComponent[] { d.collectingItem, d.itemInPanel, d.itemPlaced, d.itemSilhouette, logic.ListTextSlots[i], logic.CrossOutSlots[i] });
        }
        Scene(fap, objects);
    }
}

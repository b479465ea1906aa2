/*
 * Builds ready-wired LogicGraph assets for common interactions: a zoom-in exit and enter, a scene
 * init trigger, an animation trigger, picking up an item, and a click that moves to another scene.
 * Each public factory creates a named graph and creates event verifiers and logic orders with
 * preset settings. It wraps each of these in a graph node at a fixed editor position, then links
 * the nodes with edges from one node's output slot to another's input slot. Edges are built only
 * after every node they join exists, because each edge is set up with both node references. The
 * private helpers make one kind of object each and drop null or negative input.
 */
using UnityEngine;

public static class LogicGraphTemplates {
	/// <summary>
	/// A null node is ignored, which also covers a failed node creation passed on by the positioned
	/// overloads. Negative coordinates clamp to zero, so (-10, 40) gives a rect at (0, 40) whose
	/// width and height come from the node's PrefferedGUISIze.
	/// </summary>
	private static void ChangeNodePosition(BaseLogicGraphNode graphNode, int x, int y) {
		if (graphNode == null) {
			return; 
		}
		x = Mathf.Max(0, x);
		y = Mathf.Max(0, y);
		graphNode.NodeWinRect = new Rect(x, y, graphNode.PrefferedGUISIze.x, graphNode.PrefferedGUISIze.y);
	}
	/// <summary>
	/// A null or empty signal leaves SignalString at its default; CreateLG_Animations relies on
	/// this by passing string.Empty.
	/// </summary>
	private static SignalEventVerifier Create_New_SignalEventVerifier(string signalString) {
		SignalEventVerifier verifier = ScriptableObject.CreateInstance<SignalEventVerifier>();
		if (!string.IsNullOrEmpty(signalString)) {
			verifier.SignalString = signalString;
		}
		return verifier;
	}
	/// <summary>
	/// With the defaults the verifier accepts only left clicks, from any ID.
	/// </summary>
	private static MouseClickEventVerifier Create_New_MouseClickEventVerifier(
        bool leftClicks = true, bool rightClicks = false, bool middleClicks = false, bool fromAnyID = true) {
		MouseClickEventVerifier verifier = ScriptableObject.CreateInstance<MouseClickEventVerifier>();
		verifier.AcceptFromAnyID = fromAnyID;
		verifier.AcceptLeftClick = leftClicks;
		verifier.AcceptRightClick = rightClicks;
		verifier.AcceptMiddleClick = middleClicks;
		return verifier;
	}
	/// <summary>
	/// A null or empty name leaves GraphName at its default value.
	/// </summary>
	private static LogicGraph Create_New_LogicGraph(string graphName) {
		LogicGraph lg = ScriptableObject.CreateInstance<LogicGraph>();
		if (!string.IsNullOrEmpty(graphName)) {
			lg.GraphName = graphName;
		}
		return lg;
	}
	private static LogicGraphEdge Create_New_LogicGraphEdge(
		BaseLogicGraphNode leftSide, NodeSlotsFlags leftSideOutSlot, BaseLogicGraphNode rightSide, NodeSlotsFlags rightSideInSlot) {
		LogicGraphEdge edge = ScriptableObject.CreateInstance<LogicGraphEdge>();
		// The false and true flags go with the left node's out slot and the right node's in slot,
		// so the edge runs from leftSide to rightSide. The edge is returned only when EdgeSetup
		// accepts the pairing; otherwise the result is null.
		if (edge.EdgeSetup(leftSide, false, leftSideOutSlot, rightSide, true, rightSideInSlot)) {
			return edge;
		}
		return null;
	}
	private static LogicEventVerifierGraphNode Create_New_VerifierNodeAndAttach(BaseGUILogicEventVerifier verifierToAttach) {
		if (verifierToAttach == null) {
			// A null verifier is logged and gives a null node; the positioned overload then hands
			// that null to ChangeNodePosition, which skips it.
			Debug.Log("verifier to atach null retun null"); return null;
		}
		LogicEventVerifierGraphNode node = ScriptableObject.CreateInstance<LogicEventVerifierGraphNode>();
		node.LogicEventVerifier = verifierToAttach;
		return node;
	}
	private static LogicEventVerifierGraphNode Create_New_VerifierNodeAndAttach(BaseGUILogicEventVerifier verifierToAttach, int x, int y) {
		LogicEventVerifierGraphNode node = Create_New_VerifierNodeAndAttach(verifierToAttach);
		ChangeNodePosition(node, x, y);
		return node;
	}
	private static LogicOrderGraphNode Create_New_LOrderNodeAndAttach(BaseGUILogicOrder logicOrderToAttach) {
		// Same as the verifier overload, but a null order returns null without logging.
		if (logicOrderToAttach == null) {
			return null;
		}
		LogicOrderGraphNode node = ScriptableObject.CreateInstance<LogicOrderGraphNode>();
		node.LogicOrder = logicOrderToAttach;
		return node;
	}
	private static LogicOrderGraphNode Create_New_LOrderNodeAndAttach(BaseGUILogicOrder logicOrderToAttach, int x, int y) {
		LogicOrderGraphNode node = Create_New_LOrderNodeAndAttach(logicOrderToAttach);
		ChangeNodePosition(node, x, y);
		return node;
	}
	/// <summary>
	/// Creates simple logic graph zoom in exit. windowXButtonClicked
	/// </summary>
	/// <returns>The LGZ oom in exit.</returns>
	public static LogicGraph CreateLG_ZoomInExit() {
		// Three signal triggers share one chain: move scene, then disable mouse input, then fade
		// alpha, then apply the scene.
		LogicGraph lg = Create_New_LogicGraph("_ZoomInExit");
		SignalEventVerifier v0 = Create_New_SignalEventVerifier("windowXButtonClicked");
		SignalEventVerifier v1 = Create_New_SignalEventVerifier("fullscreenDeadZoneClicked");
		SignalEventVerifier v2 =  Create_New_SignalEventVerifier("zoomInExit");
		MoveSceneLogicOrder mso = ScriptableObject.CreateInstance<MoveSceneLogicOrder>();
		MouseInputSetLogicOrder mis =  ScriptableObject.CreateInstance<MouseInputSetLogicOrder>();
		mis.EnableMouseInput = false;
		ChangeAlphaLogicOrder cao = ScriptableObject.CreateInstance<ChangeAlphaLogicOrder>();
		// The fade lasts 0.5 s, also affects the scene's children, and starts from the current
		// alpha rather than jumping to the curve's start.
		cao.HierarchicalEffectOnSceneChildren = true;
		cao.ChangeDuration = 0.5f;
		cao.InterpolateFromCurrent = true;
		// Unity's AnimationCurve.Linear runs from value 1 at time 0 to value 0 at time 1, so alpha
		// falls evenly to zero.
		cao.AlphaCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);
		ApplySceneLogicOrder aso = ScriptableObject.CreateInstance<ApplySceneLogicOrder>();
		// Both fade durations are zero, so applying the scene adds no fade of its own after the
		// alpha change.
		aso.FadeOutDuration = 0f;
		aso.FadeINDuration = 0f;
		LogicEventVerifierGraphNode node01 = Create_New_VerifierNodeAndAttach(v1, 0 , 20);
		LogicEventVerifierGraphNode node00 = Create_New_VerifierNodeAndAttach(v0, 0 , 170);
		LogicEventVerifierGraphNode node02 = Create_New_VerifierNodeAndAttach(v2, 0 , 320);
		LogicOrderGraphNode node03 = Create_New_LOrderNodeAndAttach(mso, 300, 175);
		LogicOrderGraphNode node04 = Create_New_LOrderNodeAndAttach(mis, 300, 50);
		LogicOrderGraphNode node05 = Create_New_LOrderNodeAndAttach(cao, 600, 50);
		LogicOrderGraphNode node06 = Create_New_LOrderNodeAndAttach(aso, 600, 300);
		// All three verifiers feed the same S0 input of the move node, so any one of the signals
		// starts the whole chain.
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node01, NodeSlotsFlags.S0, node03, NodeSlotsFlags.S0));
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node00, NodeSlotsFlags.S0, node03, NodeSlotsFlags.S0));
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node02, NodeSlotsFlags.S0, node03, NodeSlotsFlags.S0));
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node03, NodeSlotsFlags.S0, node04, NodeSlotsFlags.S0));
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node04, NodeSlotsFlags.S0, node05, NodeSlotsFlags.S0));
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node05, NodeSlotsFlags.S0, node06, NodeSlotsFlags.S0));
		lg.AddGraphNode(node01);
		lg.AddGraphNode(node00);
		lg.AddGraphNode(node02);
		lg.AddGraphNode(node03);
		lg.AddGraphNode(node04);
		lg.AddGraphNode(node05);
		lg.AddGraphNode(node06);
		return lg;
	}
	/// <summary>
	/// Creates the LG scene init.
	/// </summary>
	/// <returns>The LG scene init.</returns>
	public static LogicGraph CreateLG_SceneInit() {
		// This graph holds only a trigger node with no edges, so it fires on the signal but runs
		// no orders until some are added.
		LogicGraph lg = Create_New_LogicGraph("_SceneInit");
		SignalEventVerifier v0 = Create_New_SignalEventVerifier("sceneInit");
		LogicEventVerifierGraphNode node01 = Create_New_VerifierNodeAndAttach(v0, 0, 20);
		lg.AddGraphNode(node01);
		return lg;
	}
	/// <summary>
	/// Creates the LG animations. From empty signal always.
	/// </summary>
	/// <returns>The LG animations.</returns>
	public static LogicGraph CreateLG_Animations() {
		LogicGraph lg = Create_New_LogicGraph("_Animations");
		// string.Empty makes the helper skip the assignment, so the verifier keeps its default
		// signal string.
		SignalEventVerifier v0 = Create_New_SignalEventVerifier(string.Empty);
		LogicEventVerifierGraphNode node01 = Create_New_VerifierNodeAndAttach(v0, 0, 20);
		lg.AddGraphNode(node01);
		return lg;
	}
	/// <summary>
	/// Collecting an item from scene
	/// </summary>
	/// <returns>The LG in scene item collecting.</returns>
	public static LogicGraph CreateLG_InSceneItemCollecting() {
		LogicGraph lg = Create_New_LogicGraph("_Collecting");
		MouseClickEventVerifier v0 = Create_New_MouseClickEventVerifier(true, false, false, true);
		ConditionQueryLogicOrder q0 = ScriptableObject.CreateInstance<ConditionQueryLogicOrder>();
		// A left click from any ID first asks whether the condition is fulfilled, and only the
		// query's S1 output continues the chain.
		q0.ConditionQueryOption = ConditionQueryEnum.IsConditionFulfilled;
		PlaneObjectInteractionLogicOrder basic1 = ScriptableObject.CreateInstance<PlaneObjectInteractionLogicOrder>();
		// The item is neither hidden nor left enabled, then faded out over 0.25 s from full alpha
		// on itself only, since children are not affected.
		basic1.ObjectHidden = false;
		basic1.ObjectEnabled = false;
		ChangeAlphaLogicOrder basic2 = ScriptableObject.CreateInstance<ChangeAlphaLogicOrder>();
		basic2.HierarchicalEffectOnSceneChildren = false;
		basic2.ChangeDuration = 0.25f;
		basic2.InterpolateFromCurrent = false;
		basic2.AlphaCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);
		ConditionSetLogicOrder basic3 = ScriptableObject.CreateInstance<ConditionSetLogicOrder>();
		// After the fade the condition is marked fulfilled and the item is added to the inventory,
		// with a popup shown.
		basic3.MarkAsFulfilled = true;
		AddItemToInventoryLogicOrder basic4 = ScriptableObject.CreateInstance<AddItemToInventoryLogicOrder>();
		basic4.ShowInPopup = true;
		LogicEventVerifierGraphNode node01 = Create_New_VerifierNodeAndAttach(v0, 0, 20);
		LogicOrderGraphNode node02 = Create_New_LOrderNodeAndAttach(q0, 300, 20);
		// Nodes are laid out in two columns, so each step sits beside or below the one before it.
		LogicOrderGraphNode node03 = Create_New_LOrderNodeAndAttach(basic1, 30, 200);
		LogicOrderGraphNode node04 = Create_New_LOrderNodeAndAttach(basic2, 350, 200);
		LogicOrderGraphNode node05 = Create_New_LOrderNodeAndAttach(basic3, 30, 450);
		LogicOrderGraphNode node06 = Create_New_LOrderNodeAndAttach(basic4, 350, 450);
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node01, NodeSlotsFlags.S0, node02, NodeSlotsFlags.S0));
		// This edge leaves the query through S1, not S0, so nothing downstream runs on the query's
		// other output.
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node02, NodeSlotsFlags.S1, node03, NodeSlotsFlags.S0));
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node03, NodeSlotsFlags.S0, node04, NodeSlotsFlags.S0));
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node04, NodeSlotsFlags.S0, node05, NodeSlotsFlags.S0));
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node05, NodeSlotsFlags.S0, node06, NodeSlotsFlags.S0));
		lg.AddGraphNode(node01);
		lg.AddGraphNode(node02);
		lg.AddGraphNode(node03);
		lg.AddGraphNode(node04);
		lg.AddGraphNode(node05);
		lg.AddGraphNode(node06);
		return lg;
	}
	/// <summary>
	/// Creates ZoomInEnter transisiton
	/// </summary>
	/// <returns>The LGZ oom in enter.</returns>
	public static LogicGraph CreateLG_ZoomInEnter() {
		LogicGraph lg = Create_New_LogicGraph("_ZoomInEnter");
		MouseClickEventVerifier v0 = Create_New_MouseClickEventVerifier(true, false, false, true);
		ConditionQueryLogicOrder q0 = ScriptableObject.CreateInstance<ConditionQueryLogicOrder>();
		// As in the collecting graph, a left click is gated by a fulfilled-condition query, and
		// only S1 continues.
		q0.ConditionQueryOption = ConditionQueryEnum.IsConditionFulfilled;
		MoveSceneLogicOrder basic1 = ScriptableObject.CreateInstance<MoveSceneLogicOrder>();
		ApplySceneLogicOrder basic2 = ScriptableObject.CreateInstance<ApplySceneLogicOrder>();
		// Zero fade durations make the scene apply with no fade.
		basic2.FadeOutDuration = 0f;
		basic2.FadeINDuration = 0f;
		PlayAudioLogicOrder basic3 = ScriptableObject.CreateInstance<PlayAudioLogicOrder>();
		basic3.PlayType = PlayAudioTypeEnum.Sound;
		basic3.AudioItem = "view_zoomin";
		LogicEventVerifierGraphNode node01 = Create_New_VerifierNodeAndAttach(v0, 0, 20);
		LogicOrderGraphNode node02 = Create_New_LOrderNodeAndAttach(q0, 300, 20);
		LogicOrderGraphNode node03 = Create_New_LOrderNodeAndAttach(basic1, 250, 200);
		LogicOrderGraphNode node04 = Create_New_LOrderNodeAndAttach(basic2, 600, 200);
		LogicOrderGraphNode node05 = Create_New_LOrderNodeAndAttach(basic3, 600, 400);
        lg.AddGraphEdge(Create_New_LogicGraphEdge(node01, NodeSlotsFlags.S0, node02, NodeSlotsFlags.S0));
        lg.AddGraphEdge(Create_New_LogicGraphEdge(node02, NodeSlotsFlags.S1, node03, NodeSlotsFlags.S0));
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node03, NodeSlotsFlags.S0, node04, NodeSlotsFlags.S0));
		// The move node's S0 output feeds two nodes, so applying the scene and playing the zoom-in
		// sound both follow the move.
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node03, NodeSlotsFlags.S0, node05, NodeSlotsFlags.S0));
		lg.AddGraphNode(node01);
		lg.AddGraphNode(node02);
		lg.AddGraphNode(node03);
		lg.AddGraphNode(node04);
		lg.AddGraphNode(node05);
		return lg;
	}
	/// <summary>
	/// Simple click to go to another scene
	/// </summary>
	/// <returns>The LGM ove to another scene.</returns>
	public static LogicGraph CreateLG_MoveToAnotherScene() {
		LogicGraph lg = Create_New_LogicGraph("_WayToXXX_Click");
		// Unlike the zoom-in enter graph, there is no condition query: any left click moves to the
		// next scene.
		MouseClickEventVerifier v0 = Create_New_MouseClickEventVerifier(true, false, false, true);
		MoveSceneLogicOrder mso = ScriptableObject.CreateInstance<MoveSceneLogicOrder>();
		ApplySceneLogicOrder aso = ScriptableObject.CreateInstance<ApplySceneLogicOrder>();
		// A one-second fade out and a one-second fade in frame the scene change.
		aso.FadeOutDuration = 1f;
		aso.FadeINDuration = 1f;
		PlayAudioLogicOrder pao = ScriptableObject.CreateInstance<PlayAudioLogicOrder>();
		pao.PlayType = PlayAudioTypeEnum.Sound;
		pao.AudioItem = "step_XXX***XXX";
		LogicEventVerifierGraphNode node01 = Create_New_VerifierNodeAndAttach(v0, 0, 20);
		LogicOrderGraphNode node02 = Create_New_LOrderNodeAndAttach(mso, 300, 20);
		LogicOrderGraphNode node03 = Create_New_LOrderNodeAndAttach(aso, 600, 20);
		LogicOrderGraphNode node04 = Create_New_LOrderNodeAndAttach(pao, 600, 225);
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node01, NodeSlotsFlags.S0, node02, NodeSlotsFlags.S0));
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node02, NodeSlotsFlags.S0, node03, NodeSlotsFlags.S0));
		// The move node fans out here too, so the step sound and applying the scene both follow
		// it.
		lg.AddGraphEdge(Create_New_LogicGraphEdge(node02, NodeSlotsFlags.S0, node04, NodeSlotsFlags.S0));
		lg.AddGraphNode(node01);
		lg.AddGraphNode(node02);
		lg.AddGraphNode(node03);
		lg.AddGraphNode(node04);
		return lg;
	}
}

/*
 * Pick-lock puzzle on the SimpleSequence rule. Each cylinder is a sequence entry: its ButtonObject
 * is the clickable cylinder, its SequenceOrder its place in the picking order, and its
 * ControllObject the pushed-up picture that fades in. Clicking the next cylinder pushes it up;
 * clicking any other, also one already up, drops all pushed cylinders back. The lock opens when
 * all are up.
 */
using UnityEngine;

public class PickLockComponentLogic : SimpleSequenceMinigameComponentLogic
{
	protected override bool LitSegmentResets
	{
		get { return true; }
	}

	public void CylinderClick(string componentID)
	{
		SequenceSegmentAction(componentID);
	}
}

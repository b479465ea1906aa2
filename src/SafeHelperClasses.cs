/*
 * Data for the safe puzzle: SafeDescriptor is one authored step (an inclusive degree range, the
 * required turning direction and an object shown on success), and SafeCurrentDescriptor pairs one
 * with its per-game done flag.
 */
using UnityEngine;

// Static description
[System.Serializable]
public class SafeDescriptor
{
	public string itemID = string.Empty;
	public float angleMinEuler = 0;
	public float angleMaxEuler = 0;
	public bool CW;
	public PlaneObjectVisual
		activateWhenDoneObject;
}

// Current per minigame description
[System.Serializable]
public class SafeCurrentDescriptor
{
	public SafeDescriptor safeDesscriptor;
	bool _thisCombinationIsDone;

	public bool ThisCombinationIsDone {
		get { return _thisCombinationIsDone; }
		set { _thisCombinationIsDone = value; }
	}

	public SafeCurrentDescriptor ()
	{
	}
}

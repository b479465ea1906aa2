/*
 * Runs the code padlock: up to sixteen items, addressed by their index in Items. A click steps the
 * item to its next state, cyclically, fading the old state's visual out and the new one's in over
 * the given time, and then runs the end check. An index with no item is ignored. The padlock opens
 * when every item shows its state of the code.
 */
using System.Collections.Generic;
using UnityEngine;

public class PadlockComponentLogic : BaseMinigameComponentLogic
{
	[SerializeField]
	private List<PadlockItemDescriptor> _items = new List<PadlockItemDescriptor>();
	[SerializeField]
	private float _itemAnimationTime = 0.25f;
	[SerializeField]
	private AnimationCurve _stateAlphaAnimationTurningOn = AnimationCurve.Linear(0, 0, 1, 1);
	[SerializeField]
	private AnimationCurve _stateAlphaAnimationTurningOff = AnimationCurve.Linear(0, 1, 1, 0);

	public List<PadlockItemDescriptor> Items
	{
		get
		{
			if (_items == null)
			{
				_items = new List<PadlockItemDescriptor>();
			}
			return _items;
		}
		set
		{
			_items = value;
		}
	}

	public float ItemAnimationTime
	{
		get
		{
			return _itemAnimationTime;
		}
		set
		{
			_itemAnimationTime = Mathf.Max(0f, value);
		}
	}

	public AnimationCurve StateAlphaAnimationTurningOn
	{
		get
		{
			return _stateAlphaAnimationTurningOn;
		}
		set
		{
			_stateAlphaAnimationTurningOn = value;
		}
	}

	public AnimationCurve StateAlphaAnimationTurningOff
	{
		get
		{
			return _stateAlphaAnimationTurningOff;
		}
		set
		{
			_stateAlphaAnimationTurningOff = value;
		}
	}

	public override void Start()
	{
		base.Start();
		StartNewMinigameGame();
	}

	/// <summary>
	/// Takes each state visual's scene instance (found by ID), shows the current state's visual of
	/// every item and hides the others at once.
	/// </summary>
	public override void StartNewMinigameGame()
	{
		base.StartNewMinigameGame();
		foreach (PadlockItemDescriptor item in Items)
		{
			for (int i = 0; i < item.StateObjects.Count; i++)
			{
				item.StateObjects[i] = GeneralCommands.Get_PlaneObjectVisual_FromScene(item.StateObjects[i].ArchitectureComponentID);
				item.StateObjects[i].PlaneObjectAlpha = (i == item.CurrentState)
					? StateAlphaAnimationTurningOn.Evaluate(1)
					: StateAlphaAnimationTurningOff.Evaluate(1);
			}
		}
	}

	public override bool EndingCondition()
	{
		foreach (PadlockItemDescriptor item in Items)
		{
			if (item.CurrentState != item.CodeState)
			{
				return false;
			}
		}
		return true;
	}

	public void ItemClickByIndex(int index, float time)
	{
		if (index >= Items.Count)
		{
			return;
		}
		PadlockItemDescriptor item = Items[index];
		Fade(item.StateObjects[item.CurrentState], StateAlphaAnimationTurningOff, time);
		item.CurrentState = (item.CurrentState + 1) % item.StateObjects.Count;
		Fade(item.StateObjects[item.CurrentState], StateAlphaAnimationTurningOn, time);
		CheckForEndgame();
	}

	/// <summary>
	/// A time of 0 sets the curve's end alpha at once, since the alpha order would replace a 0
	/// duration with 0.5 s.
	/// </summary>
	private void Fade(PlaneObjectVisual visual, AnimationCurve curve, float time)
	{
		if (time > 0f)
		{
			visual.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(visual, time, curve, false));
		}
		else
		{
			visual.PlaneObjectAlpha = curve.Evaluate(1);
		}
	}
}

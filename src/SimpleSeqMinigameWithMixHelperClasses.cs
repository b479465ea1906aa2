/*
 * Data for the sequence puzzle: an entry pairing a button with its indicator, order and flags, a
 * slot position for shuffling, and a small holder of an alpha animation's object, curve, time and
 * done flag.
 */
using UnityEngine;

[System.Serializable]
public class SimpleSeqWithMixMinigameDescriptor
{
	[SerializeField]
	string
		_id;
	[SerializeField]
	PlaneObjectVisual
		_buttonObject;
	[SerializeField]
	PlaneObjectVisual
		_controllObject;
	/// <summary>
	/// Zero-based position in the required press order, compared with SequenceCounter.
	/// </summary>
	[SerializeField]
	int
		_sequenceOrder;
	/// <summary>
	/// The authored value is not carried over; copies always start unlit.
	/// </summary>
	[SerializeField]
	bool
		_activeValue;
	/// <summary>
	/// Marks a button outside the sequence; pressing it resets progress, and the ending condition
	/// skips it.
	/// </summary>
	[SerializeField]
	bool
		_ignoreValue;

	public bool IgnoreValue {
		get { return _ignoreValue; }
		set { _ignoreValue = value; }
	}

	public string ID {
		get { return _id; }
		set { _id = value; }
	}

	public PlaneObjectVisual ButtonObject {
		get { return _buttonObject; }
		set { _buttonObject = value; }
	}

	public bool ActiveValue {
		get { return _activeValue; }
		set { _activeValue = value; }
	}

	public PlaneObjectVisual ControllObject {
		get { return _controllObject; }
		set { _controllObject = value; }
	}

	public int SequenceOrder {
		get { return _sequenceOrder; }
		set { _sequenceOrder = value; }
	}
}

[System.Serializable]
public class SimpleSeqWithMixSlotDescriptor
{
	[SerializeField]
	string
		_id;
	/// <summary>
	/// Target coordinates handed to the move order when entries are shuffled into this slot.
	/// </summary>
	[SerializeField]
	Vector2
		_slotCoords;

	public string ID {
		get { return _id; }
		set { _id = value; }
	}

	public Vector2 SlotCoords {
		get { return _slotCoords; }
		set { _slotCoords = value; }
	}
}

public class SimpleSequenceMinigameAnimation
{

	PlaneObjectVisual _planeObjectVisual;

	public PlaneObjectVisual PlaneObjectVisual {
		get { return _planeObjectVisual; }
		set { _planeObjectVisual = value; }
	}

	AnimationCurve _alphaAnimationCurve;

	public AnimationCurve AlphaAnimationCurve {
		get { return _alphaAnimationCurve; }
		set { _alphaAnimationCurve = value; }
	}

	float _time;

	/// <summary>
	/// Negative times are clamped to 0, including the value passed to the constructor.
	/// </summary>
	public float Time {
		get { return _time; }
		set { _time = Mathf.Max (0, value); }
	}

	bool _doneFlag;

	public bool DoneFlag {
		get { return _doneFlag; }
		set { _doneFlag = value; }
	}

	public SimpleSequenceMinigameAnimation (
	    PlaneObjectVisual visualObject, AnimationCurve alphaAnimCurve,
	    float time)
	{
		this.PlaneObjectVisual = visualObject;
		this.AlphaAnimationCurve = alphaAnimCurve;
		this.Time = time;
	}
}

/*
 * Holds one ring's pending turn: the scene ring, its start and end angles, its duration and
 * whether it has finished. The owning logic sets DoneFlag once the shared clock reaches the
 * duration, and the Time setter clamps negatives to 0.
 */
using UnityEngine;

public class AlignSymbolsOnRingsRingAnimation
{
    private PlaneObjectVisual _planeObjectVisual;
	private float _startRotation;
	private float _endRotation;
	private float _time;
	private bool _doneFlag = false;

	public AlignSymbolsOnRingsRingAnimation(PlaneObjectVisual visualObject, float startRotation, float endRotation, float time)
	{
		PlaneObjectVisual = visualObject;
		StartRotation = startRotation;
		EndRotation = endRotation;
		Time = time;
	}

	public bool DoneFlag { get { return _doneFlag; } set { _doneFlag = value; } }
	public float EndRotation { get { return _endRotation; } set { _endRotation = value; } }
	public float StartRotation { get { return _startRotation; } set { _startRotation = value; } }
    public PlaneObjectVisual PlaneObjectVisual { get { return _planeObjectVisual; } set { _planeObjectVisual = value; } }
	public float Time { get { return _time; } set { _time = Mathf.Max(0, value);}}
}

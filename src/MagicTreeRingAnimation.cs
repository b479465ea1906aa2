/*
 * Holds one queued ring turn: the visual to rotate, the rotation to go from and to, the duration
 * in seconds and a done flag. MagicTreeComponentLogic creates these when a ring is turned and
 * advances them each frame from a shared clock. It clears them once all are done.
 */
using UnityEngine;



public class MagicTreeRingAnimation
{
	private PlaneObjectVisual _planeObjectVisual;
	public PlaneObjectVisual PlaneObjectVisual
	{
		get { return _planeObjectVisual; }
		set { _planeObjectVisual = value; }
	}
	
	private float _startRotation = 0f;
	public float StartRotation
	{
		get { return _startRotation; }
		set { _startRotation = value; }
	}
	
	private float _endRotation = 0f;
	public float EndRotation
	{
		get { return _endRotation; }
		set { _endRotation = value; }
	}
	
	private float _time = 0f;
	public float Time
	{
		get { return _time; }
		set { _time = Mathf.Max(0f, value); }
	}
	
	private bool _doneFlag = false;
	public bool DoneFlag
	{
		get { return _doneFlag; }
		set { _doneFlag = value; }
	}

	public MagicTreeRingAnimation(PlaneObjectVisual visualObject, float startRotation, float endRotation, float time)
	{
		this.PlaneObjectVisual = visualObject;
		this.StartRotation = startRotation;
		this.EndRotation = endRotation;
		this.Time = time;
	}
}

/*
 * Holds one queued alpha fade for a card cover: the visual, the start and end alpha, the duration
 * in seconds (negatives become 0) and a done flag. MatchMinigameComponentLogic advances these from
 * one shared clock. It discards them once every fade has finished.
 */
using UnityEngine;

public class MatchMinigameObjectAnimation
{
	private PlaneObjectVisual _planeObjectVisual;
	public PlaneObjectVisual PlaneObjectVisual
	{
		get { return _planeObjectVisual; }
		set { _planeObjectVisual = value; }
	}

	private float _startAlpha = 0f;
	public float StartAlpha
	{
		get { return _startAlpha; }
		set { _startAlpha = value; }
	}
	
	private float _endAlpha = 0f;
	public float EndAlpha
	{
		get { return _endAlpha; }
		set { _endAlpha = value; }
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
	
	public MatchMinigameObjectAnimation(PlaneObjectVisual visualObject, float startAlpha, float endAlpha, float time)
	{
		this.PlaneObjectVisual = visualObject;
		this.StartAlpha = startAlpha;
		this.EndAlpha = endAlpha;
		this.Time = time;
	}
}

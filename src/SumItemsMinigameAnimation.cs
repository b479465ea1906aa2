/*
 * Holds the state of one animated swap between two stones: each stone's resting visual and moving
 * visual, the coordinates both had when the swap began, its duration and whether it has finished.
 * It is a plain data holder whose only rule is keeping the duration non-negative.
 */
using UnityEngine;

public class SumItemsMinigameAnimation
{
    private PlaneObjectVisual _planeObjectVisual1;
    private PlaneObjectVisual _planeObjectVisual1_M;
    private PlaneObjectVisual _planeObjectVisual2;
    private PlaneObjectVisual _planeObjectVisual2_M;
    /// <summary>
    /// Start coordinates are captured once, so the interpolation endpoints stay fixed while the
    /// visuals move.
    /// </summary>
    private Vector2 _object1StartCoord;
    private Vector2 _object2StartCoord;
    private float _time;
    /// <summary>
    /// Starts false and is only changed by whoever drives the animation.
    /// </summary>
    private bool _doneFlag;

    public SumItemsMinigameAnimation(PlaneObjectVisual visualObject1,  PlaneObjectVisual visualObject1_M,   PlaneObjectVisual visualObject2, PlaneObjectVisual visualObject2_M,Vector2 object1StartCoord, Vector2 object2StartCoord, float time)
    {
        PlaneObjectVisual1 = visualObject1;
        PlaneObjectVisual1_M = visualObject1_M;
        PlaneObjectVisual2 = visualObject2;
        PlaneObjectVisual2_M = visualObject2_M;
        Object1StartCoord = object1StartCoord;
        Object2StartCoord = object2StartCoord;
        Time = time;
    }

    public PlaneObjectVisual PlaneObjectVisual1
    {
        get { return _planeObjectVisual1; }
        set { _planeObjectVisual1 = value; }
    }

    public PlaneObjectVisual PlaneObjectVisual1_M
    {
        get { return _planeObjectVisual1_M; }
        set { _planeObjectVisual1_M = value; }
    }

    public PlaneObjectVisual PlaneObjectVisual2
    {
        get { return _planeObjectVisual2; }
        set { _planeObjectVisual2 = value; }
    }

    public PlaneObjectVisual PlaneObjectVisual2_M
    {
        get { return _planeObjectVisual2_M; }
        set { _planeObjectVisual2_M = value; }
    }

    public Vector2 Object2StartCoord
    {
        get { return _object2StartCoord; }
        set { _object2StartCoord = value; }
    }

    public Vector2 Object1StartCoord
    {
        get { return _object1StartCoord; }
        set { _object1StartCoord = value; }
    }

    public bool DoneFlag
    {
        get { return _doneFlag; }
        set { _doneFlag = value; }
    }

    public float Time
    {
        get { return _time; }
        // Negative durations are clamped to 0, so a reader can rely on Time being non-negative.
        set { _time = Mathf.Max(0.0f, value); }
    }
}

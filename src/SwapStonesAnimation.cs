/*
 * Holds one pending swap: the plain and _M visuals of each stone, the starting coordinate for each
 * stone, a duration and a done flag. The constructor stores all the values and leaves the flag
 * false. The class never advances anything itself; a caller reads these values each frame and sets
 * the flag when the swap ends.
 */
using UnityEngine;

public class SwapStonesAnimation
{
    // Non-serialized inspector variables
    private PlaneObjectVisual _planeObjectVisual1;
    private PlaneObjectVisual _planeObjectVisual1_M;
    private PlaneObjectVisual _planeObjectVisual2;
    private PlaneObjectVisual _planeObjectVisual2_M;
    /// <summary>
    /// The start coordinates are stored once at construction and never updated, so later moves of
    /// the visuals do not shift the animation's endpoints.
    /// </summary>
    private Vector2 _object1StartCoord;
    private Vector2 _object2StartCoord;
    private float _time;
    /// <summary>
    /// Starts false, because a new bool field defaults to false and the constructor does not set
    /// it.
    /// </summary>
    private bool _doneFlag;

    public SwapStonesAnimation(PlaneObjectVisual visualObject1, PlaneObjectVisual visualObject1_M, PlaneObjectVisual visualObject2, PlaneObjectVisual visualObject2_M, Vector2 object1StartCoord, Vector2 object2StartCoord, float time)
    {
        PlaneObjectVisual1 = visualObject1;
        PlaneObjectVisual1_M = visualObject1_M;
        PlaneObjectVisual2 = visualObject2;
        PlaneObjectVisual2_M = visualObject2_M;
        Object1StartCoord = object1StartCoord;
        Object2StartCoord = object2StartCoord;
        // This goes through the setter, so a negative argument is stored as 0.
        Time = time;
    }

    // Inspector Getters and Setters
    public PlaneObjectVisual PlaneObjectVisual1
    {
        get 
        { 
            return _planeObjectVisual1; 
        }
        set 
        {
            _planeObjectVisual1 = value; 
        }
    }
    public PlaneObjectVisual PlaneObjectVisual1_M
    {
        get
        {
            return _planeObjectVisual1_M;
        }
        set
        {
            _planeObjectVisual1_M = value;
        }
    }
    public PlaneObjectVisual PlaneObjectVisual2
    {
        get 
        { 
            return _planeObjectVisual2; 
        }
        set
        { 
            _planeObjectVisual2 = value; 
        }
    }
    public PlaneObjectVisual PlaneObjectVisual2_M
    {
        get
        {
            return _planeObjectVisual2_M;
        }
        set
        {
            _planeObjectVisual2_M = value;
        }
    }
    public Vector2 Object2StartCoord
    {
        get 
        { 
            return _object2StartCoord; 
        }
        set
        { 
            _object2StartCoord = value; 
        }
    }
    public Vector2 Object1StartCoord
    {
        get 
        { 
            return _object1StartCoord; 
        }
        set 
        { 
            _object1StartCoord = value;
        }
    }
    public bool DoneFlag
    {
        get 
        { 
            return _doneFlag;
        }
        set 
        { 
            _doneFlag = value; 
        }
    }
    public float Time
    {
        get 
        { 
            return _time;
        }
        set 
        { 
            // A stored 0 means the animation has no length, so a phase computed as elapsed time
            // divided by Time would divide by zero.
            _time = Mathf.Max(0, value); 
        }
    }
}

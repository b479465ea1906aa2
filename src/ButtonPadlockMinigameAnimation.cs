/*
 * Data for one timed turn of a layer component: start and end angles, a duration and a done flag.
 * It mirrors the ring animation, but the property named PlaneObjectVisual holds a
 * BaseLayerComponent. Time clamps negatives to 0, and DoneFlag starts false.
 */
using UnityEngine;

public class ButtonPadlockMinigameAnimation
{
    private BaseLayerComponent _planeObjectVisual;
    private float _startRotation;
    private float _endRotation;
    private float _time;
    private bool _doneFlag = false;

    public ButtonPadlockMinigameAnimation(BaseLayerComponent visualObject, float startRotation, float endRotation, float time)
    {
        PlaneObjectVisual = visualObject;
        StartRotation = startRotation;
        EndRotation = endRotation;
        Time = time;
    }

    public float EndRotation { get { return _endRotation; } set { _endRotation = value; } }
    public float StartRotation { get { return _startRotation; } set { _startRotation = value; } }
    public BaseLayerComponent PlaneObjectVisual { get { return _planeObjectVisual; } set { _planeObjectVisual = value; } }
    public float Time { get { return _time; } set { _time = Mathf.Max(0, value); } }
    public bool DoneFlag { get { return _doneFlag; } set { _doneFlag = value; } }
}

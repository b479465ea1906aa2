/*
 * Holds one queued rosette turn: the component, its start and end angles, a duration and a done
 * flag. The logic's Update divides its shared clock by Time to get the phase, applies the angle
 * and sets DoneFlag at phase 1. The movement ends once every entry is done. Time is clamped to
 * zero or more, and zero finishes on the first update.
 */
using UnityEngine;

public class RosetteMinigameRosetteAnimation
{
    private BaseLayerComponent _planeObjectVisual;
    private float _startRotation;
    private float _endRotation;

    private float _time;
    private bool _doneFlag;

    public RosetteMinigameRosetteAnimation (BaseLayerComponent visualObject, float startRotation, float endRotation, float time)
    {
        PlaneObjectVisual = visualObject;
        StartRotation = startRotation;
        EndRotation = endRotation;
        Time = time;
    }

    public float EndRotation
    {
        get
        {
            return _endRotation;
        }

        set
        {
            _endRotation = value;
        }
    }

    public float StartRotation
    {
        get
        {
            return _startRotation;
        }

        set
        {
            _startRotation = value;
        }
    }

    public BaseLayerComponent PlaneObjectVisual
    {
        get
        {
            return _planeObjectVisual;
        }

        set
        {
            _planeObjectVisual = value;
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
            _time = Mathf.Max(0.0f, value);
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
}

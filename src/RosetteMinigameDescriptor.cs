/*
 * Serializable settings for one rosette: the scene component to turn, the step added per click,
 * the time each turn takes, and the inclusive target range its rotation must reach. At game start
 * the descriptor is skipped if its ID or component is missing or its step is zero. An
 * AnimationTime of zero or less turns the rosette at once on each click.
 */
using System;
using UnityEngine;

[Serializable]
public class RosetteMinigameDescriptor
{
    [SerializeField]
    private string _id;

    [SerializeField]
    private BaseLayerComponent _rosette;

    [SerializeField]
    private float _rotationValue;

    [SerializeField]
    private float _minFinalRotation;
    [SerializeField]
    private float _maxFinalRotation;

    [SerializeField]
    private float _animationTime;

    public string ID
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }

    public float MaxFinalRotation
    {
        get
        {
            return _maxFinalRotation;
        }
        set
        {
            _maxFinalRotation = value;
        }
    }

    public float MinFinalRotation
    {
        get
        {
            return _minFinalRotation;
        }
        set
        {
            _minFinalRotation = value;
        }
    }

    public float RotationValue
    {
        get
        {
            return _rotationValue;
        }
        set
        {
            _rotationValue = value;
        }
    }

    public BaseLayerComponent Rosette
    {
        get
        {
            return _rosette;
        }

        set
        {
            _rosette = value;
        }
    }

    public float AnimationTime
    {
        get
        {
            return _animationTime;
        }

        set
        {
            _animationTime = value;
        }
    }
}

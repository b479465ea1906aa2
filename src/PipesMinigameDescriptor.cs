/*
 * Serializable settings for one pipe: the plane object that is clicked and turned, and the angle it
 * must stand at when solved. While the pipe turns, Turn holds the running turn (a Rosette
 * animation record) and TurnElapsedTime its own clock; Turn is null when the pipe stands still.
 */
using System;
using UnityEngine;

[Serializable]
public class PipesMinigameDescriptor
{
    [SerializeField]
    private PlaneObject _pipe;

    /// <summary>
    /// Compared with the pipe's rotation modulo 360, so 270 and -90 are the same angle.
    /// </summary>
    [SerializeField]
    private float _solvedRotation;

    private RosetteMinigameRosetteAnimation _turn;

    private float _turnElapsedTime;

    public PlaneObject Pipe
    {
        get
        {
            return _pipe;
        }
        set
        {
            _pipe = value;
        }
    }

    public float SolvedRotation
    {
        get
        {
            return _solvedRotation;
        }
        set
        {
            _solvedRotation = value;
        }
    }

    public RosetteMinigameRosetteAnimation Turn
    {
        get
        {
            return _turn;
        }
        set
        {
            _turn = value;
        }
    }

    public float TurnElapsedTime
    {
        get
        {
            return _turnElapsedTime;
        }
        set
        {
            _turnElapsedTime = value;
        }
    }
}

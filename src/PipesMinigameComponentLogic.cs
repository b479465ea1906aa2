/*
 * Runs the pipes puzzle: a click on a pipe turns its plane object by 90 degrees clockwise over the
 * given time, as Rosette turns its pieces (Mathf.LerpAngle on LayeComponentRotation along the
 * animation curve). Each pipe has its own clock, so several pipes may turn at once, but a click on
 * a pipe that is still turning is ignored. When a turn ends the rotation is wrapped into [0, 360)
 * and the end check runs; the puzzle is solved when every pipe stands still at its solved angle.
 */
using System.Collections.Generic;
using UnityEngine;

public class PipesMinigameComponentLogic : BaseMinigameComponentLogic
{
    [SerializeField]
    private List<PipesMinigameDescriptor> _pipes = new List<PipesMinigameDescriptor>();
    [SerializeField]
    private float _animationTime = 0.25f;
    [SerializeField]
    private AnimationCurve _animationCurve = AnimationCurve.Linear(0, 0, 1, 1);

    public List<PipesMinigameDescriptor> Pipes
    {
        get
        {
            if(_pipes == null)
            {
                _pipes = new List<PipesMinigameDescriptor>();
            }
            return _pipes;
        }
        set
        {
            _pipes = value;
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
            _animationTime = Mathf.Max(0.0f, value);
        }
    }

    public AnimationCurve AnimationCurve
    {
        get
        {
            return _animationCurve;
        }
        set
        {
            _animationCurve = value;
        }
    }

    /// <summary>
    /// Takes each pipe's scene instance, found by ID, in place of the authored reference.
    /// </summary>
    public override void Start()
    {
        base.Start();
        foreach (PipesMinigameDescriptor pipe in Pipes)
        {
            PlaneObject scenePipe;
            ComponentManager.RetrievePlaneObject(pipe.Pipe.ArchitectureComponentID, out scenePipe);
            pipe.Pipe = scenePipe;
        }
    }

    /// <summary>
    /// Advances every turning pipe; a time of 0 finishes on the first update.
    /// </summary>
    public override void Update()
    {
        base.Update();

        foreach (PipesMinigameDescriptor pipe in Pipes)
        {
            RosetteMinigameRosetteAnimation turn = pipe.Turn;
            if (turn == null)
            {
                continue;
            }
            pipe.TurnElapsedTime += Time.deltaTime;
            float phase = turn.Time > 0.0f ? Mathf.Clamp01(pipe.TurnElapsedTime / turn.Time) : 1.0f;
            turn.PlaneObjectVisual.LayeComponentRotation = Mathf.LerpAngle(turn.StartRotation, turn.EndRotation, AnimationCurve.Evaluate(phase));
            if (phase < 1.0f)
            {
                continue;
            }
            turn.PlaneObjectVisual.LayeComponentRotation = Mathf.Repeat(turn.EndRotation, 360.0f);
            pipe.Turn = null;
            CheckForEndgame();
        }
    }

    public override bool EndingCondition()
    {
        foreach (PipesMinigameDescriptor pipe in Pipes)
        {
            if (pipe.Turn != null)
            {
                return false;
            }
            if (Mathf.Repeat(pipe.Pipe.LayeComponentRotation, 360.0f) != Mathf.Repeat(pipe.SolvedRotation, 360.0f))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Starts a 90 degree clockwise turn of the clicked pipe over the time; unknown IDs and
    /// turning pipes are ignored.
    /// </summary>
    public void ObjectClickAction(string componentID, float time)
    {
        foreach (PipesMinigameDescriptor pipe in Pipes)
        {
            if (!pipe.Pipe.ArchitectureComponentID.Equals(componentID))
            {
                continue;
            }
            if (pipe.Turn != null)
            {
                return;
            }
            float rotation = pipe.Pipe.LayeComponentRotation;
            pipe.Turn = new RosetteMinigameRosetteAnimation(pipe.Pipe, rotation, rotation - 90.0f, time);
            pipe.TurnElapsedTime = 0.0f;
            return;
        }
    }
}

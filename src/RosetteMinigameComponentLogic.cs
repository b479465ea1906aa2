/*
 * Runs a rotation puzzle in which each click on a rosette turns it by a fixed step, animated over
 * that rosette's own time. At start the serialized descriptors are filtered and resolved to scene
 * components in CurrentState. A click queues an animation and sets RosetteAreMoving. Update then
 * advances every queued animation from one shared clock and blocks further clicks. When all
 * animations are done, it clears the queue and runs the base end check, which passes once every
 * rotation lies in its target range.
 */
using System.Collections.Generic;
using UnityEngine;

public class RosetteMinigameComponentLogic : BaseMinigameComponentLogic {
    [SerializeField]
    private string _turnSoundItem;

    [SerializeField]
    private List<RosetteMinigameDescriptor> _startingState = new List<RosetteMinigameDescriptor>();
    [SerializeField]
    private AnimationCurve _animationCurve = AnimationCurve.Linear(0, 0, 1, 1);

    private List<RosetteMinigameDescriptor> _currentState;
    /// <summary>
    /// Animations started together; they all share ElapsedTime, which restarts at 0 with each
    /// movement.
    /// </summary>
    private List<RosetteMinigameRosetteAnimation> _rosetteAnimations = new List<RosetteMinigameRosetteAnimation>();

    private float _elapsedTime;

    private bool _rosetteAreMoving;

    public List<RosetteMinigameDescriptor> StartingState
    {
        get
        {
            if(_startingState == null)
            {
                _startingState = new List<RosetteMinigameDescriptor>();
            }
            return _startingState;
        }

        private set
        {
            _startingState = value;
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

    public string TurnSoundItem
    {
        get
        {
            return _turnSoundItem;
        }

        set
        {
            _turnSoundItem = value;
        }
    }

    public List<RosetteMinigameDescriptor> CurrentState
    {
        get
        {
            if(_currentState == null)
            {
                _currentState = new List<RosetteMinigameDescriptor>();
            }
            return _currentState;
        }

        private set
        {
            _currentState = value;
        }
    }

    public List<RosetteMinigameRosetteAnimation> RosetteAnimations
    {
        get
        {
            if(_rosetteAnimations == null)
            {
                _rosetteAnimations = new List<RosetteMinigameRosetteAnimation>();
            }
            return _rosetteAnimations;
        }

        private set
        {
            _rosetteAnimations = value;
        }
    }

    public float ElapsedTime
    {
        get
        {
            return _elapsedTime;
        }

        private set
        {
            _elapsedTime = value;
        }
    }

    public bool RosetteAreMoving
    {
        get
        {
            return _rosetteAreMoving;
        }

        private set
        {
            _rosetteAreMoving = value;
        }
    }

    public override void Start()
    {
        base.Start();
        StartNewMinigameGame();
    }

    public override void Update ()
    {
        base.Update();

        // Nothing runs between movements, so ElapsedTime only counts while a movement is active.
        if (!RosetteAreMoving)
        {
            return;
        }

        ElapsedTime += Time.deltaTime;
        for (int i = 0; i < RosetteAnimations.Count; i++)
        {
            if(RosetteAnimations[i] == null)
            {
                continue;
            }
            if(RosetteAnimations[i].DoneFlag)
            {
                continue;
            }
            float normalizedTime = 0.0f;
            if (RosetteAnimations[i].Time == 0.0f)
            {
                normalizedTime = 1.0f;
            }
            else
            {
                // Example: a 0.5-second animation at 0.2 elapsed seconds is at phase 0.4; the
                // clamp holds it at 1 from 0.5 seconds on.
                normalizedTime = Mathf.Clamp01(ElapsedTime / RosetteAnimations[i].Time);
            }

            MovingAlg(RosetteAnimations[i].PlaneObjectVisual, RosetteAnimations[i].StartRotation, RosetteAnimations[i].EndRotation, normalizedTime);

            // The last call always uses phase exactly 1, which is when MovingAlg snaps and wraps
            // the angle.
            if (normalizedTime == 1.0f)
            {
                RosetteAnimations[i].DoneFlag = true;
            }
        }

        if(AllRosetteAnimationsDone())
        {
            MovementFinished();
        }
    }

    /// <summary>
    /// Bounds are inclusive and are compared with the raw stored rotation, with no wrapping here,
    /// so a target range must use the sign and span the rotation actually takes after MovingAlg. An
    /// empty state counts as solved.
    /// </summary>
    private bool EverythingPlacedRight()
    {
        for (int i = 0; i < CurrentState.Count; i++)
        {
            if(CurrentState[i].Rosette.LayeComponentRotation < CurrentState[i].MinFinalRotation)
            {
                return false;
            }
            if((CurrentState[i].Rosette.LayeComponentRotation > CurrentState[i].MaxFinalRotation))
            {
                return false;
            }
        }
        return true;
    }

    private bool AllRosetteAnimationsDone()
    {
        foreach(RosetteMinigameRosetteAnimation anim in RosetteAnimations)
        {
            if(anim == null)
            {
                continue;
            }
            if(!anim.DoneFlag)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A zero step is rejected, since clicking that rosette could never change its rotation.
    /// </summary>
    private bool ValidRosetteDescriptor(RosetteMinigameDescriptor desc)
    {
        if(desc == null)
        {
            return false;
        }

        if(string.IsNullOrEmpty(desc.ID))
        {
            Debug.LogWarning("RosetteDescriptor missing ID");
            return false;
        }

        if(desc.Rosette == null)
        {
            Debug.LogWarning("RosetteDescriptor object is null!");
            return false;
        }

        if(desc.RotationValue == 0.0f)
        {
            Debug.LogWarning("RosetteDescriptor rotation value is 0");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unlike the start check, invalid or unresolved descriptors are skipped one by one, so
    /// CurrentState can hold fewer rosettes than StartingState. Each rosette is found in the scene
    /// by component ID and must be a BaseLayerComponent to be turned.
    /// </summary>
    private void CopyStartingStateToCurrentState()
    {
        CurrentState.Clear();
        foreach (RosetteMinigameDescriptor desc in StartingState)
        {
            if (!ValidRosetteDescriptor(desc))
            {
                Debug.LogWarning("Skipping dollDescriptor because its not valid");
                continue;
            }
            RosetteMinigameDescriptor newRosette = new RosetteMinigameDescriptor();

            newRosette.ID = desc.ID;

            newRosette.MaxFinalRotation = desc.MaxFinalRotation;
            newRosette.MinFinalRotation = desc.MinFinalRotation;

            newRosette.RotationValue = desc.RotationValue;

            newRosette.AnimationTime = desc.AnimationTime;

            BaseArchitectureComponent component;
            if(!ComponentManager.RetrieveAnyObject(desc.Rosette.ArchitectureComponentID, out component))
            {
                Debug.Log("Rossete decribed in descriptor is not part of the scene! " + desc.Rosette.ArchitectureComponentID);
                continue;
            }
            BaseLayerComponent layerComponenet = component as BaseLayerComponent;
            if(layerComponenet == null)
            {
                Debug.Log("Rossete described in descriptor cannot be rotated!");
                continue;
            }
            newRosette.Rosette = layerComponenet;

            CurrentState.Add(newRosette);
        }
    }

    /// <summary>
    /// A setup with no valid descriptor only logs an error; the copy still runs.
    /// </summary>
    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();

        bool foundAtLeastOneValid = false;
        foreach(RosetteMinigameDescriptor desc in StartingState)
        {
            if(ValidRosetteDescriptor(desc))
            {
                foundAtLeastOneValid = true;
                break;
            }
        }

        if(!foundAtLeastOneValid)
        {
            Debug.LogError("RosetteMinigame needs at least one valid descriptor");
        }

        CopyStartingStateToCurrentState();
    }

    public override bool EndingCondition()
    {
        return EverythingPlacedRight();
    }

    /// <summary>
    /// Start and end come from the rosette's current rotation, the end being the current rotation
    /// plus the step; from 30 by 45 it animates from 30 to 75. A time of zero or less applies the
    /// final angle at once and checks for the end; it queues nothing, so StartMovement then has
    /// nothing to run.
    /// </summary>
    private void AddToMovement (BaseLayerComponent rotatingObject, float startRot, float time, float byRotation)
    {
        if(rotatingObject == null)
        {
            return;
        }
        if(time > 0.0f)
        {
            RosetteAnimations.Add(new RosetteMinigameRosetteAnimation(rotatingObject, rotatingObject.LayeComponentRotation, rotatingObject.LayeComponentRotation + byRotation, time));
        }
        else
        {
            MovingAlg(rotatingObject, rotatingObject.LayeComponentRotation, rotatingObject.LayeComponentRotation + byRotation, 1.0f);
            CheckForEndgame();
        }
    }

    

    /// <summary>
    /// Sets the rotation from Mathf.LerpAngle at the curve's value for the phase, so a turn takes
    /// the short way: from 0 by 270 it ends at -90. Only at phase 1 is the result snapped and
    /// wrapped: a value within 0.25 of 360 or -360 is set to that bound and the loops bring it to
    /// 0, so 359.9 ends as 0.
    /// </summary>
    private void MovingAlg(BaseLayerComponent visual, float startRotation, float endRotaton, float animationPhase)
    {
        if (visual == null)
        {
            return;
        }
        float eq = Mathf.LerpAngle(startRotation, endRotaton, AnimationCurve.Evaluate(animationPhase));
        visual.LayeComponentRotation = eq;

        if (animationPhase == 1.0f)
        {
            if (visual.LayeComponentRotation + 0.25f >= 360.0f)
            {
                visual.LayeComponentRotation = 360.0f;
            }
            if (visual.LayeComponentRotation - 0.25f <= -360.0f)
            {
                visual.LayeComponentRotation = -360.0f;
            }

            while (visual.LayeComponentRotation >= 360.0f)
            {
                visual.LayeComponentRotation -= 360.0f;
            }
            while (visual.LayeComponentRotation <= -360.0f)
            {
                visual.LayeComponentRotation += 360.0f;
            }
        }
    }

    /// <summary>
    /// Matches the scene component ID passed by the click, not the descriptor ID.
    /// </summary>
    private RosetteMinigameDescriptor FindRosetteByComponentID (string componentID)
    {
        if(string.IsNullOrEmpty(componentID))
        {
            return null;
        }

        for(int i = 0; i < CurrentState.Count; i++)
        {
            if(CurrentState[i].Rosette.ArchitectureComponentID.Equals(componentID))
            {
                return CurrentState[i];
            }
        }

        return null;
    }

    /// <summary>
    /// The turn sound plays and the shared clock restarts only when something is queued, so an
    /// instant turn makes no sound.
    /// </summary>
    private void StartMovement()
    {
        if(RosetteAnimations.Count <= 0)
        {
            return;
        }
        AudioManager.PlaySound(TurnSoundItem);
        ElapsedTime = 0.0f;
        RosetteAreMoving = true;
    }

    /// <summary>
    /// The queue is cleared before the end check, so the next click starts with an empty list.
    /// </summary>
    private void MovementFinished()
    {
        RosetteAreMoving = false;
        RosetteAnimations.Clear();
        CheckForEndgame();
    }

    /// <summary>
    /// Ignored while any rosette is moving, so each click turns exactly one rosette and movements
    /// never mix in the queue.
    /// </summary>
    public void RosetteRotationAction (string componentID)
    {
        if(RosetteAreMoving)
        {
            return;
        }
        RosetteMinigameDescriptor desc = FindRosetteByComponentID(componentID);
        if (desc == null)
        {
            return;
        }
        AddToMovement(desc.Rosette, desc.Rosette.LayeComponentRotation, desc.AnimationTime, desc.RotationValue);
        StartMovement();
    }

}

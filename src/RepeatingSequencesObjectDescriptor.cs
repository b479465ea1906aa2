/*
 * Serializable settings for one clickable object of the sequences minigame, copied into runtime
 * state when a game starts. Sequences list objects by ID, and PlaneObject is replaced by its scene
 * instance. The object moves to ObjectInPosition when clicked or hinted, and back to
 * ObjectOutPosition on every reset.
 */
using System;
using UnityEngine;

[Serializable]
public class RepeatingSequencesObjectDescriptor
{
    [SerializeField]
    private string _id;

    [SerializeField]
    private PlaneObjectVisual _planeObject;

    [SerializeField]
    private string _clickSoundItem;

    /// <summary>
    /// At game start the runtime copy takes this from the scene object's current coordinates
    /// instead.
    /// </summary>
    [SerializeField]
    private Vector2 _objectOutPosition;
    [SerializeField]
    private Vector2 _objectInPosition;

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

    public PlaneObjectVisual PlaneObject
    {
        get
        {
            return _planeObject;
        }

        set
        {
            _planeObject = value;
        }
    }

    public string ClickSoundItem
    {
        get
        {
            return _clickSoundItem;
        }
        set
        {
            _clickSoundItem = value;
        }
    }

    public Vector2 ObjectInPosition
    {
        get
        {
            return _objectInPosition;
        }

        set
        {
            _objectInPosition = value;
        }
    }

    public Vector2 ObjectOutPosition
    {
        get
        {
            return _objectOutPosition;
        }
        set
        {
            _objectOutPosition = value;
        }
    }

}

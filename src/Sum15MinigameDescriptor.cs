/*
 * Serializable data for one stone: an ID, the Value counted in line sums, the visual marking its
 * cell, a separate visual shown while it moves, and a flag that makes it ignore clicks.
 */
using System;
using UnityEngine;

[Serializable]
public class Sum15MinigameDescriptor
{
    [SerializeField]
    private string _id;
    /// <summary>
    /// Must be above 0 for the starting state to pass validation.
    /// </summary>
    [SerializeField]
    private int _value;
    [SerializeField]
    private PlaneObjectVisual _planeObject;
    [SerializeField]
    private PlaneObjectVisual _movingPartObject;
    [SerializeField]
    private bool _cannotBeMoved;

    public string ID
    {
        get { return _id; }
        set { _id = value; }
    }

    public int Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public PlaneObjectVisual PlaneObject
    {
        get { return _planeObject; }
        set { _planeObject = value; }
    }

    public PlaneObjectVisual MovingPartObject
    {
        get { return _movingPartObject; }
        set { _movingPartObject = value; }
    }

    public bool CannotBeMoved
    {
        get { return _cannotBeMoved; }
        set { _cannotBeMoved = value; }
    }
}

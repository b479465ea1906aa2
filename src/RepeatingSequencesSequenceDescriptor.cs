/*
 * Serializable definition of one sequence the player must repeat. With RandomizeSequence set,
 * RandomObjectsCount objects are drawn into a new ID list at every game start. Otherwise
 * SequenceObjectsIds gives the fixed order of object IDs and must hold at least one entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RepeatingSequencesSequenceDescriptor
{
    [SerializeField]
    private string _id;
    [SerializeField]
    private bool _randomizeSequence;
    [SerializeField]
    private int _randomObjectCount;

    [SerializeField]
    private List<string> _sequenceObjectsIds = new List<string>();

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

    /// <summary>
    /// Never returns null: a missing list is replaced by an empty one.
    /// </summary>
    public List<string> SequenceObjectsIds
    {
        get
        {
            if(_sequenceObjectsIds == null)
            {
                _sequenceObjectsIds = new List<string>();
            }
            return _sequenceObjectsIds;
        }
        set
        {
            _sequenceObjectsIds = value;
        }
    }

    public int RandomObjectsCount
    {
        get
        {
            return _randomObjectCount;
        }
        set
        {
            _randomObjectCount = value;
        }
    }

    public bool RandomizeSequence
    {
        get
        {
            return _randomizeSequence;
        }
        set
        {
            _randomizeSequence = value;
        }
    }

}

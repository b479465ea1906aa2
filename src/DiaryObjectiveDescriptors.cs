/*
 * Serializable data holders for diary objectives: an objective definition with an ID and a text
 * key, a record pairing one definition with whether it is fulfilled, and a slot that binds the
 * checkmark, number and text objects used to show one objective. The string setters ignore null,
 * so these strings keep their empty defaults or last values when code assigns null.
 */
using System;
using UnityEngine;

[Serializable]
public class DiaryCurrentObjectiveDescriptor
{
    [SerializeField]
    private DiaryObjectiveDescriptor _objectiveDescriptor;

    [SerializeField]
    private bool _objectiveFulfilled = false;

    public DiaryObjectiveDescriptor ObjectiveDescriptor
    {
        get { return _objectiveDescriptor; }
        set { _objectiveDescriptor = value; }
    }
    public bool ObjectiveFulfilled
    {
        get { return _objectiveFulfilled; }
        set { _objectiveFulfilled = value; }
    }
}

[Serializable]
public class DiaryObjectiveDescriptor
{
    [SerializeField]
    private string _objectiveID = string.Empty;

    [SerializeField]
    private string _objectiveTextKey = string.Empty;

    public string ObjectiveID
    {
        get { return _objectiveID; }
        set
        {
            if(value == null)
            {
                return;
            }
            _objectiveID = value;
        }
    }
    public string ObjectiveTextKey
    {
        get { return _objectiveTextKey; }
        set
        {
            if(value == null)
            {
                return;
            }
            _objectiveTextKey = value;
        }
    }
}

[Serializable]
public class DiaryObjectiveSlotDescriptor
{
    [SerializeField]
    private PlaneTextureObject _checkmarkTextureObject = null;

    [SerializeField]
    private PlaneTextObject _objectiveSlotNumberObject = null;

    [SerializeField]
    private PlaneTextObject _objectiveTextObject = null;

    [SerializeField]
    private string _objectiveSlotID = string.Empty;

    public string ObjectiveSlotID
    {
        get { return _objectiveSlotID; }
        set
        {
            if(value == null)
            {
                return;
            }
            _objectiveSlotID = value;
        }
    }
    public PlaneTextureObject CheckmarkTextureObject
    {
        get { return _checkmarkTextureObject; }
        set { _checkmarkTextureObject = value; }
    }
    public PlaneTextObject ObjectiveSlotNumberObject
    {
        get { return _objectiveSlotNumberObject; }
        set { _objectiveSlotNumberObject = value; }
    }
    public PlaneTextObject ObjectiveTextObject
    {
        get { return _objectiveTextObject; }
        set { _objectiveTextObject = value; }
    }
}

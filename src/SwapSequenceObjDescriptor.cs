/*
 * Serializable stone record: an ID plus resting and moving visuals.
 */
using UnityEngine;

[System.Serializable]
public class SwapSequenceObjDescriptor
{
    public string objectID;
    public PlaneObjectVisual objectPrefab;
    public PlaneObjectVisual movingObjectPrefab;
}

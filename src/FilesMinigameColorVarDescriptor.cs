/*
 * Serializable pairing of an integer color value with two mask visuals, one for a slot's up object
 * and one for its down object. In RefreshGraphics, FilesMinigameComponentLogic compares ColorValue
 * with the slot's current state value to decide which flags each mask gets.
 */
using System;
using UnityEngine;


[Serializable]
public class FilesMinigameColorVarDescriptor
{
    #region Fields

    [SerializeField] private int _colorValue;
    [SerializeField] private PlaneObjectVisual _maskForUpObject;
    [SerializeField] private PlaneObjectVisual _maskForDownObject;
    #endregion

    #region Properties

    public int ColorValue
    {
        get { return _colorValue; }
        set { _colorValue = value; }
    }

    public PlaneObjectVisual MaskForUpObject
    {
        get { return _maskForUpObject; }
        set { _maskForUpObject = value; }
    }

    public PlaneObjectVisual MaskForDownObject
    {
        get { return _maskForDownObject; }
        set { _maskForDownObject = value; }
    }

    #endregion
}

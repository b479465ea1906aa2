/*
 * Serializable description of one slot in the files minigame: an ID, a down visual and an up
 * visual, and a list of color variants. The logic finds a slot by matching a clicked component ID
 * against FileDownObject's ArchitectureComponentID, not against ID, and logs an error when ID or
 * either visual is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FilesMinigameFileSlotDescriptor
{
    #region Fields

    [SerializeField]
    private string _id;

    [SerializeField]
    private PlaneObjectVisual _fileDownObject;
    [SerializeField]
    private PlaneObjectVisual _fileUpObject;

    [SerializeField]
    private List<FilesMinigameColorVarDescriptor> _colorVars = new List<FilesMinigameColorVarDescriptor>();

    #endregion

    #region Properties

    /// <summary>
    /// Only checked for being non-empty; slot lookup uses the down object's component ID instead.
    /// </summary>
    public string ID
    {
        get { return _id; }
        set { _id = value; }
    }

    /// <summary>
    /// Replaced with an empty list if serialization left it null, so RefreshGraphics can loop over
    /// it without a null check.
    /// </summary>
    public List<FilesMinigameColorVarDescriptor> ColorVars
    {
        get
        {
            if (_colorVars == null)
                _colorVars = new List<FilesMinigameColorVarDescriptor>();

            return _colorVars;
        }
        set { _colorVars = value; }
    }

    public PlaneObjectVisual FileDownObject
    {
        get { return _fileDownObject; }
        set { _fileDownObject = value; }
    }

    public PlaneObjectVisual FileUpObject
    {
        get { return _fileUpObject; }
        set { _fileUpObject = value; }
    }

    #endregion
}

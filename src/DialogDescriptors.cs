/*
 * Serializable data classes that describe a scripted dialog for the Unity inspector. A dialog
 * holds an ID, an ordered list of text items and a list of components to signal. Each item holds
 * its text or localisation key, a portrait ID, an audio ID and a display time. Portraits pair an
 * ID with a texture object, and items refer to them only by matching ID strings. String setters
 * ignore null, and list getters recreate a null list, so readers can use these members without
 * null checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is a descriptors file for story for game
/// In here should be all of descriptors, that keeps all of story texts for specific scene and events in game
/// </summary>

//////////////////////////////////////////////////////////////////////////////////////////////
////// HERE IS THE DIALOG SECTION
//////////////////////////////////////////////////////////////////////////////////////////////

[Serializable]
public class DialogDescriptor
{
    #region Serialize Fields

    /// <summary>
    /// When true, starting this dialog hides and disables every object in the dialog system's
    /// disable list. When false, starting it shows and enables them.
    /// </summary>
    [SerializeField]
    private bool _disableSomeObject = false;
    /// <summary>
    /// Matched exactly and case-sensitively against the ID passed to StartDialogAction. An empty ID
    /// makes the descriptor fail validation at Start.
    /// </summary>
    [SerializeField]
    private string _dialogID = string.Empty; 
    /// <summary>
    /// Items play in list order from index 0. A dialog with no items fails validation.
    /// </summary>
    [SerializeField]
    private List<DialogItemDescriptor> _dialogItems = new List<DialogItemDescriptor>();
    /// <summary>
    /// Each entry is sent its signal once, when the dialog ends or is skipped.
    /// </summary>
    [SerializeField]
    private List<DialogSignalReceiverDescriptor> _signalDescriptors = new List<DialogSignalReceiverDescriptor>();
    #endregion

    #region Public Properties
    public bool DisableSomeObjects
    {
        get
        {
            return _disableSomeObject;
        }
        set
        {
            _disableSomeObject = value;
        }
    }
    public List<DialogItemDescriptor> DialogItems
    {
        get
        {
            // The setter may store null, so the getter replaces it with an empty list; Count and
            // foreach in the dialog system then never meet null.
            if (_dialogItems == null)
                _dialogItems = new List<DialogItemDescriptor>();
            return _dialogItems;
        }
        set
        {
            _dialogItems = value;
        }
    }
    public string DialogID
    {
        get
        {
            return _dialogID;
        }
        set
        {
            // A null value is ignored and the previous ID is kept, so the ID can only be set to
            // null through serialization.
            if (value == null)
                return;
            _dialogID = value;
        }
    }
    public List<DialogSignalReceiverDescriptor> SignalDescriptors
    {
        get
        {
            if (_signalDescriptors == null)
                _signalDescriptors = new List<DialogSignalReceiverDescriptor>();
            return _signalDescriptors;
        }
        set
        {
            _signalDescriptors = value;
        }
    }
    #endregion
}

[Serializable]
public class DialogItemDescriptor
{
    #region Serialize Fields
    /// <summary>
    /// Seconds the item stays on screen before the dialog advances on its own. Zero means the time
    /// is computed from the text length.
    /// </summary>
    [SerializeField]
    private float _timeForThisItem = 0f;
    [SerializeField]
    private string _dialogItemText = string.Empty;
    /// <summary>
    /// When true, the text is a localisation key, and both the displayed text and the computed
    /// duration use the localised string.
    /// </summary>
    [SerializeField]
    private bool _dialogItemTextAsKey = true;
    /// <summary>
    /// Looked up among the dialog system's portrait descriptors. With no match, no portrait is
    /// shown or hidden for this item.
    /// </summary>
    [SerializeField]
    private string _portraitIDToUse = string.Empty;
    /// <summary>
    /// Played when the item is shown and stopped when it ends or the dialog ends.
    /// </summary>
    [SerializeField]
    private string _audioItem = string.Empty;
    #endregion

    #region Public Properties
    public string PortraitIDToUse
    {
        get
        {
            return _portraitIDToUse;
        }
        set
        {
            if(value == null)
                return;
            _portraitIDToUse = value;
        }
    }
    public string DialogItemText
    {
        get
        {
            return _dialogItemText;    
        }
        set
        {
            if (value == null)
                return;
            _dialogItemText = value;
        }
    }
    public bool DialogItemTextAsKey
    {
        get
        {
            return _dialogItemTextAsKey;
        }
        set
        {
            _dialogItemTextAsKey = value;
        }
    }
    public float TimeForThisItem
    {
        get
        {
            return _timeForThisItem;
        }
        set
        {
            // Negative values are clamped to zero. For example, -2 becomes 0, which selects the
            // length-based duration.
            _timeForThisItem = UnityEngine.Mathf.Max(0f, value);
        }
    }
    public string AudioItem
    {
        get
        {
            return _audioItem;
        }
        set
        {
            if (value == null)
                return;
            _audioItem = value;
        }
    }
    #endregion
}

[Serializable]
public class DialogPortraitDescriptor
{
    #region Serialize Fields
    [SerializeField]
    private PlaneTextureObject _portaitObject;
    [SerializeField]
    private string _dialogPortraitID = string.Empty;
    #endregion

    #region Public Properties
    public PlaneTextureObject PortraitObject
    {
        get
        {
            return _portaitObject;
        }
        set
        {
            _portaitObject = value;
        }
    }
    public string PortraitID
    {
        get
        {
            return _dialogPortraitID;
        }
        set
        {
            if (value == null)
                return;
            _dialogPortraitID = value;
        }
    }
    #endregion
}

[Serializable]
public class DialogSignalReceiverDescriptor
{
    #region Serialize Fields
    [SerializeField]
    private BaseArchitectureComponent _SignalReceiver;
    [SerializeField]
    private string _signal = string.Empty;
    #endregion

    #region Public Properties
    public BaseArchitectureComponent SignalReceiver
    {
        get
        {
            return _SignalReceiver;
        }
        set
        {
            _SignalReceiver = value;
        }

    }
    public string Signal
    {
        get
        {
            return _signal;
        }
        set
        {
            if (value == null)
                return;
            _signal = value;
        }
    }
    #endregion
}

/*
 * Plays dialogs described by DialogDescriptor data. StartDialogAction finds a dialog by ID, sends
 * the start signal, makes it current and shows its first item. Showing an item displays its
 * portrait and text, plays its audio and starts a coroutine that calls EndDialogItem after a fixed
 * or length-based delay. EndDialogItem clears the item and then either shows the next one or calls
 * EndDialog, which sends the end signal, resets state and signals each receiver. Three shared
 * fields hold the state: the current dialog, the item index and a counter that lets stale
 * coroutines recognise they belong to an earlier run. Start only validates the setup and logs
 * errors; it never stops playback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// This is a component designed to manage dialogs with portraits, texts and sounds.
/// It can also send signals that can start specific events in different architecture components.
/// </summary>

[RequireComponent(typeof(DialogSystemComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/DialogSystem/" + "DialogSystemComponent")]
public class DialogSystemComponent : SimpleGameComponent
{
}

/// <summary>
/// Holds all dialog state and behaviour for DialogSystemComponent, which requires it on the same
/// object.
/// </summary>
public class DialogSystemComponentLogic : GraphicArchitectureComponentLogic
{
    #region Serialize Fields

    [SerializeField]
    private PlaneTextObject _dialogText;
    [SerializeField]
    private PlaneTextObject _dialogTextOutline;
    [SerializeField]
    private List<DialogPortraitDescriptor> _dialogPortraitDescriptors= new List<DialogPortraitDescriptor>();
    [SerializeField]
    private List<DialogDescriptor> _dialogDescriptors = new List<DialogDescriptor>();
    /// <summary>
    /// Objects hidden or shown when a dialog starts, depending on that dialog's DisableSomeObjects
    /// flag.
    /// </summary>
    [SerializeField]
    private List<PlaneObject> _listOfObjectsToDisable;
    /// <summary>
    /// Seconds per character used when an item's time is zero. For example, a 20-character text
    /// gives 20 × 0.089 = 1.78 s.
    /// </summary>
    [SerializeField]
    private float _durationAlgTimePerChar = 0.089f;
    /// <summary>
    /// Sent to this component through NewEvent when a dialog starts. The end signal below is sent
    /// when a dialog ends.
    /// </summary>
    [SerializeField]
    private string _signalWhenDialogStart = "dialogShow";
    [SerializeField]
    private string _signalWhenDialogEnd = "dialogHide";

    #endregion

    #region Member Fields

    /// <summary>
    /// Null means no dialog is active. Write it through CurrentDialog so that the static flag stays
    /// in step.
    /// </summary>
    private DialogDescriptor _currentDialog;
    private int _currentDialogItemIndex;
    /// <summary>
    /// Incremented by every StartDialogAction. A coroutine compares it with the value captured when
    /// it was scheduled, so a timer left over from an earlier run of the same dialog at the same
    /// index does nothing.
    /// </summary>
    private int _globalDialogCounter; //that save us from dialog looping

    #endregion

    #region Public Properties
    public List<PlaneObject> ListOfOToDisablebjects
    {
        get
        {
            return _listOfObjectsToDisable;
        }
        set
        {
            _listOfObjectsToDisable = value;
        }
    }

	/// <summary>
	/// This class writes the flag only in CurrentDialog's setter. It is static, so it reflects
	/// whichever instance set it last.
	/// </summary>
	public static bool IsDialogActive_HAX = false;

    /// <summary>
    /// Get/Set PortraitDescriptors for specific scene.
    /// </summary>
    public List<DialogPortraitDescriptor> DialogPortraitsDescriptors
    {
        get
        {
            if (_dialogPortraitDescriptors == null)
                _dialogPortraitDescriptors = new List<DialogPortraitDescriptor>();
            return _dialogPortraitDescriptors;
        }
        set
        {
            _dialogPortraitDescriptors = value;
        }
    }
    /// <summary>
    /// Get/Set Dialog descriptors for specific scene.
    /// </summary>
    public List<DialogDescriptor> DialogDescriptors
    {
        get
        {
            if (_dialogDescriptors == null)
                _dialogDescriptors = new List<DialogDescriptor>();
            return _dialogDescriptors;
        }
        set
        {
            _dialogDescriptors = value;
        }
    }
    public PlaneTextObject DialogTextOutline
    {
        get
        {
            return _dialogTextOutline;
        }
        set
        {
            _dialogTextOutline = value;
        }
    }
    public PlaneTextObject DialogText
    {
        get
        {
            return _dialogText;
        }
        set
        {
            _dialogText = value;
        }
    }
    /// <summary>
    /// Get/Set signal that dialog sends when dialog ends.
    /// </summary>
    public string SignalWhenDialogEnd
    {
        get
        {
            return _signalWhenDialogEnd;
        }
        set
        {
            if (value == null)
                return;
            _signalWhenDialogEnd = value;
        }
    }
    /// <summary>
    /// Get/Set signal that dialog sends when dialog starts.
    /// </summary>
    public string SignalWhenDialogStart
    {
        get
        {
            return _signalWhenDialogStart;
        }
        set
        {
            if (value == null)
                return;
            _signalWhenDialogStart = value;
        }
    }
    /// <summary>
    /// Get/Set for minimum time for each text char,
    /// it is used for compute time for text showing when no predefined time isdefined in its item descriptor.
    /// </summary>
    public float DurationAlgTimePerChar
    {
        get
        {
            return _durationAlgTimePerChar;
        }
        set
        {
            // Clamped to at least 0.0001. For example, 0 or -1 becomes 0.0001, so computed
            // durations stay positive.
            _durationAlgTimePerChar = Mathf.Max(0.0001f, value);
        }
    }
    /// <summary>
    /// Get/Sets Current dialog - it is used also to make decision if dialog is activated or not.
    /// </summary>
    public DialogDescriptor CurrentDialog
    {
        get
        {
            return _currentDialog ;
        }
        private set
        {
            _currentDialog = value;
			// Keeps the static flag equal to whether a dialog is current.
			IsDialogActive_HAX = _currentDialog != null;
        }
    }
    /// <summary>
    /// Current index in dialog items for active dialog.
    /// </summary>
    public int CurrentDialogItemIndex
    {
        get
        {
            return _currentDialogItemIndex;
        }
        private set
        {
            _currentDialogItemIndex = value;
        }
    }

    #endregion

    #region Unity Methods

    /// <summary>
    /// Runs base setup first, then validation, which only logs problems.
    /// </summary>
    public override void Start()
    {
        base.Start();
        CheckDialogSystem();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Returns if specific dialog is correct setup.
    /// </summary>     
    private bool CorrectDialogSignalReceiverDescriptor(DialogSignalReceiverDescriptor desc)
    {
        if (desc == null)
            return false;

        if (string.IsNullOrEmpty(desc.Signal))
            return false;

        if (desc.SignalReceiver == null)
            return false;

        return true;
    }
    /// <summary>
    /// Returns if specific dialog item is correct setup.
    /// </summary>     
    private bool CorrectDialogItemDescriptor(DialogItemDescriptor desc)
    {
        if (desc == null)
            return false;

        if (string.IsNullOrEmpty(desc.DialogItemText))
            return false;

        return true;
    }
    /// <summary>
    /// Returns if specific dialog is correct setup.
    /// </summary>     
    private bool CorrectDialogDescriptor(DialogDescriptor desc)
    {
        if (desc == null)
            return false;

        if (string.IsNullOrEmpty(desc.DialogID))
        {
            Debug.LogError("Dialog Descriptor in DialogSystem has invalid DialogID");
            return false;
        }
        // Only a missing ID or an empty item list makes this return false. Bad items or bad signal
        // entries are logged, but the dialog still counts as correct.
        if (desc.DialogItems.Count < 1)
        {
            Debug.LogError("Number of dialog items is less than 1 in " + desc.DialogID);
            return false;
        }
        foreach (DialogItemDescriptor itemDesc in desc.DialogItems)
        {
            if(!CorrectDialogItemDescriptor(itemDesc))
                Debug.LogError("DialogItem is not correct in " + desc.DialogID);
        }
        foreach (DialogSignalReceiverDescriptor signalDesc in desc.SignalDescriptors)
        {
            
            if (!CorrectDialogSignalReceiverDescriptor(signalDesc))
                Debug.LogError("SignalReceiverDescriptor is not correct in " + desc.DialogID);
        }

        return true;
    }
    /// <summary>
    /// Returns if specific portrait descriptor is correct setup.
    /// </summary>     
    private bool CorrectPortaitDescriptor(DialogPortraitDescriptor desc)
    {
        if (desc == null)
            return false;

        if (string.IsNullOrEmpty(desc.PortraitID))
            return false;

        if (desc.PortraitObject == null)
            return false;

        return true;
    }
    /// <summary>
    /// Checks whole dialog system if there is no mistake in it.
    /// </summary>
    private void CheckDialogSystem()
    {
        if (DialogText == null)
            Debug.LogError("DialogText cannot be null - we wont see any dialog text!");

        if (DialogTextOutline == null)
            Debug.LogError("DialogTextOutline should not be null - we wont see any dialog text outline!");

        if (string.IsNullOrEmpty(SignalWhenDialogStart))
            Debug.LogError("DialogSystem SignalWhenDialogStart should not be empty!");
        
        if (string.IsNullOrEmpty(SignalWhenDialogEnd))
            Debug.LogError("DialogSystem SignalWhenDialogEnd should not be empty!");

        foreach (DialogPortraitDescriptor desc in DialogPortraitsDescriptors)
        {
            if(!CorrectPortaitDescriptor(desc))
				Debug.LogError("PortraitDescriptor in DialogSystem is not correct!");
        }
        foreach (DialogDescriptor desc in DialogDescriptors)
        {
            if(!CorrectDialogDescriptor(desc))
                Debug.LogError("DialogDescriptor in DialogSystem is not correct!");
        }
    }
    /// <summary>
    /// Finds dialog descriptor by its ID.
    /// </summary>
    private DialogDescriptor FindDialogByID(string dialogID)
    {
        foreach (DialogDescriptor desc in DialogDescriptors)
        {
            // The first descriptor with an equal ID wins, so a later duplicate is never found.
            if (desc.DialogID.Equals(dialogID))
                return desc;
        }
        return null;
    }
    /// <summary>
    /// Finds portrait descriptor by its ID.
    /// </summary>
    private DialogPortraitDescriptor FindPortraitDescriptorById(string portraitID)
    {
        foreach (DialogPortraitDescriptor desc in DialogPortraitsDescriptors)
        {
            // The first match wins. An item with an empty portrait ID matches a portrait whose ID
            // is also empty.
            if (desc.PortraitID.Equals(portraitID))
                return desc;
        }
        return null;
    }
    /// <summary>
    /// Returns true/false if dialog is active.
    /// </summary>
    public bool IsDialogActive()
    {
        if (_currentDialog != null)
            return true;
        return false;
    }
    /// <summary>
    /// Preapres features, that continues in dialog if specific waitTime.
    /// </summary>
    private IEnumerator AutomaticContinue(float waitTime, DialogDescriptor desc, int itemIndex, int globalDialogCounter)
    {
        // After the wait, each check confirms that the same dialog, item and run are still
        // current. A Continue, Skip or restart in the meantime changes one of them, and the timer
        // exits without acting.
        yield return new WaitForSeconds(waitTime);
        if (!IsDialogActive())
            yield break;

        // DialogDescriptor does not override Equals, so this compares references.
        if (!CurrentDialog.Equals(desc))
            yield break;

        if (CurrentDialogItemIndex != itemIndex)
            yield break;

        if (_globalDialogCounter != globalDialogCounter)
            yield break;
        EndDialogItem(desc, itemIndex);
    }
    /// <summary>
    /// Shows specific dialog at index in specific dialog descriptor.
    /// </summary>
    private void ShowDialogItem(DialogDescriptor desc, int itemIndex)
    {
        // Out-of-range or null input shows nothing and schedules no timer.
        if (desc == null)
            return;

        if (itemIndex < 0)
            return;

        if (itemIndex >= desc.DialogItems.Count)
            return;

		var dialog = desc.DialogItems[itemIndex];

		// When the lowercased text contains the literal checked here and the profile's _ADD_BOOL3
		// is false, the item is logged and passed straight to EndDialogItem. That call either
		// shows the next item or ends the dialog, so several such items in a row are passed over
		// one after another.
		if (desc.DialogItems[itemIndex].DialogItemText.ToLower().Contains("jane") && MonoSingleton<ProfileManager>.Instance.ActiveProfile._ADD_BOOL3 == false)
		{
			Debug.Log("Skiping Jane's Part:" + desc.DialogItems[itemIndex].DialogItemText);
			EndDialogItem(desc, itemIndex);
			return;
		}

        DialogPortraitDescriptor pDesc = FindPortraitDescriptorById(dialog.PortraitIDToUse);
        if (pDesc != null)
        {
            // Makes the matching portrait visible. With no match, the portrait state is left as it
            // is.
            GeneralCommands.SetVisibleAndEnabled(true, pDesc.PortraitObject, false, true);
        }

        // The text and its outline get the same content, with the same key flag, so both resolve
        // localisation alike.
        GeneralCommands.SetText(true, DialogText, dialog.DialogItemText, dialog.DialogItemTextAsKey);
        GeneralCommands.SetText(true, DialogTextOutline, dialog.DialogItemText, dialog.DialogItemTextAsKey);
        AudioManager.PlaySound(dialog.AudioItem);

        // A nonzero time is used as set. The item setter guarantees it is positive here.
        if (dialog.TimeForThisItem != 0f)
        {
            StartCoroutine(AutomaticContinue(dialog.TimeForThisItem, desc, itemIndex, _globalDialogCounter));
            return;
        }
        //we have not specified waiting time - lets compute it
        string textItem = dialog.DialogItemText;
        // For a key, the length is measured on the localised string, so the delay fits what is
        // actually displayed.
        if (dialog.DialogItemTextAsKey)
        {
            textItem = LocalisationManager.GetItem(dialog.DialogItemText);
        }
        // For example, a localised text of 30 characters gives 30 × 0.089 = 2.67 s. The current
        // counter is captured for the staleness check.
        StartCoroutine(AutomaticContinue(textItem.Length * DurationAlgTimePerChar, desc, itemIndex, _globalDialogCounter));
    }
    /// <summary>
    /// Ends dialog text at index in active dialog descriptor.
    /// </summary>
    private void EndDialogItem(DialogDescriptor desc, int itemIndex)
    {
        if (desc == null)
            return;

        if (itemIndex < 0)
            return;

        if (itemIndex >= desc.DialogItems.Count)
            return;

        DialogItemDescriptor item = desc.DialogItems[itemIndex];
        DialogPortraitDescriptor pDesc = FindPortraitDescriptorById(item.PortraitIDToUse);
        if (pDesc != null)
        {
            // Hides this item's portrait before the next item can show its own.
            GeneralCommands.SetVisibleAndEnabled(true, pDesc.PortraitObject, true, false);
        }
        GeneralCommands.SetText(true, DialogText, string.Empty, false);
        GeneralCommands.SetText(true, DialogTextOutline, string.Empty, false);
        AudioManager.StopSound(item.AudioItem);

        // The last item ends the whole dialog. Otherwise the index advances and the next item of
        // the current dialog is shown.
        if (itemIndex == desc.DialogItems.Count - 1)
            EndDialog();
        else
        {
            CurrentDialogItemIndex ++;
            ShowDialogItem(CurrentDialog, CurrentDialogItemIndex);
        }
    }
    /// <summary>
    /// Ends active dialog
    /// </summary>
    private void EndDialog()
    {
        if (!IsDialogActive())
            return;
        // The index has not been reset yet, so it still points at the item being ended, whose
        // portrait is hidden here.
        DialogPortraitDescriptor pDesc = FindPortraitDescriptorById(CurrentDialog.DialogItems[CurrentDialogItemIndex].PortraitIDToUse);
        if (pDesc != null)
        {
            GeneralCommands.SetVisibleAndEnabled(true, pDesc.PortraitObject, true, false);
        }
        // Sent while CurrentDialog is still set.
        NewEvent(new SignalEvent(this, SignalWhenDialogEnd));

        // Kept because CurrentDialog is cleared below, but its signal descriptors are still
        // needed.
        DialogDescriptor descToFinish = CurrentDialog;
        AudioManager.StopSound(descToFinish.DialogItems[CurrentDialogItemIndex].AudioItem);
        // State is reset before the receivers are signalled, after which the dialog counts as
        // inactive.
        CurrentDialog = null;
        CurrentDialogItemIndex = 0;
        foreach (DialogSignalReceiverDescriptor desc in descToFinish.SignalDescriptors)
        {
            // Looks the receiver up by ID in the scene. If it is not found, that signal is
            // skipped.
            BaseArchitectureComponent comp = GeneralCommands.Get_BaseArchitectureComponent_FromScene(desc.SignalReceiver.ArchitectureComponentID);
            if (comp != null)
            {
                comp.ArchitectureComponentLogic.NewEvent(new SignalEvent(this, desc.Signal));
            }
        }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Starts specific action for some dialog descriptor using its ID.
    /// </summary>
    public void StartDialogAction(string dialogID)
    {
        // Starting while another dialog runs ends the old one first, including its end signal and
        // receiver signals.
        if (IsDialogActive())
            SkipCurrentDialogAction();

        DialogDescriptor desc = FindDialogByID(dialogID);
        // An unknown ID does nothing, although a previously active dialog has already been ended.
        if (desc == null)
            return;

        NewEvent(new SignalEvent(this, SignalWhenDialogStart));
        CurrentDialog = desc;
        CurrentDialogItemIndex = 0;
        // Invalidates timers from earlier runs. See AutomaticContinue.
        _globalDialogCounter++;

        // The item is shown before the objects are toggled. If every item is passed over and the
        // dialog ends inside this call, CurrentDialog is null and the objects are shown and
        // enabled.
        ShowDialogItem(CurrentDialog, CurrentDialogItemIndex);

        if (CurrentDialog != null && CurrentDialog.DisableSomeObjects)
        {
            if (ListOfOToDisablebjects != null)
            {
                foreach (PlaneObject obj in ListOfOToDisablebjects)
                {
                    if (obj == null)
                        continue;

                    // Each listed object is found again in the scene by its
                    // ArchitectureComponentID, then hidden and disabled.
                    PlaneObject plo = GeneralCommands.Get_BaseArchitectureComponent_FromScene(obj.ArchitectureComponentID) as PlaneObject;
                    plo.PlaneObjectHidden = true;
                    plo.PlaneObjectEnabled = false;
                }
            }
        }
        else
        {
            if (ListOfOToDisablebjects != null)
            {
                foreach (PlaneObject obj in ListOfOToDisablebjects)
                {
                    if (obj == null)
                        continue;

                    // Same lookup; here the objects are made visible and enabled.
                    PlaneObject plo = GeneralCommands.Get_BaseArchitectureComponent_FromScene(obj.ArchitectureComponentID) as PlaneObject;
                    plo.PlaneObjectHidden = false;
                    plo.PlaneObjectEnabled = true;
                }
            }
        }
    }
    /// <summary>
    /// Skips current dialog and terminates it.
    /// </summary>
    public void SkipCurrentDialogAction()
    {
        if (!IsDialogActive())
            return;
        EndDialog();
    }
    /// <summary>
    /// Continues in current dialog with next dialog item.
    /// </summary>
    public void ContinueInCurrentDialogAction()
    {
        // Ends the current item at once. Its pending timer then sees a changed index or an
        // inactive dialog and stops.
        if (!IsDialogActive())
            return;
        EndDialogItem(CurrentDialog, CurrentDialogItemIndex);
    }
    /// <summary>
    /// Removes dialog at specific index.
    /// </summary>
    public void RemoveDialogDescriptorAtIndex(int index)
    {
        // An out-of-range index is ignored.
        if (index < 0)
            return;

        if (index >= DialogDescriptors.Count)
            return;
        DialogDescriptors.RemoveAt(index);
    }
    #endregion
}

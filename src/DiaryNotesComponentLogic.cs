/*
 * Tracks which diary notes the player has collected and shows one note at a time: its page
 * counter, title, picture and a scrolled window of its body text. Add, remove, clear and page
 * actions change CurrentDiaryNotes and CurrentNoteIndex, then call RefreshDisplay to rewrite the
 * text objects and the picture state. While the diary is visible, OnGUI draws a vertical slider
 * whose value goes through ActualScrollValue, which re-cuts the body text by calling
 * RefreshBodyText. Start validates the inspector setup, and Update recomputes the GUI scaling and
 * slider rectangle every frame. The list is saved as note IDs and rebuilt from the descriptors on
 * load.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class DiaryNotesComponentLogic : WithGUIElementsComponentLogic
{
    [SerializeField]
    private PlaneTextObject _pageCounterRight = null;

    [SerializeField]
    private PlaneTextObject _noteTitleTextObject = null;

    [SerializeField]
    private PlaneTextObject _noteBodyTextObject = null;

    /// <summary>
    /// Picture descriptors, matched by DiaryNotePictureID against each note's NotePictureID when a
    /// page's picture is shown or released.
    /// </summary>
    [SerializeField]
    private List<DiaryNotePictureDescriptor> _diaryNotePictureDescriptors = new
        List<DiaryNotePictureDescriptor>();

    /// <summary>
    /// Every note that can be collected; AddDiaryNoteAction and loading only accept IDs found here.
    /// </summary>
    [SerializeField]
    private List<DiaryNoteDescriptor> _diaryNoteDescriptors = new
        List<DiaryNoteDescriptor>();

    /// <summary>
    /// Signal names raised through NewEvent by ShowDiaryNotesAction and HideDiaryNotesAction; the
    /// property setters ignore null.
    /// </summary>
    [SerializeField]
    private string _signalWhenDiaryNotesShow = "diaryNotesShow";

    [SerializeField]
    private string _signalWhenDiaryNotesHide = "diaryNotesHide";

    [SerializeField]
    private string _diaryNoteScrollAudioItem = "diary_page";

    [SerializeField]
    private string _diaryNotesShowAudioItem = "diary_page";

    [SerializeField]
    private string _nextDiarypageParticle = "nextDiaryPage";

    /// <summary>
    /// Slider size in reference GUI pixels; half of it is subtracted from the centre so the
    /// rectangle is centred on ScrollBarCenter.
    /// </summary>
    [SerializeField]
    private Vector2 _scrollBarSize = new Vector2(10, 355);

    /// <summary>
    /// Offset from the reference screen centre, e.g. with 1280x720 reference the slider's left edge
    /// is 640 + 1065 - 10/2 = 1700 and its top is 360 + 325 - 355/2 = 507.5.
    /// </summary>
    [SerializeField]
    private Vector2 _scrollBarCenter = new Vector2(1065, 325);

    [SerializeField]
    private GUISkin _optionalGuiSkin = null;

    /// <summary>
    /// How many wrapped body lines are visible at once; longer bodies are windowed by the scroll
    /// value.
    /// </summary>
    [SerializeField]
    private int _numberOfLinesInNoteBody = 8;

    /// <summary>
    /// Line width handed to NewLineFillingAlg when the body text is wrapped.
    /// </summary>
    [SerializeField]
    private int _numberOfCharacterInLineOfNoteBody = 25;

    public int NumberOfCharacterInLineOfNoteBody
    {
        get { return _numberOfCharacterInLineOfNoteBody; }
        // Clamped to at least 1 when set through this property.
        set { _numberOfCharacterInLineOfNoteBody = Mathf.Max(1, value); }
    }
    public int NumberOfLinesInNoteBody
    {
        get { return _numberOfLinesInNoteBody; }
        set { _numberOfLinesInNoteBody = Mathf.Max(1, value); }
    }
    public GUISkin OptionalGuiSkin
    {
        get { return _optionalGuiSkin; }
        set { _optionalGuiSkin = value; }
    }
    public Vector2 ScrollBarSize
    {
        get { return _scrollBarSize; }
        set { _scrollBarSize = value; }
    }
    public Vector2 ScrollBarCenter
    {
        get { return _scrollBarCenter; }
        set { _scrollBarCenter = value; }
    }

    private float _actualScrollValue = 0f;
    /// <summary>
    /// Scroll position between 0 and 1; the setter clamps the value and only rebuilds the body text
    /// when the clamped value differs, so the slider's per-frame assignment in OnGUI costs nothing
    /// while it is not moved.
    /// </summary>
    private float ActualScrollValue
    {
        get
        {
            return _actualScrollValue;
        }
        set
        {
            float newCheckedValue = Mathf.Clamp01(value);
            if(_actualScrollValue == newCheckedValue)
            {
                return;//NO UPDATE
            }
            _actualScrollValue = newCheckedValue;
            RefreshBodyText();
        }
    }

    public string NextDiaryPageParticle
    {
        get { return _nextDiarypageParticle; }
        set { _nextDiarypageParticle = value; }
    }

    /// <summary>
    /// Null lists are replaced by empty ones on read so the lookup loops can iterate without a null
    /// check.
    /// </summary>
    public List<DiaryNotePictureDescriptor> DiaryNotePictureDescriptors
    {
        get
        {
            if(_diaryNotePictureDescriptors == null)
            {
                _diaryNotePictureDescriptors = new List<DiaryNotePictureDescriptor>();
            }
            return _diaryNotePictureDescriptors;
        }
        set
        {
            _diaryNotePictureDescriptors = value;
        }
    }
    public List<DiaryNoteDescriptor> DiaryNoteDescriptors
    {
        get
        {
            if(_diaryNoteDescriptors == null)
            {
                _diaryNoteDescriptors = new List<DiaryNoteDescriptor>();
            }
            return _diaryNoteDescriptors;
        }
        set
        {
            _diaryNoteDescriptors = value;
        }
    }

    public PlaneTextObject NoteBodyTextObject
    {
        get { return _noteBodyTextObject; }
        set { _noteBodyTextObject = value; }
    }
    public PlaneTextObject NoteTitleTextObject
    {
        get { return _noteTitleTextObject; }
        set { _noteTitleTextObject = value; }
    }
    public PlaneTextObject PageCounterRight
    {
        get { return _pageCounterRight; }
        set { _pageCounterRight = value; }
    }

    public string SignalWhenDiaryNotesHide
    {
        get { return _signalWhenDiaryNotesHide; }
        set
        {
            if(value == null)
            {
                return;
            }
            _signalWhenDiaryNotesHide = value;
        }
    }
    public string SignalWhenDiaryNotesShow
    {
        get { return _signalWhenDiaryNotesShow; }
        set
        {
            if(value == null)
            {
                return;
            }
            _signalWhenDiaryNotesShow = value;
        }
    }

    public string DiaryNoteScrollAudioItem
    {
        get { return _diaryNoteScrollAudioItem; }
        set { _diaryNoteScrollAudioItem = value; }
    }
    public string DiaryNotesShowAudioItem
    {
        get { return _diaryNotesShowAudioItem; }
        set { _diaryNotesShowAudioItem = value; }
    }
    #region FIELDS_AND_PROPERTIES
    /// <summary>
    /// Collected notes in the order they were added; this order gives the page numbers and the
    /// saved order.
    /// </summary>
    private List<DiaryNoteDescriptor> _currentDiaryNotes = new List<DiaryNoteDescriptor>();

    /// <summary>
    /// Gates the slider drawing in OnGUI and makes show and hide run at most once per state change.
    /// </summary>
    private bool _currentlyVisible = false;
    private int _currentNoteIndex = 0;

    public List<DiaryNoteDescriptor> CurrentDiaryNotes
    {
        get
        {
            if(_currentDiaryNotes == null)
            {
                _currentDiaryNotes = new List<DiaryNoteDescriptor>();
            }
            return _currentDiaryNotes;
        }
        private set { _currentDiaryNotes = value; }
    }
    public bool CurrentlyVisible
    {
        get { return _currentlyVisible; }
        private set { _currentlyVisible = value; }
    }
    public int CurrentNoteIndex
    {
        get { return _currentNoteIndex; }
        // Only the lower bound is enforced here; the index may exceed the last page, so
        // RefreshDisplay and RefreshBodyText clamp it again.
        private set { _currentNoteIndex = Mathf.Max(0, value); }
    }

    #endregion

    public override void Start()
    {
        base.Start();
        CheckDiaryNotesComponent();

        ActualScrollValue = 0f;//recalculate body text

        // Initial scaling; Update replaces it and the rectangle every frame.
        _guiScaling = new Vector3(Screen.width / 1280f, Screen.height / 768f, 1f);

        _scrollBarRect = new Rect(640 + ScrollBarCenter.x - ScrollBarSize.x / 2,
                                  384 + ScrollBarCenter.y - ScrollBarSize.y / 2,
                                  ScrollBarSize.x,
                                  ScrollBarSize.y);
    }

    /// <summary>
    /// True for aspect ratios near 4:3, e.g. 1024/768 ≈ 1.33 passes while 1280/720 ≈ 1.78 does not.
    /// </summary>
    private bool IsIn43AS(float screenAR)
    {
        return (screenAR > 1.3f) && (screenAR < 1.5f);
    }

    public override void Update()
    {
        base.Update();
        // Picks a 1024x768 reference for 4:3 screens and 1280x720 otherwise; scaling is screen
        // size divided by the reference, so 1920x1080 gives 1.5 on both axes.
        if(IsIn43AS((float)Screen.width / (float)Screen.height))
        {
            _guiScaling = new Vector3(Screen.width / 1024f, Screen.height / 768f, 1f);

            // The reference centre (512, 384) plus ScrollBarCenter, shifted by half the slider
            // size.
            _scrollBarRect = new Rect(512 + ScrollBarCenter.x - ScrollBarSize.x / 2,
                                      384 + ScrollBarCenter.y - ScrollBarSize.y / 2,
                                      ScrollBarSize.x,
                                      ScrollBarSize.y);
        }
        else
        {
            _guiScaling = new Vector3(Screen.width / 1280f, Screen.height / 720f, 1f);

            _scrollBarRect = new Rect(640 + ScrollBarCenter.x - ScrollBarSize.x / 2,
                          360 + ScrollBarCenter.y - ScrollBarSize.y / 2,
                          ScrollBarSize.x,
                          ScrollBarSize.y);
        }
    }

    #region GUI_FIELDS_AND_METHODS

    private Vector3 _guiScaling = Vector3.one;
    private Rect _scrollBarRect = new Rect();

    /// <summary>
    /// The slider is drawn only while the diary is visible and holds at least one note.
    /// </summary>
    public void OnGUI()
    {
        base.OnGUI();

        if(CurrentlyVisible == false)
        {
            return;
        }
        if(CurrentDiaryNotes.Count <= 0)
        {
            return;
        }

        // Scales the GUI so the rectangle, given in reference units, lands on the same relative
        // spot at any resolution.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, _guiScaling);

        if(OptionalGuiSkin != null)
        {
            // The result is written back through the property so it is clamped and the body text
            // is re-cut whenever the thumb moves.
            ActualScrollValue = GUI.VerticalSlider(_scrollBarRect, ActualScrollValue, 0, 1, OptionalGuiSkin.verticalSlider, OptionalGuiSkin.verticalSliderThumb);
        }
        else
        {
            ActualScrollValue = GUI.VerticalSlider(_scrollBarRect, ActualScrollValue, 0, 1);
        }
    }

    #endregion

    /// <summary>
    /// Expects exactly one string in the layout written by GetObjectDataForSaving; any other shape
    /// clears the notes.
    /// </summary>
    public override void LoadObjectFromSavedData(string[] dataHolders)
    {
        if (dataHolders == null)
        {
            ClearDiaryNotesAction();
            return;
        }
        if (dataHolders.Length != 1)
        {
            ClearDiaryNotesAction();
            return;
        }

        StringReader sr = null;
        try
        {
            sr = new StringReader(dataHolders[0]);
            CurrentDiaryNotes.Clear();

            // Layout is the note count, the saved page index, then one note ID per line.
            int currentNumber = int.Parse(sr.ReadLine());
            int savedCurrentIndex = int.Parse(sr.ReadLine());

            for (int i = 0; i < currentNumber; i++)
            {
                // IDs no longer in DiaryNoteDescriptors are skipped, so the restored list can be
                // shorter than the saved count.
                DiaryNoteDescriptor desc = FindNoteDescriptorByID(sr.ReadLine());
                if (desc == null)
                {
                    continue;
                }
                CurrentDiaryNotes.Add(desc);
            }
            // Restored without an upper clamp; RefreshDisplay clamps it to the rebuilt list.
            CurrentNoteIndex = savedCurrentIndex;
            RefreshDisplay();

        }
        catch
        {
            // A missing or non-numeric header line throws from int.Parse and ends here, leaving an
            // empty diary.
            ClearDiaryNotesAction();
            return;
        }
        finally
        {
            if (sr != null)
            {
                sr.Close();
            }
        }
    }
    /// <summary>
    /// Two notes with the second page open save as "2", "1", then both IDs, each on its own line.
    /// </summary>
    public override string[] GetObjectDataForSaving()
    {
        string[] dataToReturn = new string[1];
        StringBuilder sb = new StringBuilder();

        sb.AppendLine(CurrentDiaryNotes.Count.ToString());
        sb.AppendLine(CurrentNoteIndex.ToString());

        foreach (var item in CurrentDiaryNotes)
        {
            sb.AppendLine(item.DiaryNoteID);
        }

        dataToReturn[0] = sb.ToString();

        return dataToReturn;
    }

    #region CHECKS

    /// <summary>
    /// A missing ID fails silently, while a missing picture object is also logged with the ID.
    /// </summary>
    private bool CorrectDiaryNotePictureDescriptor(DiaryNotePictureDescriptor desc)
    {
        if(desc == null)
        {
            return false;
        }
        if(string.IsNullOrEmpty(desc.DiaryNotePictureID))
        {
            return false;
        }
        if(desc.DiaryNotePictureObject == null)
        {
            Debug.LogError("DiaryNotePicture descriptor with ID:" + desc.DiaryNotePictureID + " is missing picture object!");
            return false;
        }
        return true;
    }
    /// <summary>
    /// A note needs its own ID, both text keys and a picture ID to pass.
    /// </summary>
    private bool CorrectDiaryNoteDescriptor(DiaryNoteDescriptor desc)
    {
        if(desc == null)
        {
            return false;
        }
        if(string.IsNullOrEmpty(desc.DiaryNoteID))
        {
            return false;
        }
        if(string.IsNullOrEmpty(desc.NoteBodyTextKey))
        {
            Debug.LogError("DiaryNote descriptor with ID:" + desc.DiaryNoteID + " is missing NoteBodyTextKey!");
            return false;
        }
        if(string.IsNullOrEmpty(desc.NoteTitleTextKey))
        {
            Debug.LogError("DiaryNote descriptor with ID:" + desc.DiaryNoteID + " is missing NoteTitleTextKey!");
            return false;
        }
        if(string.IsNullOrEmpty(desc.NotePictureID))
        {
            Debug.LogError("DiaryNote descriptor with ID:" + desc.DiaryNoteID + " is missing NotePictureID!");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only logs problems; invalid descriptors stay in the lists and can still be found by the
    /// lookups.
    /// </summary>
    private void CheckDiaryNotesComponent()
    {
        foreach(var item in DiaryNotePictureDescriptors)
        {
            if(CorrectDiaryNotePictureDescriptor(item) == false)
            {
                Debug.LogError("DiaryNotePicture descriptor is wrong!");
            }
        }

        foreach(var item in DiaryNoteDescriptors)
        {
            if(CorrectDiaryNoteDescriptor(item) == false)
            {
                Debug.LogError("DiaryNoteDescriptor is wrong!");
            }
        }

        if(PageCounterRight == null)
        {
            Debug.LogError("DiaryNoteComponent is missing PageCounter Right");
        }
        if(NoteTitleTextObject == null)
        {
            Debug.LogError("DiaryNoteComponent is missing NoteTitleTextObject");
        }
        if(NoteBodyTextObject == null)
        {
            Debug.LogError("DiaryNoteComponent is missing NoteBodyTextObject");
        }

        if(string.IsNullOrEmpty(SignalWhenDiaryNotesShow))
        {
            Debug.LogWarning("DiaryNoteComponent SignalWhenDiaryNotesShow should not be empty!");
        }
        if(string.IsNullOrEmpty(SignalWhenDiaryNotesHide))
        {
            Debug.LogWarning("DiaryNoteComponent SignalWhenDiaryNotesHide should not be empty!");
        }
    }

    #endregion

    #region GET
    /// <summary>
    /// Case-sensitive comparison against the IDs of the collected notes.
    /// </summary>
    private bool IsNoteInCurrent(string noteID)
    {
        if (string.IsNullOrEmpty(noteID))
        {
            return false;
        }

        foreach (var desc in CurrentDiaryNotes)
        {
            if (desc.DiaryNoteID.Equals(noteID))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first match, so a duplicate ID resolves to the earlier descriptor; a null ID
    /// finds nothing.
    /// </summary>
    private DiaryNoteDescriptor FindNoteDescriptorByID(string noteID)
    {
        foreach (var item in DiaryNoteDescriptors)
        {
            if (item.DiaryNoteID.Equals(noteID))
            {
                return item;
            }
        }
        return null;
    }

    private DiaryNotePictureDescriptor FindNotePictureDescriptorByID(string pictureID)
    {
        foreach (var item in DiaryNotePictureDescriptors)
        {
            if (item.DiaryNotePictureID.Equals(pictureID))
            {
                return item;
            }
        }
        return null;
    }
    #endregion

    #region ACTIONS
    /// <summary>
    /// Duplicates and unknown IDs are rejected with a warning; a new note is appended at the end,
    /// so the open page keeps its index.
    /// </summary>
    public void AddDiaryNoteAction(string noteID)
    {
        if(IsNoteInCurrent(noteID))
        {
            Debug.LogWarning("Note with ID: " + noteID + " is already in current objectives!");
            return;
        }
        DiaryNoteDescriptor desc = FindNoteDescriptorByID(noteID);
        if(desc == null)
        {
            Debug.LogWarning("Note with ID: " + noteID + " cannot be added because it is not in note descriptors!");
            return;
        }

        CurrentDiaryNotes.Add(desc);
        RefreshDisplay();
    }
    public void RemoveDiaryNoteAction(string noteID)
    {
        if (IsNoteInCurrent(noteID) == false)
        {
            Debug.LogWarning("Note with ID: " + noteID + " cannot be removed becuase it is not in current notes!");
            return;
        }
        if(RemoveFromCurrentNotes(noteID))
        {
            RefreshDisplay();
        }
    }
    /// <summary>
    /// Removes only the first note with this ID. Its picture is passed to DisablePictureAtIndex
    /// while the index still points at it, and the current index moves back when the removed page
    /// was at or before it. With [A, B, C] open on C (index 2), removing A leaves index 1, still C;
    /// removing A while on A leaves index 0 on B.
    /// </summary>
    private bool RemoveFromCurrentNotes(string noteID)
    {
        for (int i = 0; i < CurrentDiaryNotes.Count; i++)
        {
            if (CurrentDiaryNotes[i] == null)
            {
                continue;
            }
            if (CurrentDiaryNotes[i].DiaryNoteID.Equals(noteID))
            {
                DisablePictureAtIndex(i);
                CurrentDiaryNotes.RemoveAt(i);
                if (i <= CurrentNoteIndex)
                {
                    CurrentNoteIndex--;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only the open page's picture is passed to DisablePictureAtIndex before the list is emptied
    /// and the index reset.
    /// </summary>
    public void ClearDiaryNotesAction()
    {
        if (CurrentDiaryNotes.Count <= 0)
        {
            return;
        }

        DisablePictureAtIndex(CurrentNoteIndex);
        CurrentDiaryNotes.Clear();
        CurrentNoteIndex = 0;
        RefreshDisplay();
    }
    /// <summary>
    /// Out-of-range indexes are ignored, so the page actions can pass the neighbouring index
    /// without checking it.
    /// </summary>
    private void DisablePictureAtIndex(int indexInCurrent)
    {
        if(indexInCurrent < 0)
        {
            return;
        }
        if(indexInCurrent >= CurrentDiaryNotes.Count)
        {
            return;
        }
        DiaryNotePictureDescriptor picDesc = FindNotePictureDescriptorByID(CurrentDiaryNotes[indexInCurrent].NotePictureID);
        if (picDesc != null)
        {
            // Passes the picture object with the flag pair inverted from the one RefreshDisplay
            // uses for the open page.
            GeneralCommands.SetVisibleAndEnabled(true, picDesc.DiaryNotePictureObject, true, false);
        }
    }
    private void RefreshDisplay()
    {
        if (CurrentDiaryNotes.Count <= 0)
        {
            GeneralCommands.SetText(true, PageCounterRight, string.Empty, false);
            GeneralCommands.SetText(true, NoteTitleTextObject, string.Empty, false);
            GeneralCommands.SetText(true, NoteBodyTextObject, string.Empty, false);
        }
        else
        {
            // Clamps to a valid page, e.g. a loaded index of 7 with three notes shows the third
            // page.
            int actualIndex = Mathf.Clamp(CurrentNoteIndex, 0, CurrentDiaryNotes.Count - 1);

            DiaryNotePictureDescriptor currentPicDesc = FindNotePictureDescriptorByID(CurrentDiaryNotes[actualIndex].NotePictureID);
            if(currentPicDesc != null)
            {
                GeneralCommands.SetVisibleAndEnabled(true, currentPicDesc.DiaryNotePictureObject, false, true);
            }

            // One-based counter, e.g. the second of five notes reads "2 / 5".
            GeneralCommands.SetText(true, PageCounterRight, (actualIndex + 1) + " / " + CurrentDiaryNotes.Count, false);
            // The title goes in as its text key with the last argument true, while the body is
            // localized in ProcessBodyString and passed with false.
            GeneralCommands.SetText(true, NoteTitleTextObject, CurrentDiaryNotes[actualIndex].NoteTitleTextKey, true);

            // Starts the new page at the top; the body is set on the next line anyway because the
            // setter skips the refresh when the value was already 0.
            ActualScrollValue = 0f;//recalculate body text

            GeneralCommands.SetText(true, NoteBodyTextObject, ProcessBodyString(CurrentDiaryNotes[actualIndex].NoteBodyTextKey), false);
        }
    }
    /// <summary>
    /// Called from the ActualScrollValue setter; only the body text changes, so scrolling leaves
    /// the title, counter and picture alone.
    /// </summary>
    private void RefreshBodyText()
    {
        if (CurrentDiaryNotes.Count <= 0)
        {
            GeneralCommands.SetText(true, NoteBodyTextObject, string.Empty, false);
        }
        else
        {
            int actualIndex = Mathf.Clamp(CurrentNoteIndex, 0, CurrentDiaryNotes.Count - 1);
            GeneralCommands.SetText(true, NoteBodyTextObject, ProcessBodyString(CurrentDiaryNotes[actualIndex].NoteBodyTextKey), false);
        }
    }

    private string ProcessBodyString(string Key)
    {
        string translatedString = LocalisationManager.GetItem(Key);
        string filledString = PlaneTextObject.NewLineFillingAlg(translatedString, NumberOfCharacterInLineOfNoteBody);

        try
        {
            List<string> lines = new List<string>();
            StringReader stR = new StringReader(filledString);
            while(true)
            {
                string line = stR.ReadLine();
                if(line == null)
                {
                    break;
                }
                lines.Add(line);
            }

            if(lines.Count <= NumberOfLinesInNoteBody)
            {
                return filledString;
            }

            int possibleScrollValues = (lines.Count - NumberOfLinesInNoteBody) + 1;

            int indexToOmmitFromLines = Mathf.FloorToInt(ActualScrollValue / (1f / possibleScrollValues));
            indexToOmmitFromLines = Mathf.Clamp(indexToOmmitFromLines, 0, possibleScrollValues - 1);

            StringBuilder sb = new StringBuilder();
            for(int i = indexToOmmitFromLines; i < indexToOmmitFromLines + NumberOfLinesInNoteBody; i++)
            {
                sb.AppendLine(lines[i]);
            }

            return sb.ToString();
        }
        catch(System.Exception)
        {
        }
        return filledString;
    }

    /// <summary>
    /// On the last page the clamp leaves the index unchanged, so no sound, picture change or
    /// particle happens.
    /// </summary>
    public void ScrollDiaryNotesRightAction()
    {
        if (CurrentDiaryNotes.Count <= 0)
        {
            return;
        }
        
        int newIndex = CurrentNoteIndex;

        newIndex = Mathf.Clamp(newIndex + 1, 0, CurrentDiaryNotes.Count - 1);

        if(CurrentNoteIndex != newIndex)
        {
            AudioManager.PlaySound(DiaryNoteScrollAudioItem);
            CurrentNoteIndex = newIndex;
            // The page just left is now at index - 1; its picture is passed to
            // DisablePictureAtIndex before the new page is shown.
            DisablePictureAtIndex(CurrentNoteIndex - 1);
            RefreshDisplay();

            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(NextDiaryPageParticle, new Vector2(458, 50));
        }
    }
    public void ScrollDiaryNotesLeftAction()
    {
        if (CurrentDiaryNotes.Count <= 0)
        {
            return;
        }
        
        int newIndex = CurrentNoteIndex;

        newIndex = Mathf.Clamp(newIndex - 1, 0, CurrentDiaryNotes.Count - 1);

        if (CurrentNoteIndex != newIndex)
        {
            AudioManager.PlaySound(DiaryNoteScrollAudioItem);
            CurrentNoteIndex = newIndex;
            // The page just left is now at index + 1.
            DisablePictureAtIndex(CurrentNoteIndex + 1);
            RefreshDisplay();

            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(NextDiaryPageParticle, new Vector2(458, 50));
        }
    }

    /// <summary>
    /// Raises the show signal and plays the sound and particle only on the change from hidden to
    /// visible.
    /// </summary>
    public void ShowDiaryNotesAction()
    {
        if(CurrentlyVisible)
        {
            return;
        }

        NewEvent(new SignalEvent(this, SignalWhenDiaryNotesShow));

        AudioManager.PlaySound(_diaryNotesShowAudioItem);
        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(NextDiaryPageParticle, new Vector2(458, 50));

        CurrentlyVisible = true;
    }
    /// <summary>
    /// Hiding only raises its signal and clears the flag; the texts keep their content.
    /// </summary>
    public void HideDiaryNotesAction()
    {
        if(CurrentlyVisible == false)
        {
            return;
        }

        NewEvent(new SignalEvent(this, SignalWhenDiaryNotesHide));

        CurrentlyVisible = false;
    }
    #endregion
}

/*
 * Shared lifecycle for minigame logic components. Subclasses implement EndingCondition and call
 * CheckForEndgame after a move. EndMinigame plays the completion sound, sets MinigameEnded and
 * sends the end signal, at most once per component. A StartNewMinigameEvent arriving through
 * NewEvent calls StartNewMinigameGame, and the O key skips the game for one specific profile name.
 */
using UnityEngine;

public abstract class BaseMinigameComponentLogic : GraphicArchitectureComponentLogic 
{
	#region Inspector Variables
	
    [SerializeField]
    private string _hintAudioItem;
	[SerializeField]
	private string _completeMinigameAudioItem = string.Empty;
	/// <summary>
	/// Signal sent by EndMinigame; the property setter ignores null assignments.
	/// </summary>
	[SerializeField]
	private string _endMinigameSignal = "minigameEnded";
	#endregion
	
	#region Variables
	
	/// <summary>
	/// Set only by EndMinigame and never cleared here, so later end or check calls do nothing.
	/// </summary>
	private bool _minigameEnded;
	
	#endregion
	
	#region Properties
	
	public string CompleteMinigameAudioItem {get { return _completeMinigameAudioItem; } set {_completeMinigameAudioItem = value; } }
	public string HintAudioItem { get { return _hintAudioItem; } set { _hintAudioItem = value; } }

    public string EndMinigameSignal
    {
        get { return _endMinigameSignal; }
        set
        {
            if (value != null)
            {
                _endMinigameSignal = value;
            }
        }
    }

    /// <summary>
    /// Minigame ended state
    /// </summary>
	public bool MinigameEnded {  get {return _minigameEnded; } private set {_minigameEnded = value; } }
	
	#endregion
	
	#region UnityMethods

	public override void Update()
    {
    	base.Update();
        // O ends the minigame through SkipMinigameGame without checking EndingCondition, but only
        // when the active profile's player name equals a fixed string.
        if (Input.GetKeyDown(KeyCode.O) && MonoSingleton<ProfileManager>.Instance.ActiveProfile.PlayerName.Equals("criminal"))
        {
            Debug.Log("Pressed O while playing minigame - SKIP MINIGAME.");
            SkipMinigameGame();
        }
    }
	
	#endregion
	
	#region Public Methods
    
    public virtual void OnDestroy()
    {
    }
	
	/// <summary>
	/// Used to start minigame
	/// </summary>
	public virtual void StartNewMinigameGame()
	{
	}
	
	/// <summary>
	/// Skips the minigame (sets flags and ends the game)
	/// </summary>
	public virtual void SkipMinigameGame()
	{
		EndMinigame();
	}
	
	/// <summary>
	/// Checks for minigame ending condition and ends it
	/// </summary>
	public virtual void CheckForEndgame()
	{
		if(MinigameEnded)
        {
			return;
        }
		if (EndingCondition())
        {
			EndMinigame();
        }
	}

	/// <summary>
	/// The flag is set before the signal goes out, so a handler that calls back into
	/// CheckForEndgame or EndMinigame returns at once.
	/// </summary>
	public virtual void EndMinigame()
	{
		if(MinigameEnded)
        {
			return;
        }
		AudioManager.PlaySound(CompleteMinigameAudioItem);
		MinigameEnded = true;
        NewEvent(new SignalEvent(this, EndMinigameSignal));
	}

	/// <summary>
	/// Every event still reaches the base handler; only minigame events are dispatched further.
	/// </summary>
	public override void NewEvent(BaseLogicEvent logicEvent)
    {
    	base.NewEvent(logicEvent);
    	BaseMinigameEvent minigameEvent = logicEvent as BaseMinigameEvent;
        if (minigameEvent == null)
        { return; }

        NewMinigameEvent(minigameEvent);
    }

    /// <summary>
    /// Check event type and calls handling function
    /// </summary>
    /// <param name="minigameEvent">Logic event</param>
    private void NewMinigameEvent(BaseMinigameEvent minigameEvent)
    {
        if (minigameEvent == null)
        {return;}

        if (minigameEvent is StartNewMinigameEvent)
		{
			StartNewMinigameGame();
            return;
		}
    }

	#endregion

	#region Minigame Logic
	/// <summary>
	/// Retutrns if game ending condition is met
	/// </summary>
	/// <returns>Returns value if minigame is finished succesfully</returns>
	public abstract bool EndingCondition();
	#endregion
	
}

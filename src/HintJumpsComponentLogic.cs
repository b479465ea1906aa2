using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Γεγονότα που θα χειριστεί η λογική του συγκεκριμένου logic.
/// </summary>
public class HintJumpsComponentLogic : GraphicArchitectureComponentLogic {

	/// <summary>
	/// Το βοηθητικό αντικείμενο που εμφανίζει το κείμενο.
	/// </summary>
	[SerializeField]
	private PlaneTextObject _textObject;

	/// <summary>
	/// Ο γράφος με την υλοποίηση της μετάβασης. 
	/// </summary>
	[SerializeField]
	private SceneDefinitionGraph _sceneDefGraph;

	/// <summary>
	/// Το αντικείμενο που δείχνει το τελειωτικό σημείο της μετάβασης.
	/// </summary>
	[SerializeField]
	private PlaneObjectVisual _arrowObject;

	/// <summary>
	/// Όλοι οι περιγραφητές των νέων μεταβάσεων.
	/// </summary>
	[SerializeField]
	private List<HintJumpsDescriptor> _descriptors = new List<HintJumpsDescriptor>();

	/// <summary>
	/// Η καμπύλη που περιγράφει την διάρκεια της εμφάνισης του receptor.
	/// </summary>
	[SerializeField]
	private AnimationCurve _showAlphaAnimCurve = AnimationCurve.Linear(0, 0, 1, 1);

	/// <summary>
	/// Πόσο θα διαρκέσει η εμφάνιση του receptor.
	/// </summary>
	[SerializeField]
	private float _showAnimDuration = 1;

	/// <summary>
	/// Πόσο θα διαρκέσει η εξαφάνιση του receptor.
	/// </summary>
	[SerializeField]
	private float _hideAnimDuration = 0.25f;

	/// <summary>
	/// Η καμπύλη που περιγράφει την διάρκεια της εξαφάνισης του receptor.
	/// </summary>
	[SerializeField]
	private AnimationCurve _hideAlphaAnimCurve = AnimationCurve.Linear(0, 1, 1, 0);

	/// <summary>
	/// Πόσο θα διαρκέσει το fadein.
	/// </summary>
	[SerializeField]
	private float _fadeInDuration = 1;

	/// <summary>
	/// Πόσο θα διαρκέσει το fadeout.
	/// </summary>
	[SerializeField]
	private float _fadeOutDuration = 1;

	/// <summary>
	/// Η τρέχουσα μετάβαση που εμφανίζεται στην οθόνη.
	/// </summary>
	private HintJumpsDescriptor _currentShowing;

	/// <summary>
	/// Πόσο διαρκεί η μέχρι στιγμής εμφάνιση του Hint.
	/// </summary>
	private float _elapsedTime;

	/// <summary>
	/// Ο μέγιστος χρόνος που θα εμφανιστεί η μετάβαση.
	/// </summary>
	[SerializeField]
	private float _duration = 5;

	/// <summary>
	/// Το σημείο από το οποίο θα βγει το particle.
	/// </summary>
	[SerializeField]
	private Vector2 _particlePosition = Vector2.zero;

	/// <summary>
	/// To όνομα του signal που θα ενημερώσει την κίνηση του βέλους.
	/// </summary>
	[SerializeField]
	private string _arrowAnimSignal = "arrowAnim";

	public string ArrowAnimSingnal
	{
		get{
			return _arrowAnimSignal;
		}
		set{
			_arrowAnimSignal=value;
		}
	}

	public PlaneObjectVisual ArrowObject
	{
		get{
			return _arrowObject;
		}
		set{
			_arrowObject=value;
		}
	}

	public List<HintJumpsDescriptor> Descriptors
	{
		get{
			if(this._descriptors==null)
			{
				this._descriptors=new List<HintJumpsDescriptor>();
			}
			return this._descriptors;
		}
		set{
			this._descriptors=value;
		}
	}

	public AnimationCurve HideAlphaAnimCurve
	{
		get{
			return _hideAlphaAnimCurve;
		}
		set{
			_hideAlphaAnimCurve=value;
		}
	}
	
	public AnimationCurve ShowAlphaAnimCurve
	{
		get{
			return _showAlphaAnimCurve;
		}
		set{
			_showAlphaAnimCurve=value;
		}
	}
	
	public float ShowAnimDuration
	{
		get{
			return _showAnimDuration;
		}
		set{
			_showAnimDuration=Mathf.Max(0,value);
		}
	}

	public float HideAnimDuration
	{
		get{
			return _hideAnimDuration;
		}
		set{
			_hideAnimDuration=Mathf.Max(0,value);
		}
	}



	public PlaneTextObject TextObject
	{
		get{
			return _textObject;
		}
		set{
			_textObject=value;
		}
	}

	public SceneDefinitionGraph SceneDefGraph
	{
		get{
			return _sceneDefGraph;
		}
		set{
			_sceneDefGraph=value;
		}
	}

	public float FadeOutDuration
	{
		get{
			return this._fadeOutDuration;
		}
		set{
			this._fadeOutDuration=Mathf.Max(0,value);
		}
	}
	
	public float FadeInDuration
	{
		get{
			return this._fadeInDuration;
		}
		set{
			this._fadeInDuration=Mathf.Max(0,value);
		}
	}

	public float Duration
	{
		get{
			return _duration;
		}
		set{
			this._duration=value;
		}
	}

	public Vector2 ParticlePosition
	{
		get{
			return _particlePosition;
		}
		set{
			this._particlePosition=value;
		}
	}



	#region unity methods

	public override void Start ()
	{
		base.Start();
		this.StartingState();
	}

	/// <summary>
	/// Διαχείριση του χρόνου εμφάνισης του μηνύματος. 
	/// </summary>
	public override void Update ()
	{
		base.Update();
		if(this._currentShowing==null)
			return;

		this._elapsedTime+=Time.deltaTime;
		if(this._elapsedTime>=this.Duration)
		{
			this.HideCurrent();
		}
	}


	#endregion

	#region MyRegion


	/// <summary>
	/// Μηδενισμός του γραφικού περιβάλλοντος.
	/// </summary>
	private void StartingState()
	{
		// Αρχικοποίηση των αντικειμένων.
		GeneralCommands.SetVisibleAndEnabled(true, TextObject, true, false);
		foreach(var val in Descriptors)
		{
			if(val==null)
				continue;

			GeneralCommands.SetVisibleAndEnabled(true, val.ObjectToClick, true, false);
		}

	}

	#endregion


	#region Finding
	
	/// <summary>
	/// Επιστρέφει τον descriptor που έχει το αντικείμενο με το συγκεκριμένο id.
	/// </summary>
	/// <returns>descriptor</returns>
	/// <param name="id">το αναγνωριστικό του αντικειμένου που θέλουμε </param>
	private HintJumpsDescriptor FindDescByID(string id)
	{
		if(string.IsNullOrEmpty(id))
			return null;
		foreach(var _desc in this.Descriptors)
		{
			if(_desc==null)
				continue;

			if(_desc.ObjectToClick.ArchitectureComponentID==id)
				return _desc;
		}
		return null;
	}
	
	/// <summary>
	/// Επιστρέφει το descriptor που έχει το συγκεκριμένο scene ως αποτέλεσμα.
	/// </summary>
	/// <returns>The desc by scene.</returns>
	/// <param name="scene">The scene.</param>
	private HintJumpsDescriptor FindDescByScene(SceneDefinitionGraphNode scene)
	{
		if(scene == null)
			return null;

		foreach(var _desc in this.Descriptors)
		{
			if(_desc==null)
				continue;
	
			if(_desc.MainScreenSceneNode.CompareTo(scene)==0)
				return _desc;
		}
		return null;
	}
	#endregion
	#region Jumping methods

	/// <summary>
	/// Μεταβαίνει στο όνομα σκηνής που έχει αντιστοιχισθεί με το συγκεκριμένο ID στον γράφο SceneDefGraph. 
	/// </summary>
	public void HintJumpsTeleport(string objectID)
	{
		// Το scene definition graph είναι προϋπόθεση.
		if(this.SceneDefGraph == null)
		{
			return;
		}
		
		// Βρες ποιο descriptor αντιστοιχεί στο συγκεκριμένο ID.
		var _desc = this.FindDescByID(objectID);
				
		// Δεν υπάρχει κάποιο description.
		if(_desc==null)
		{
			return;
		}
		
		// Είμαστε στο ίδιο scene, μην κάνεις τίποτα.
		if(this.SceneDefGraph.CheckCurrentState(_desc.MainScreenSceneNode.SceneID))
		{
			return;
		}
		
		// Το scene δεν υπάρχει στον γράφο σκηνών. 
		if(!this.SceneDefGraph.ContainsSceneID(_desc.MainScreenSceneNode.SceneID))
		{
			return;
		}
		
		// Το scene υπάρχει. Μετάβαση σε αυτήν.
		this.SceneDefGraph.JumpToAnotherScene(_desc.MainScreenSceneNode.SceneID);
		
		// Εισαγωγή της scene λογικής με fadein fade out αντίστοιχα.
		var _ss = ScriptableObject.CreateInstance<ApplySceneLogicOrder>();
		
		// Απαραίτητο πεδίο.
		_ss.SelectedSceneDefinitionGraph = this.SceneDefGraph;
		
		// Δευτερευόντα πεδία.
		_ss.FadeINDuration = this.FadeInDuration;
		_ss.FadeOutDuration = this.FadeOutDuration;
		
		this.ExecuteLogicOrder(_ss);
		// Έκρυψε την υπόδειξη.
		this.HideCurrent();
	}
	
	#endregion



	#region show

	/// <summary>
	/// Εμφανίζει την υπόδειξη του μεταβατικού σημείου για το συγκεκριμένο scene. 
	/// </summary>
	/// <param name="scene">The scene.</param>
	public bool Show(SceneDefinitionGraphNode scene, out Vector2 parPos)
	{
		parPos = this.ParticlePosition;
		// Βρες τον περιγραφητή.
		var _descriptor = this.FindDescByScene(scene);

		// Αν δεν υπάρχει περιγραφητής δεν μπορείς να δείξεις κάτι.
		if(_descriptor == null)
			return false;

		// Εξαφάνισε τυχόν ήδη εμφανισμένα στοιχεία.
		this.HideCurrent();

		// Εμφάνισε το σχετικό object.
		GeneralCommands.SetVisibleAndEnabled(true, _descriptor.ObjectToClick, false,true);

		// Απλή εμφάνιση του αντικειμένου.
		GeneralCommands.ApplyLogicOrder(
			true,
			_descriptor.ObjectToClick,
			GeneralCommands.CreateChangeAlphaLogicOrderOverTime(
				_descriptor.ObjectToClick,
				this.ShowAnimDuration,
				this.ShowAlphaAnimCurve));


		// Ενημέρωση του textkey
		GeneralCommands.SetText(true, this.TextObject, _descriptor.LocationtextKey ,true);

		// Εμφάνισε το κείμενο.
		GeneralCommands.SetVisibleAndEnabled(true, this.TextObject, false,true);

		//Εμφάνησε το κείμενο.
		GeneralCommands.ApplyLogicOrder(
			true,
			this.TextObject,
			GeneralCommands.CreateChangeAlphaLogicOrderOverTime(
				this.TextObject,
				this.ShowAnimDuration,
				this.ShowAlphaAnimCurve));

		//send the signal to tha arrow object that it should start it's animation
		if(ArrowObject != null){
			GeneralCommands.Get_PlaneObjectVisual_FromScene(ArrowObject.ArchitectureComponentID).ArchitectureComponentLogic.NewEvent(new SignalEvent(this, ArrowAnimSingnal));
		}
		
		// Ενημέρωση του triggered.
		this._currentShowing = _descriptor;
		
		return true;

	}
	#endregion
	#region hide

	/// <summary>
	/// Εξαφάνισε τυχόν ήδη εμφανισμένα στοιχεία.
	/// </summary>
	private void HideCurrent()
	{

		// Δεν υπάρχει τίποτα ήδη εμφανισμένο.
		if(this._currentShowing == null)
			return;

		this._elapsedTime=0;

		//αφαιρώ oποιο event που να αλλάζει το layout
		GeneralCommands.Get_PlaneObjectVisual_FromScene(this._currentShowing.ObjectToClick.ArchitectureComponentID).ArchitectureComponentLogic.RemoveFromLogicOrderListByLOID(0);
		GeneralCommands.Get_PlaneObjectVisual_FromScene(this.TextObject.ArchitectureComponentID).ArchitectureComponentLogic.RemoveFromLogicOrderListByLOID(0);


		// Απόκρυψη του αντικειμένου.
		GeneralCommands.SetVisibleAndEnabled(true, this._currentShowing.ObjectToClick, false,false);
		
		
		GeneralCommands.ApplyLogicOrder(
			true,
			this._currentShowing.ObjectToClick,
			GeneralCommands.CreateChangeAlphaLogicOrderOverTime(
				this._currentShowing.ObjectToClick,
				this.HideAnimDuration,
				this.HideAlphaAnimCurve,
				true));


		// Απόκρυψη του κειμένου.
		GeneralCommands.SetVisibleAndEnabled(true, this.TextObject, false,false);
			
		//Εξαφάνισε το κείμενο.
		GeneralCommands.ApplyLogicOrder(
			true,
			this.TextObject,
			GeneralCommands.CreateChangeAlphaLogicOrderOverTime(
				this.TextObject,
				this.HideAnimDuration,
				this.HideAlphaAnimCurve,
				true));


		// Το γραφικό μου περιβάλλον είναι άδειο
		this._currentShowing = null;
	}

	#endregion
}

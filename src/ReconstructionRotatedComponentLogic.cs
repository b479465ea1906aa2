/*
 * Runs a puzzle where each piece must be turned to one required angle before it can be placed.
 * Valid authored descriptors are wrapped into per-piece runtime state in CurrentState. Hovering a
 * loose piece stores it in ItemMouseOver and slides three gizmos beside it. The rotate gizmos step
 * the piece's rotation state and animate its angle behind a timed lock. The take gizmo moves the
 * piece into the hand, shown as a cursor texture for its current angle; hovering the matching slot
 * at the required angle fades in a preview, and a click there commits the piece and checks for the
 * end. LateUpdate drops the held piece on any later mouse press, except the press that took it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class ReconstructionRotatedComponentLogic : BaseMinigameComponentLogic {
	#region SERIALIZABLE FIELDS
	/// <summary>
	/// Authored pieces. Invalid entries are skipped when the runtime state is built, and an error
	/// is logged if none are valid.
	/// </summary>
	[SerializeField] private List<ReconstructionRotatedDescriptor> _startingState = new List<ReconstructionRotatedDescriptor>();
    [SerializeField] private string _signalWhenMinigameEnds = "reconstructionRotatedMinigameEnded";

	# region Animation of Placing the Objects
	/// <summary>
	/// Fades the loose piece when it is taken, over TakeItemAnimDuration. The default runs from 1
	/// to 0, so the piece vanishes from the board.
	/// </summary>
	[SerializeField] private AnimationCurve _alphaCurveTakeItem = AnimationCurve.Linear(0f,1f,1f,0f);
	/// <summary>
	/// Fades in the placed object on commit. The default starts at 0.7, the value where the snap
	/// preview ends, so a committed piece brightens from the preview with no jump.
	/// </summary>
	[SerializeField] private AnimationCurve _alphaCurvePlaceItem = AnimationCurve.Linear(0f,0.7f,1f,1f);
    [SerializeField] private float _takeItemAnimDuration = 0.1f;
    [SerializeField] private float _placeItemAnimDuration = 0.1f;
    [SerializeField] private string _placeItemGlobalParticle;
	# endregion Animation of Placing Objects

	# region Snapping Items To Position
	/// <summary>
	/// Preview alpha while a held piece hovers its slot at the right angle. If SnapPlaceDuration is
	/// zero, only the end value (0.7 by default) is applied, at once.
	/// </summary>
	[SerializeField] private AnimationCurve _alphaCurveSnapPlace = AnimationCurve.Linear(0f,0f,1f,0.7f);
    [SerializeField] private float _snapPlaceDuration = 0.1f;

	/// <summary>
	/// Reverses the snap preview. The default goes from 0.7 back to 0, which hides the placed
	/// object again.
	/// </summary>
	[SerializeField] private AnimationCurve _alphaCurveUnsnapPlace = AnimationCurve.Linear(0f,0.7f,1f,0f);
    [SerializeField] private float _unsnapAnimDuration = 0.1f;
	# endregion Snapping Items To Position

	# region Rotation Animations and Gizmos
	/// <summary>
	/// Also sets how long the rotation lock lasts, so a new turn cannot start before the last angle
	/// animation ends.
	/// </summary>
	[SerializeField] private float _rotationAnimationDuration = 0.1f;
	[SerializeField] private AnimationCurve _rotationAnimationCurve = AnimationCurve.Linear(0f,0f,1f,1f);

    /// <summary>
    /// The three gizmos share one placement rule: the hovered piece's coordinate, plus its
    /// coordinate offset with Y negated, plus the gizmo's own offset.
    /// </summary>
    [SerializeField] private PlaneObjectVisual _gizmoTakeObject;
    [SerializeField] private PlaneObjectVisual _gizmoRotateCWObject;
    [SerializeField] private PlaneObjectVisual _gizmoRotateCCWObject;
    [SerializeField] private Vector2 _gizmoTakeOffset;
    [SerializeField] private Vector2 _gizmoRotateCWOffset;
    [SerializeField] private Vector2 _gizmoRotateCCWOffset;

	/// <summary>
	/// The gizmos glide to their new position over this time, with X and Y each eased by their own
	/// curve.
	/// </summary>
	[SerializeField] private float _movingGizmoDuration = 0.15f;
	[SerializeField] private AnimationCurve _movingGizmoCurveX = AnimationCurve.Linear(0f,0f,1f,1f);
	[SerializeField] private AnimationCurve _movingGizmoCurveY = AnimationCurve.Linear(0f,0f,1f,1f);
	# endregion Rotation Animations And Gizmos

	# region Music & SFX
	/// <summary>
	/// Sound names passed to AudioManager.PlaySound, for placing and for turning. The property
	/// setters reject null, so these keep a non-null value.
	/// </summary>
	[SerializeField] private string _placeSoundIntem = string.Empty;
	[SerializeField] private string _turnSoundItem = string.Empty;
	#endregion Music & SFX
	#endregion SERIALIZABLE MEMBERS

	#region PUBLIC ACCESSORS
	/// <summary>
	/// Created lazily, so callers never get null even if serialization left the field unset.
	/// </summary>
	public List<ReconstructionRotatedDescriptor> StartingState 
    {
        get 
		{
            if (_startingState == null)
			{
                _startingState = new List<ReconstructionRotatedDescriptor>();
			}
            return _startingState;
        }
        private set 
		{
            _startingState = value;
        }
    }
	
    public string SignalWhenMinigameEnds 
    {
        get 
		{ 
			return _signalWhenMinigameEnds; 
		}
        set 
		{        
            // Null is ignored, so the stored signal name stays non-null.
            if (value == null) return;
			_signalWhenMinigameEnds = value; 
		}
    }
	
    public float PlaceItemAnimDuration {
        get {
            return _placeItemAnimDuration;
        }
        set {
            // Negative values are clamped to zero. The same clamp on the snap and unsnap durations
            // is what lets their exact comparison with zero pick the instant path.
            _placeItemAnimDuration = Mathf.Max(0f, value);
        }
    }
	
    public float TakeItemAnimDuration {
        get {
            return _takeItemAnimDuration;
        }
        set {
            _takeItemAnimDuration = Mathf.Max(0f, value);
        }
    }

    public AnimationCurve AlphaCurvePlaceItem {
        get {
            return _alphaCurvePlaceItem;
        }
        set {
            _alphaCurvePlaceItem = value;
        }
    }
	
    public AnimationCurve AlphaCurveTakeItem {
        get {
            return _alphaCurveTakeItem;
        }
        set {
            _alphaCurveTakeItem = value;
        }
    }
	
    public string PlaceItemGlobalParticle {
        get {
            return _placeItemGlobalParticle;
        }
        set {
            _placeItemGlobalParticle = value;
        }
    }

    public float SnapPlaceDuration {
        get {
            return _snapPlaceDuration;
        }
        set {
            _snapPlaceDuration = Mathf.Max(0f, value);
        }
    }

    public AnimationCurve AlphaCurveSnapPlace {
        get {
            return _alphaCurveSnapPlace;
        }
        set {
            _alphaCurveSnapPlace = value;
        }
    }
	
    public float UnSnapAnimDuration {
        get {
            return _unsnapAnimDuration;
        }
        set {
            _unsnapAnimDuration = Mathf.Max(0f, value);
        }
    }

    public AnimationCurve AlphaCurveUnsnapPlace {
        get {
            return _alphaCurveUnsnapPlace;
        }
        set {
            _alphaCurveUnsnapPlace = value;
        }
    }
	
    public AnimationCurve RotationAnimationCurve {
        get {
            return _rotationAnimationCurve;
        }
        set {
            _rotationAnimationCurve = value;
        }
    }
	
    public float RotationAnimationDuration {
        get {
            return _rotationAnimationDuration;
        }
        set {
            _rotationAnimationDuration = Mathf.Max(0f,value);
        }
    }
	
    public Vector2 GizmoRotateCWOffset {
        get {
            return _gizmoRotateCWOffset;
        }
        set {
            _gizmoRotateCWOffset = value;
        }
    }
	
    public Vector2 GizmoRotateCCWOffset {
        get {
            return _gizmoRotateCCWOffset;
        }
        set {
            _gizmoRotateCCWOffset = value;
        }
    }
	
    public Vector2 GizmoTakeOffset {
        get {
            return _gizmoTakeOffset;
        }
        set {
            _gizmoTakeOffset = value;
        }
    }

    public PlaneObjectVisual GizmoRotateCCWObject {
        get {
            return _gizmoRotateCCWObject;
        }
        set {
            _gizmoRotateCCWObject = value;
        }
    }
	
    public PlaneObjectVisual GizmoRotateCWObject {
        get {
            return _gizmoRotateCWObject;
        }
        set {
            _gizmoRotateCWObject = value;
        }
    }
	
    public PlaneObjectVisual GizmoTakeObject {
        get {
            return _gizmoTakeObject;
        }
        set {
            _gizmoTakeObject = value;
        }
    }
	
    public AnimationCurve MovingGizmoCurveY {
        get {
            return _movingGizmoCurveY;
        }
        set {
            _movingGizmoCurveY = value;
        }
    }
	
    public AnimationCurve MovingGizmoCurveX {
        get {
            return _movingGizmoCurveX;
        }
        set {
            _movingGizmoCurveX = value;
        }
    }
	
    public float MovingGizmoDuration {
        get {
            return _movingGizmoDuration;
        }
        set {
            _movingGizmoDuration = value;
        }
    }
	
    public string PlaceSoundItem {
		get { 
			return _placeSoundIntem; 
		}
		set {
			if (value == null) return;
			_placeSoundIntem = value; 
		}
	}
	
    public string TurnSoundItem {
		get { 
			return _turnSoundItem; 
		}
		set { 
			if (value == null) return;
			_turnSoundItem = value; 
		}
	}

	/// <summary>
	/// Lazily created runtime list, one entry per valid starting descriptor. It is rebuilt on each
	/// new game.
	/// </summary>
	public List<ReconstructionRotatedInnerDescriptor> CurrentState 
    {
        get 
		{
            if (_currentState == null)
			{
                _currentState = new List<ReconstructionRotatedInnerDescriptor>();
			}
            return _currentState;
        }
        private set 
		{
            _currentState = value;
        }
    }

    /// <summary>
    /// Null means the hand is empty. HandIsEmpty and every placement action rely on this.
    /// </summary>
    public ReconstructionRotatedInnerDescriptor ItemInHandDesc {
        get {
            return _itemInHandDesc;
        }
        private set {
            _itemInHandDesc = value;
        }
    }
	
    public ReconstructionRotatedInnerDescriptor ItemMouseOver {
        get {
            return _itemMouseOver;
        }
        private set {
            _itemMouseOver = value;
        }
    }
    /// <summary>
    /// Set by TakeIntoHand so that LateUpdate ignores the same mouse press that picked the piece
    /// up; otherwise the piece would be dropped in the frame it was taken.
    /// </summary>
    public bool DoNotClearHandInLateUpdate {
        get {
            return _doNotClearHandInLateUpdate;
        }
        private set {
            _doNotClearHandInLateUpdate = value;
        }
    }
    /// <summary>
    /// True from the start of a rotation until RelieveAnimationLock finishes waiting. Both rotate
    /// actions return early while it is set.
    /// </summary>
    public bool RotationAnimationInProgress {
        get {
            return _rotationAnimationInProgress;
        }
        private set {
            _rotationAnimationInProgress = value;
        }
    }
	#endregion PUBLIC ACCESSORS

	#region UNITY EVENTS
	/// <summary>
	/// Initialization.
	/// </summary>
	public override void Start()
	{
		// The base start runs first, then the runtime state is built from the starting
		// descriptors.
		base.Start();
		StartNewMinigameGame();
	}

	/// <summary>
	/// On a press-down frame, the flag is consumed once if it is set. Otherwise the hand is
	/// cleared, so clicking anywhere but the slot returns the held piece to the board. After a
	/// successful placement the hand is already empty, and ClearHand simply returns.
	/// </summary>
	private void LateUpdate()
	{
		if (MonoSingleton<GameVisualisationManager>.Instance.GetMousePressedDown())
		{
			if (DoNotClearHandInLateUpdate)
			{
				DoNotClearHandInLateUpdate = false;
			}
			else
			{
				ClearHand();
			}
		}
	}
	#endregion UNITY EVENTS


	#region PRIVATE FUNCTIONS
	//Aux functions
	private bool ValidReconstructionDescriptor(ReconstructionRotatedDescriptor desc)
	{
		// A null entry is rejected without a warning. Each other missing field logs its own
		// warning. The four texture offsets are not checked, because they are value types.
		if (desc == null)
		{
			return false;
		}

		if (string.IsNullOrEmpty(desc.objectDescID))
		{
			Debug.LogWarning("ReconstructionDescriptor missing ID");
			return false;
		}

		if (desc.notPlacedObject == null)
		{
			Debug.LogWarning("ReconstructionDescriptor missing notPlacedObject");
			return false;
		}
		
		if (desc.placedObject == null)
		{
			Debug.LogWarning("ReconstructionDescriptor missing placedObject");
			return false;
		}
		
		if (desc.inHandTexture_0 == null)
		{
			Debug.LogWarning("ReconstructionDescriptor missing inHandTexture  angle 0");
			return false;
		}
		
		if (desc.inHandTexture_90 == null)
		{
			Debug.LogWarning("ReconstructionDescriptor missing inHandTexture angle 90");
			return false;
		}
		
		if (desc.inHandTexture_180 == null)
		{
			Debug.LogWarning("ReconstructionDescriptor missing inHandTexture angle 180");
			return false;
		}
		
		if (desc.inHandTexture_270 == null)
		{
			Debug.LogWarning("ReconstructionDescriptor missing inHandTexture angle 270");
			return false;
		}
		
		return true;
	}
	
    /// <summary>
    /// A list with no entries counts as fully reconstructed.
    /// </summary>
    private bool EverythingReconstructed()
    {
        for (int i = 0; i < CurrentState.Count; i++)
		{
			if (!CurrentState[i].reconstructed)
			{
				return false;
			}
		}
		
		return true;
    }

	private bool HandIsEmpty()
	{
        if (ItemInHandDesc == null)
		{
			return true;
		}
		return false;
	}

	private bool MouseOverItemIsEmpty()
	{
		if (ItemMouseOver == null)
		{
			return true;
		}
		return false;
	}

    private void CopyStartingStateToCurrentState()
    {
        // The list is cleared first, so starting a new game does not append duplicates.
        CurrentState.Clear();

        foreach (ReconstructionRotatedDescriptor desc in StartingState)
        {
            if (!ValidReconstructionDescriptor(desc))
            {
                Debug.LogWarning("Skipping ReconstructionRotationDescriptor because its not valid");
                continue;
            }

            // Each runtime entry starts not reconstructed, at its descriptor's StartingRotation.
            CurrentState.Add(new ReconstructionRotatedInnerDescriptor(desc));
        }
    }

    /// <summary>
    /// Matches only against the loose piece's component ID, never the placed one, and returns the
    /// first match. Null or empty IDs give null.
    /// </summary>
    private ReconstructionRotatedInnerDescriptor FindInnerDescByNotPlacedObjectID(string ID)
    {
		if (string.IsNullOrEmpty(ID))
		{
			return null;
		}
		
        foreach (ReconstructionRotatedInnerDescriptor desc in CurrentState)
        {
            if (desc.objectDescriptor.notPlacedObject.ArchitectureComponentID.Equals(ID))
            {
                return desc;
            }
        }
        return null;
    }

	private void ClearHand()
	{
		if (HandIsEmpty())
		{
			return;
		}

		// The loose piece's alpha is restored to 1 at once, undoing the take fade, before the
		// piece is made visible again.
		GeneralCommands.ApplyLogicOrder(
			true, 
			ItemInHandDesc.objectDescriptor.notPlacedObject, 
			GeneralCommands.CreateChangeAlphaLogicOrderNOTOverTime(ItemInHandDesc.objectDescriptor.notPlacedObject, 1f,0));
		
		
		GeneralCommands.SetVisibleAndEnabled(true, ItemInHandDesc.objectDescriptor.notPlacedObject, false, true);
		
		// Must be nulled before the gizmos are re-shown, because ShowGizmosOnCurrentMouseOverItem
		// returns early while the hand holds a piece.
		ItemInHandDesc = null;
		
		MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
		ShowGizmosOnCurrentMouseOverItem();
    }

	private void PlaceItemFromHand()
	{
		if (ItemInHandDesc == null)
		{
			return;
		}
		
		// Marking the piece reconstructed is what EverythingReconstructed counts. It also makes
		// hover and take ignore this piece from now on.
		ItemInHandDesc.reconstructed = true;
		
		GeneralCommands.ApplyLogicOrder(
			true, 
			ItemInHandDesc.objectDescriptor.placedObject, 
			GeneralCommands.CreateChangeAlphaLogicOrderOverTime(ItemInHandDesc.objectDescriptor.placedObject, PlaceItemAnimDuration, AlphaCurvePlaceItem, false, 0));
		
		GeneralCommands.SetVisibleAndEnabled(true, ItemInHandDesc.objectDescriptor.placedObject, false, false);
		
		MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(PlaceItemGlobalParticle, ItemInHandDesc.objectDescriptor.placedObject);
		
		AudioManager.PlaySound(PlaceSoundItem);
		
		// The hand is emptied directly instead of through ClearHand, which would make the loose
		// piece visible again on the board.
		ItemInHandDesc = null;
		
		MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
	}

	private void TakeIntoHand(ReconstructionRotatedInnerDescriptor desc)
	{
		if (desc == null)
		{
			return;
		}

		// Any piece already held goes back to the board first, so at most one piece is in hand.
		ClearHand();
		
		GeneralCommands.ApplyLogicOrder(
			true, 
			desc.objectDescriptor.notPlacedObject, 
			GeneralCommands.CreateChangeAlphaLogicOrderOverTime(desc.objectDescriptor.notPlacedObject, TakeItemAnimDuration, AlphaCurveTakeItem, false,0));
		
		
		ItemInHandDesc = desc;
		
		ShowItemInHandAsCursor(desc);
		
		// Protects the take click from LateUpdate, which runs later in the same frame.
		DoNotClearHandInLateUpdate = true;
		
		GeneralCommands.SetVisibleAndEnabled(true, desc.objectDescriptor.notPlacedObject, false, false);
		
		// The gizmos are hidden while a piece is held; ClearHand shows them again if the pointer
		// is still over a piece.
		HideGizmos();
	}
	
	/// <summary>
	/// The cursor image matches the piece's current angle. An unexpected state falls back to
	/// the 0 texture and offset.
	/// </summary>
	private void ShowItemInHandAsCursor(ReconstructionRotatedInnerDescriptor desc)
	{
		switch (desc.actualRotationState)
		{
			case FourRotationStateEnum.Rotation_0: 
				MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(desc.objectDescriptor.inHandTexture_0, desc.objectDescriptor.inHandTextureOffset_0);
				break;
			case FourRotationStateEnum.Rotation_90: 
				MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(desc.objectDescriptor.inHandTexture_90, desc.objectDescriptor.inHandTextureOffset_90);
				break;
			case FourRotationStateEnum.Rotation_180: 
				MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(desc.objectDescriptor.inHandTexture_180, desc.objectDescriptor.inHandTextureOffset_180);
				break;
			case FourRotationStateEnum.Rotation_270: 
				MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(desc.objectDescriptor.inHandTexture_270, desc.objectDescriptor.inHandTextureOffset_270);
				break;
			default: 
				MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(desc.objectDescriptor.inHandTexture_0, desc.objectDescriptor.inHandTextureOffset_0);
				break;
		}
	}
	
	private void SnapIntoPosition()
	{
		if (HandIsEmpty())
		{
			return;
		}

		// Exact comparison with zero is reliable, because the setter clamps negative values to
		// zero. The instant path applies only the curve's end value, for example 0.7 with the
		// default curve.
		if (SnapPlaceDuration == 0f)
		{
			GeneralCommands.ApplyLogicOrder(
				true, 
				ItemInHandDesc.objectDescriptor.placedObject, 
				GeneralCommands.CreateChangeAlphaLogicOrderNOTOverTime(ItemInHandDesc.objectDescriptor.placedObject, AlphaCurveSnapPlace.Evaluate(1f), 0));
		}
		else
		{
			GeneralCommands.ApplyLogicOrder(
				true, 
				ItemInHandDesc.objectDescriptor.placedObject, 
				GeneralCommands.CreateChangeAlphaLogicOrderOverTime(ItemInHandDesc.objectDescriptor.placedObject, SnapPlaceDuration, AlphaCurveSnapPlace, false, 0));
		}
		
		// The cursor image is hidden, so the preview stands in for the held piece while it is over
		// its slot.
		MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
	}
	
	private void UnSnapFromPosition()
	{
		if (HandIsEmpty())
		{
			return;
		}

		if (UnSnapAnimDuration == 0f)
		{
			GeneralCommands.ApplyLogicOrder(
				true, 
				ItemInHandDesc.objectDescriptor.placedObject, 
				GeneralCommands.CreateChangeAlphaLogicOrderNOTOverTime(ItemInHandDesc.objectDescriptor.placedObject, AlphaCurveUnsnapPlace.Evaluate(1f), 0));
		}
		else
		{
			GeneralCommands.ApplyLogicOrder(
				true, 
				ItemInHandDesc.objectDescriptor.placedObject, 
				GeneralCommands.CreateChangeAlphaLogicOrderOverTime(ItemInHandDesc.objectDescriptor.placedObject, UnSnapAnimDuration, AlphaCurveUnsnapPlace, false, 0));
		}
		// The cursor image comes back after leaving the slot, using the texture and offset for
		// the held angle.
		ShowItemInHandAsCursor(ItemInHandDesc);
	}

    private void ClearMouseOverItem()
    {
        if (MouseOverItemIsEmpty())
        {
            return;
        }
        
		ItemMouseOver = null;
    }

    /// <summary>
    /// A null descriptor is ignored, which keeps the previous hover target.
    /// </summary>
    private void StoreMouseOverItem(ReconstructionRotatedInnerDescriptor desc)
	{
		if (desc == null)
		{
			return;
		}
		
        ClearMouseOverItem();
        ItemMouseOver = desc;
	}

    /// <summary>
    /// Steps 0→90→180→270→0, and any other value goes to 0. Its caller pairs this step with a +90
    /// change of the visual angle.
    /// </summary>
    private FourRotationStateEnum NextRotationCounterClockWise(FourRotationStateEnum current)
    {
        switch (current)
        {
            case FourRotationStateEnum.Rotation_0:
                {
                    return FourRotationStateEnum.Rotation_90;
                }
            case FourRotationStateEnum.Rotation_90:
                {
                    return FourRotationStateEnum.Rotation_180;
                }
            case FourRotationStateEnum.Rotation_180:
                {
                    return FourRotationStateEnum.Rotation_270;
                }
            case FourRotationStateEnum.Rotation_270:
                {
                    return FourRotationStateEnum.Rotation_0;
                }
            default:
                {
                    return FourRotationStateEnum.Rotation_0;
                }
        }
    }

    /// <summary>
    /// Steps 0→270→180→90→0, and any other value goes to 0. Its caller pairs this step with a −90
    /// change of the visual angle.
    /// </summary>
    private FourRotationStateEnum NextRotationClockWise(FourRotationStateEnum current)
    {
        switch (current)
        {
            case FourRotationStateEnum.Rotation_0:
                {
                    return FourRotationStateEnum.Rotation_270;
                }
            case FourRotationStateEnum.Rotation_90:
                {
                    return FourRotationStateEnum.Rotation_0;
                }
            case FourRotationStateEnum.Rotation_180:
                {
                    return FourRotationStateEnum.Rotation_90;
                }
            case FourRotationStateEnum.Rotation_270:
                {
                    return FourRotationStateEnum.Rotation_180;
                }
            default:
                {
                    return FourRotationStateEnum.Rotation_0;
                }
        }
    }

    private void ShowGizmosOnCurrentMouseOverItem()
    {
        // Gizmos appear only with an empty hand and a hovered piece.
        if (!HandIsEmpty())
        {
            return;
        }

        if (MouseOverItemIsEmpty())
        {
            return;
		}
		
		GeneralCommands.SetVisibleAndEnabled(true, GizmoTakeObject, false, true);
		GeneralCommands.SetVisibleAndEnabled(true, GizmoRotateCWObject, false, true);
		GeneralCommands.SetVisibleAndEnabled(true, GizmoRotateCCWObject, false, true);
		
		Vector2 tempOffset = ItemMouseOver.objectDescriptor.notPlacedObject.LayerComponentCoordOffset;
		// Y is negated before the offsets are added. Example: coordinate (100,200), offset (10,20)
		// and take offset (0,−30) give the target (110,150).
		tempOffset.Set(tempOffset.x, tempOffset.y*-1);
		GeneralCommands.ApplyLogicOrder(true, GizmoTakeObject,
			   GeneralCommands.CreateChangeCoordsLogicOrderOverTime(GizmoTakeObject,MovingGizmoDuration,MovingGizmoCurveX,MovingGizmoCurveY,
                                               ItemMouseOver.objectDescriptor.notPlacedObject.LayerComponentCoord + tempOffset + GizmoTakeOffset, 0));
		
		// The offset is read again before each flip. Set changed the earlier copy, and reusing it
		// would undo the negation.
		tempOffset = ItemMouseOver.objectDescriptor.notPlacedObject.LayerComponentCoordOffset;
		tempOffset.Set(tempOffset.x, tempOffset.y*-1);
		GeneralCommands.ApplyLogicOrder(true, GizmoRotateCWObject,
			   GeneralCommands.CreateChangeCoordsLogicOrderOverTime(GizmoRotateCWObject,MovingGizmoDuration,MovingGizmoCurveX,MovingGizmoCurveY,
                                               ItemMouseOver.objectDescriptor.notPlacedObject.LayerComponentCoord + tempOffset + GizmoRotateCWOffset, 0));
            
		tempOffset = ItemMouseOver.objectDescriptor.notPlacedObject.LayerComponentCoordOffset;
		tempOffset.Set(tempOffset.x, tempOffset.y*-1);
		GeneralCommands.ApplyLogicOrder(true, GizmoRotateCCWObject,
			   GeneralCommands.CreateChangeCoordsLogicOrderOverTime(GizmoRotateCCWObject,MovingGizmoDuration,MovingGizmoCurveX,MovingGizmoCurveY,
                                                    ItemMouseOver.objectDescriptor.notPlacedObject.LayerComponentCoord + tempOffset + GizmoRotateCCWOffset, 0));
    }

    private void HideGizmos()
    {
		GeneralCommands.SetVisibleAndEnabled(true, GizmoTakeObject, true, false);
		GeneralCommands.SetVisibleAndEnabled(true, GizmoRotateCWObject, true, false);
		GeneralCommands.SetVisibleAndEnabled(true, GizmoRotateCCWObject, true, false);
    }
	#endregion PRIVATE FUNCTIONS

	# region PUBLIC FUNCTIONS
	# region Mouse over Reconstructed Objects
	public void EnterToUnplacedObject(string componentID)
    {
        ReconstructionRotatedInnerDescriptor desc = FindInnerDescByNotPlacedObjectID(componentID);
        // Unknown IDs and pieces that are already placed never become the hover target.
        if (desc == null) 
        {
            return;
        }

        if(desc.reconstructed)
        {
            return;
        }

        StoreMouseOverItem(desc);
        ShowGizmosOnCurrentMouseOverItem();
    }

    public void LeaveUnplacedObject(string componentID)
    {
        if(MouseOverItemIsEmpty())
        {
            return;
        }

        // The hover is cleared only if the ID that left is the current target. A late leave from a
        // previous piece, after entering a new one, keeps the new target and its gizmos.
        if(ItemMouseOver.objectDescriptor.notPlacedObject.ArchitectureComponentID.Equals(componentID))
        {
            ClearMouseOverItem();
            HideGizmos();
        }            
    }

    # endregion Mouse over Reconstructable Object
	# region Animation Locks
	private void AnimationLock()
	{
		RotationAnimationInProgress = true;
	}

	private IEnumerator RelieveAnimationLock()
	{
		// The wait equals the rotation animation time, so the lock lifts as the angle animation
		// ends.
		yield return new WaitForSeconds( RotationAnimationDuration );
		RotationAnimationInProgress = false;
	}
	# endregion Animation Locks
	# region Gizmo Actions 
	#region Rotation
    public void RotateMouseOverItemClockWise()
    {
		if (RotationAnimationInProgress)
		{
			return;
		}

        if (MouseOverItemIsEmpty())
        {
                return;
        }
        
		
        // The layer component is looked up before the state changes, so if the lookup fails,
        // neither the logical rotation nor the visual angle moves.
        BaseLayerComponent comp;
		ComponentManager.RetrieveLayerObject(ItemMouseOver.objectDescriptor.notPlacedObject.ArchitectureComponentID, out comp);
		if (comp == null) 
		{
			return;
		}
		
        ItemMouseOver.actualRotationState = NextRotationClockWise(ItemMouseOver.actualRotationState);
		
		AnimationLock();
		GeneralCommands.ApplyLogicOrder(
					false,
					comp,
					GeneralCommands.CreateChangeAngleLogicOrderOverTime(ItemMouseOver.objectDescriptor.notPlacedObject, RotationAnimationDuration, RotationAnimationCurve, comp.LayeComponentRotation - 90f, 0));
		AudioManager.PlaySound(TurnSoundItem);
		StartCoroutine( RelieveAnimationLock() );
    }
	
    public void RotateMouseOverItemCounterClockWise()
    {		
		if (RotationAnimationInProgress)
		{
			return;
		}

        if (MouseOverItemIsEmpty())
        {
                return;
        }
        
        BaseLayerComponent comp;
		ComponentManager.RetrieveLayerObject(ItemMouseOver.objectDescriptor.notPlacedObject.ArchitectureComponentID, out comp);
		if (comp == null) 
		{
			return;
		}
		
        ItemMouseOver.actualRotationState = NextRotationCounterClockWise(ItemMouseOver.actualRotationState);
        
		AnimationLock();
		GeneralCommands.ApplyLogicOrder(
					false,
					comp,
					GeneralCommands.CreateChangeAngleLogicOrderOverTime(ItemMouseOver.objectDescriptor.notPlacedObject, RotationAnimationDuration, RotationAnimationCurve, comp.LayeComponentRotation + 90f, 0));
		AudioManager.PlaySound(TurnSoundItem);
		StartCoroutine( RelieveAnimationLock() );
    }
	#endregion Rotation
	#region Take Object Into Hand
    public void TakeObjectIntoHandAction()
    {
        if (MouseOverItemIsEmpty())
        {
            return;
        }

        // Placed pieces cannot be taken again.
        if (ItemMouseOver.reconstructed)
        {
            return;
        }

        TakeIntoHand(ItemMouseOver);
    }
	#endregion Take Object Into Hand
	
	#region Placing Objects In Position
    public void SnapToPositionAction(string componentID)
    {
        if (HandIsEmpty())
        {
            return;
        }

        // A preview shows only when the hovered slot's component ID is the held piece's
        // placedObject ID and the held angle equals PlacingRequiredRotation.
        if (!ItemInHandDesc.objectDescriptor.placedObject.ArchitectureComponentID.Equals(componentID))
        {
            return;
        }

        if (!ItemInHandDesc.actualRotationState.Equals(ItemInHandDesc.objectDescriptor.PlacingRequiredRotation))
        {
            return;
        }

        SnapIntoPosition();
    } 

    public void LeaveSnappedPositionAction(string componentID)
    {
        if (HandIsEmpty())
        {
            return;
        }

        if (!ItemInHandDesc.objectDescriptor.placedObject.ArchitectureComponentID.Equals(componentID))
        {
            return;
        }

        // The same three checks as the snap action, so an unsnap happens only where a preview
        // could have been shown.
        if (!ItemInHandDesc.actualRotationState.Equals(ItemInHandDesc.objectDescriptor.PlacingRequiredRotation))
        {
            return;
        }

        UnSnapFromPosition();
    }

    public void ClickPositionAction(string componentID)
    {
        if (HandIsEmpty())
        {
            return;
        }
        
        if (!ItemInHandDesc.objectDescriptor.placedObject.ArchitectureComponentID.Equals(componentID))
        {
            return;
        }

        if (!ItemInHandDesc.actualRotationState.Equals(ItemInHandDesc.objectDescriptor.PlacingRequiredRotation))
        {
            return;
        }

        // Placement happens only under the same matching-ID and matching-angle checks. The end
        // condition is checked right after each successful placement.
        PlaceItemFromHand();
        
		CheckForEndgame();
    }
	#endregion Placing Objects In Position
	# endregion Gizmo Actions 
	#endregion PUBLIC FUNCTIONS

	#region MINIGAME CONTRACT
	/// <summary>
	/// Starts the new minigame game.
	/// </summary>
	public override void StartNewMinigameGame()
	{
		base.StartNewMinigameGame();
		
		// At least one valid descriptor is expected. If there is none, an error is logged but the
		// game still starts with an empty list, and EverythingReconstructed then reports it as
		// finished.
		bool valid = false;
		
		foreach (ReconstructionRotatedDescriptor desc in StartingState)
		{
			if (ValidReconstructionDescriptor(desc))
			{
				valid = true;
				break;
			}
		}
		
		if (!valid)
		{
			Debug.LogError("ReconstructionRotationMinigame needs at least one valid descriptor");
		}

		CopyStartingStateToCurrentState();
	}

	/// <summary>
	/// Tests for the ending condition.
	/// </summary>
	/// <returns><c>true</c>, if ending is met, <c>false</c> otherwise.</returns>
    public override bool EndingCondition()
    {
        return EverythingReconstructed();
	}
	#endregion MINIGAME CONTRACT

	#region Private Members
	private List<ReconstructionRotatedInnerDescriptor> _currentState;
	private ReconstructionRotatedInnerDescriptor _itemInHandDesc;
	private ReconstructionRotatedInnerDescriptor _itemMouseOver;

	private bool _doNotClearHandInLateUpdate = false;

	private bool _rotationAnimationInProgress = false;
	#endregion Private Members	
}

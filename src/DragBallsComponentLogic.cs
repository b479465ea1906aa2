/*
 * Runs a minigame where balls slide between two coordinates, each ball's place being an
 * interpolation value between them. A new game builds one runtime entry per valid configured ball
 * and places each ball at its configured start value. Clicking a ball object through
 * BallObjectClick selects it. While the mouse is held, each Update turns vertical mouse movement
 * into position changes for the selected ball and for its associated balls, moves them on screen,
 * refreshes the correct-position indicators and checks for the end of the game. The game ends when
 * every ball lies inside its correct range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DragBallsComponentLogic : BaseMinigameComponentLogic
{
    /// <summary>
    /// Configured balls. StartNewMinigameGame builds runtime entries only from those that pass
    /// HasNeccessaryDescriptorFields.
    /// </summary>
    [SerializeField]
    private List<DragBallDescriptor> _dragBallDescriptors = new List<DragBallDescriptor>();

    /// <summary>
    /// Runtime entries that hold each valid ball's current position. They are rebuilt on every new
    /// game.
    /// </summary>
    private List<DragBallCurrentDescriptor> _currentDragBallDescriptors;

    /// <summary>
    /// The ball being dragged. BallObjectClick sets it and mouse-up clears it, so only one ball
    /// drives movement at a time.
    /// </summary>
    private DragBallCurrentDescriptor _currentSelectedDragBall;

    [SerializeField]
    private string _ballClickAudioItem = "BallClick";

    [SerializeField]
    private string _controlOnnAudioItem = "control_On";

    public string ControlOnAudioItem {
        get => _controlOnnAudioItem;
        set => _controlOnnAudioItem = value;
    }

    public string BallClickAudioItem {
        get => _ballClickAudioItem;
        set => _ballClickAudioItem = value;
    }

    public List<DragBallDescriptor> DragBallDescriptors
    {
        get
        {
            if (_dragBallDescriptors == null) _dragBallDescriptors = new List<DragBallDescriptor>();
            return _dragBallDescriptors;
        }
        set => _dragBallDescriptors = value;
    }

    public List<DragBallCurrentDescriptor> CurrentDragBallsDescriptors
    {
        get
        {
            if (_currentDragBallDescriptors == null) _currentDragBallDescriptors = new List<DragBallCurrentDescriptor>();
            return _currentDragBallDescriptors;
        }
        private set => _currentDragBallDescriptors = value;
    }

    /// <summary>
    /// The number of balls inside their correct range at the previous refresh, so the sound plays
    /// only when that number rises.
    /// </summary>
    private int _lastNumberofIndicatorsOnline = 0;

    public override void Update()
    {
        base.Update();

        // Mouse-up is checked before the selection test so that releasing the button ends the drag
        // in that same frame.
        if (GameVisualisationManager.Instance.GetMouseUp()) _currentSelectedDragBall = null;

        if (_currentSelectedDragBall == null) return;
        if (_currentSelectedDragBall.dragBallDesscriptor == null) return;

        //PROCESS CLICK ON BALL
        float mouseDeltaY = GameVisualisationManager.Instance.GetMousePositionDelta().y;
        // For example, a mouse delta y of 4 with ballItemMoveUnits 0.05 gives a move of 0.2.
        float moveAmount = mouseDeltaY * _currentSelectedDragBall.dragBallDesscriptor.ballItemMoveUnits;

        if (moveAmount != 0 && !MinigameEnded) {
            // The position is read before and after the change. If the setter leaves the value
            // unchanged, the ball is not moved, associated balls do not move, and the indicators
            // and end check are skipped.
            float lastPos = (float)_currentSelectedDragBall.ClampedPosition;
            _currentSelectedDragBall.ClampedPosition += moveAmount;
            // Vector2.Lerp maps the position to scene coordinates. For example, start (0,0), end
            // (10,0) and position 0.25 give (2.5,0).
            if (_currentSelectedDragBall.ClampedPosition != lastPos) {
                //Move Ball
                GeneralCommands.SetCoords(true, _currentSelectedDragBall.dragBallDesscriptor.ballItem, Vector2.Lerp(_currentSelectedDragBall.dragBallDesscriptor.startBallCoords, _currentSelectedDragBall.dragBallDesscriptor.endBallCords, _currentSelectedDragBall.ClampedPosition));

                // Associated balls move by the raw mouse delta times their own moveUnits, negated
                // when moveOppositeToDrag is set. For example, a delta of 4 with moveUnits 0.1
                // moves an opposite ball by -0.4.
                foreach (DragBallAssociation association in _currentSelectedDragBall.dragBallDesscriptor.Associations)
                {
                    // Associations are resolved by descriptor itemID against the runtime entries,
                    // so IDs without a valid entry are skipped.
                    DragBallCurrentDescriptor associatedBall = FindDragBallCurrentDescriptorByID(association.associatedItemID);
                    if (associatedBall == null) {
                        //NotFound
                        continue;
                    }
                    if (associatedBall.dragBallDesscriptor == null) continue; //BallDescriptor missing
                    //Move balls

                    float amountToMove = mouseDeltaY * association.moveUnits * (association.moveOppositeToDrag ? -1 : 1);

                    // Unlike the selected ball, associated balls have no before-and-after check
                    // and are repositioned whenever the amount is nonzero.
                    if (amountToMove != 0) {
                        associatedBall.ClampedPosition += amountToMove;
                        //Move Ball
                        GeneralCommands.SetCoords(true, associatedBall.dragBallDesscriptor.ballItem, Vector2.Lerp(associatedBall.dragBallDesscriptor.startBallCoords, associatedBall.dragBallDesscriptor.endBallCords, associatedBall.ClampedPosition));
                    }
                }

                //Correct position indicators
                RefreshCorrectIndicators();
                // The end check runs only after the selected ball actually moves.
                if (!MinigameEnded) CheckForEndgame();
            }
        }
    }

    public override void Start()
    {
        base.Start();
        StartNewMinigameGame();
    }

    #region "DragBallsFunctions"
    /// <summary>
    /// Returns false for a null descriptor, an empty itemID, a missing ball item, a missing
    /// indicator or a null association list. Null associations, or associations without an ID, only
    /// log a warning and still pass.
    /// </summary>
    private bool HasNeccessaryDescriptorFields(DragBallDescriptor descriptor)
    {
        if (descriptor == null) {
            Debug.LogWarning("Checking neccessary field of DragBall descriptor, but entire descriptor is null.");
            return false;
        }
        if (String.IsNullOrEmpty(descriptor.itemID)) {
            Debug.LogWarning("In DragBall Descriptors is object with null or empty ID");
            return false;
        }
        if (descriptor.ballItem == null) {
            Debug.LogWarning("DragBall descriptor with id:"+ descriptor.itemID + "  DragBall = null.");
            return false;
        }
        if (descriptor.correctPositionIndicator == null)
        {
            Debug.LogWarning("DragBall descriptor with id:" + descriptor.itemID + " correctPositionIndicator = null.");
            return false;
        }
        if (descriptor.Associations == null) {
            Debug.LogWarning("DragBall descriptor with id:" + descriptor.itemID + " Associations = null.");
            return false;
        }
        foreach (DragBallAssociation association in descriptor.Associations)
        {
            if (association == null)
            {
                Debug.LogWarning("DragBall association is null.");
                continue;
            }
            if (association.associatedItemID == null)
            {
                Debug.LogWarning("DragBall association doesnt have ID.");
                continue;
            }
        }
        return true;
    }

    /// <summary>
    /// The bounds are swapped so a range may be given in either order, and the test is inclusive.
    /// For example, start 0.7 and end 0.4 accept 0.4 through 0.7. Null entries are skipped, so an
    /// empty list returns true.
    /// </summary>
    private bool AllBallsInCorrectPosition()
    {
        foreach (DragBallCurrentDescriptor currentDragBallDescriptor in CurrentDragBallsDescriptors)
        {
            if (currentDragBallDescriptor == null) continue;
            if (currentDragBallDescriptor.dragBallDesscriptor == null) continue;

            float startBall = currentDragBallDescriptor.dragBallDesscriptor.correctPositionStart;
            float endBall = currentDragBallDescriptor.dragBallDesscriptor.correctPositionEnd;

            if (startBall > endBall)
            {
                float tempBall = startBall;
                startBall = endBall;
                endBall = tempBall;
            }

            if (!((currentDragBallDescriptor.ClampedPosition <= endBall) && (currentDragBallDescriptor.ClampedPosition >= startBall))) return false;
        }
        return true;
    }

    /// <summary>
    /// The 0.5 default is replaced by GameStartPos in StartNewMinigameGame.
    /// </summary>
    private DragBallCurrentDescriptor CreateNewCurrentDescriptor(DragBallDescriptor item)
    {
        if (item == null) return null;
        return new DragBallCurrentDescriptor()
        {
            dragBallDesscriptor = item,
            ClampedPosition = 0.5f
        };
    }

    /// <summary>
    /// The list is cleared first so that a restart does not duplicate entries. Each ball is moved
    /// to its start coordinates right away.
    /// </summary>
    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();
        CurrentDragBallsDescriptors.Clear();
        foreach (DragBallDescriptor dragBall in DragBallDescriptors)
        {
            if (dragBall == null) continue;
            if (!HasNeccessaryDescriptorFields(dragBall)) continue;
            DragBallCurrentDescriptor newCasDragBallDesc = CreateNewCurrentDescriptor(dragBall);
            newCasDragBallDesc.ClampedPosition = dragBall.GameStartPos;
            if (newCasDragBallDesc != null) CurrentDragBallsDescriptors.Add(newCasDragBallDesc);

            GeneralCommands.SetCoords(true, newCasDragBallDesc.dragBallDesscriptor.ballItem, Vector2.Lerp(newCasDragBallDesc.dragBallDesscriptor.startBallCoords, newCasDragBallDesc.dragBallDesscriptor.endBallCords, newCasDragBallDesc.ClampedPosition));
        }
    }

    /// <summary>
    /// Matches the scene object's ArchitectureComponentID, which is used for clicks.
    /// FindDragBallCurrentDescriptorByID matches itemID instead and serves associations. Both
    /// return the first match, or null when nothing matches.
    /// </summary>
    private DragBallCurrentDescriptor FindCurrentDescriptorByBallItemID(string id)
    {
        foreach (DragBallCurrentDescriptor currentDragBallDescriptor in CurrentDragBallsDescriptors)
        {
            if (currentDragBallDescriptor.dragBallDesscriptor == null) continue;
            if (currentDragBallDescriptor.dragBallDesscriptor.ballItem == null) continue;
            if (currentDragBallDescriptor.dragBallDesscriptor.ballItem.ArchitectureComponentID.Equals(id)) return currentDragBallDescriptor;
        }
        return null;
    }

    /// <summary>
    /// Looks up an entry by descriptor itemID. Association IDs that match nothing yield null, and
    /// Update skips them.
    /// </summary>
    private DragBallCurrentDescriptor FindDragBallCurrentDescriptorByID(string id) {
        foreach (DragBallCurrentDescriptor currentDragBallDescriptor in CurrentDragBallsDescriptors)
        {
            if (currentDragBallDescriptor == null) continue;
            if (currentDragBallDescriptor.dragBallDesscriptor == null) continue;
            if (currentDragBallDescriptor.dragBallDesscriptor.itemID.Equals(id))
                return currentDragBallDescriptor;
        }
        return null;
    }

    /// <summary>
    /// Component IDs that match no ball are ignored and play no sound.
    /// </summary>
    public void BallObjectClick(string componentID)
    {
        DragBallCurrentDescriptor dragBallCurrentDescriptorItem = FindCurrentDescriptorByBallItemID(componentID);
        if (dragBallCurrentDescriptorItem == null) return;
        _currentSelectedDragBall = dragBallCurrentDescriptorItem;
        AudioManager.PlaySound(BallClickAudioItem);
    }

    #endregion

    /// <summary>
    /// The game is over only when AllBallsInCorrectPosition holds, using the same inclusive,
    /// order-insensitive ranges as the indicators.
    /// </summary>
    public override bool EndingCondition()
    {
        return AllBallsInCorrectPosition();
    }

    public override void EndMinigame()
    {
        base.EndMinigame();
    }

    /// <summary>
    /// Uses the same range test as AllBallsInCorrectPosition. The third SetVisibleAndEnabled
    /// argument is true for balls outside their range and false for balls inside, and the count
    /// tallies balls inside.
    /// </summary>
    private void RefreshCorrectIndicators() {
        int numberOfIndicatorsOpen = 0;
        foreach (DragBallCurrentDescriptor currentDragBallDescriptor in CurrentDragBallsDescriptors)
        {
            if (currentDragBallDescriptor == null) continue;
            if (currentDragBallDescriptor.dragBallDesscriptor == null) continue;

            float startBall = currentDragBallDescriptor.dragBallDesscriptor.correctPositionStart;
            float endBall = currentDragBallDescriptor.dragBallDesscriptor.correctPositionEnd;

            if (startBall > endBall) {
                float tempBall = startBall;
                startBall = endBall;
                endBall = tempBall;
            }

            if (!((currentDragBallDescriptor.ClampedPosition <= endBall) && (currentDragBallDescriptor.ClampedPosition >= startBall)))
            {

                GeneralCommands.SetVisibleAndEnabled(true, currentDragBallDescriptor.dragBallDesscriptor.correctPositionIndicator, true, false);
            }
            else {
                numberOfIndicatorsOpen++;
                GeneralCommands.SetVisibleAndEnabled(true, currentDragBallDescriptor.dragBallDesscriptor.correctPositionIndicator, false, false);
            }
        }
        // The sound plays only when the count grows. For example, going from 1 to 2 plays it,
        // while going from 2 to 1 stays silent.
        if (_lastNumberofIndicatorsOnline < numberOfIndicatorsOpen) AudioManager.PlaySound(ControlOnAudioItem);
        _lastNumberofIndicatorsOnline = numberOfIndicatorsOpen;
    }
}

/*
 * Runs the tokens puzzle. Each place holds a value (Empty, Gold, Silver or Bronze) and, unless
 * Empty, the token object standing on it. A click on a token selects it; a later click on an Empty
 * place moves the selected token there: the token and its value pass to the new place at once, the
 * old place becomes Empty, and the token slides to the place's coordinates over the given time.
 * The puzzle is solved when every place holds its final value.
 */
using System.Collections.Generic;
using UnityEngine;

public class TokkensMinigameComponentLogic : BaseMinigameComponentLogic
{
    [SerializeField]
    private List<TokkensMinigameDescriptor> _places = new List<TokkensMinigameDescriptor>();
    [SerializeField]
    private float _animationTime = 0.25f;
    [SerializeField]
    private AnimationCurve _moveAnimationCurve = AnimationCurve.Linear(0, 0, 1, 1);

    /// <summary>
    /// Place whose token is selected; null when none is.
    /// </summary>
    private TokkensMinigameDescriptor _selectedPlace;

    public List<TokkensMinigameDescriptor> Places
    {
        get
        {
            if (_places == null)
            {
                _places = new List<TokkensMinigameDescriptor>();
            }
            return _places;
        }
        set
        {
            _places = value;
        }
    }

    public float AnimationTime
    {
        get
        {
            return _animationTime;
        }
        set
        {
            _animationTime = Mathf.Max(0.0f, value);
        }
    }

    public override bool EndingCondition()
    {
        foreach (TokkensMinigameDescriptor place in Places)
        {
            if (place.Value != place.FinalValue)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A token click (re)selects; an Empty place click moves the selected token there. Clicks on
    /// anything else, or on an Empty place with nothing selected, are ignored.
    /// </summary>
    public void ObjectClickAction(string componentID, float time)
    {
        foreach (TokkensMinigameDescriptor place in Places)
        {
            if (place.Token != null && place.Token.ArchitectureComponentID.Equals(componentID))
            {
                _selectedPlace = place;
                return;
            }
        }
        if (_selectedPlace == null)
        {
            return;
        }
        foreach (TokkensMinigameDescriptor place in Places)
        {
            if (place.Value == TokkensMinigameObjectValueEnum.Empty && place.Place.ArchitectureComponentID.Equals(componentID))
            {
                MoveToken(_selectedPlace, place, time);
                _selectedPlace = null;
                CheckForEndgame();
                return;
            }
        }
    }

    private void MoveToken(TokkensMinigameDescriptor from, TokkensMinigameDescriptor to, float time)
    {
        to.Token = from.Token;
        to.Value = from.Value;
        from.Token = null;
        from.Value = TokkensMinigameObjectValueEnum.Empty;
        // Run by this logic, the order moves the token's scene instance, which it finds by ID.
        ExecuteLogicOrder(GeneralCommands.CreateChangeCoordsLogicOrderOverTime(to.Token, time, _moveAnimationCurve, _moveAnimationCurve, to.Place.LayerComponentCoord));
    }
}

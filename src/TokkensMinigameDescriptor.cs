/*
 * Serializable settings and state of one place of the tokens puzzle: the place object (clicked to
 * move a token onto it, and whose coordinates the token moves to), the token standing on it (none
 * when Empty), the value the place holds now (the authored value is the starting one) and the
 * value it must hold at the end.
 */
using System;
using UnityEngine;

[Serializable]
public class TokkensMinigameDescriptor
{
    [SerializeField]
    private PlaneObject _place;

    [SerializeField]
    private PlaneObject _token;

    [SerializeField]
    private TokkensMinigameObjectValueEnum _value;

    [SerializeField]
    private TokkensMinigameObjectValueEnum _finalValue;

    public PlaneObject Place
    {
        get
        {
            return _place;
        }
        set
        {
            _place = value;
        }
    }

    public PlaneObject Token
    {
        get
        {
            return _token;
        }
        set
        {
            _token = value;
        }
    }

    public TokkensMinigameObjectValueEnum Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
        }
    }

    public TokkensMinigameObjectValueEnum FinalValue
    {
        get
        {
            return _finalValue;
        }
        set
        {
            _finalValue = value;
        }
    }
}

/*
 * Serializable set of eight indicator visuals, one for each row, column and diagonal of the 3x3
 * grid, plus the two colors they are tinted with. Rows and columns follow the grid's row-major
 * cell order: the first row covers cells 0-2 and the first column cells 0, 3 and 6. The left-top
 * to right-bottom diagonal covers cells 0, 4 and 8, and the other diagonal covers 2, 4 and 6.
 */
using System;
using UnityEngine;

[Serializable]
public class Sum15MinigameIndicatorsDescriptor
{
    [SerializeField]
    private PlaneObjectVisual _firstRowIndicator;
    [SerializeField]
    private PlaneObjectVisual _secondRowIndicator;
    [SerializeField]
    private PlaneObjectVisual _thirdRowIndicator;
    [SerializeField]
    private PlaneObjectVisual _firstColumnIndicator;
    [SerializeField]
    private PlaneObjectVisual _secondColumnIndicator;
    [SerializeField]
    private PlaneObjectVisual _thirdColumnIndicator;
    [SerializeField]
    private PlaneObjectVisual _diagonalLeftTopToRightBotIndicator;
    [SerializeField]
    private PlaneObjectVisual _diagonalLeftBotToRightTopIndicator;

    /// <summary>
    /// Color applied when the line already sums to 15; defaults to green.
    /// </summary>
    [SerializeField]
    private Color _colorON = Color.green;
    /// <summary>
    /// Color applied to lines whose sum differs from 15; defaults to red.
    /// </summary>
    [SerializeField]
    private Color _colorOFF = Color.red;

    public Color ColorOFF
    {
        get { return _colorOFF; }
        set { _colorOFF = value; }
    }

    public Color ColorON
    {
        get { return _colorON; }
        set { _colorON = value; }
    }

    public PlaneObjectVisual FirstRowIndicator
    {
        get { return _firstRowIndicator; }
        set { _firstRowIndicator = value; }
    }

    public PlaneObjectVisual DiagonalLeftBotToRightTopIndicator
    {
        get { return _diagonalLeftBotToRightTopIndicator; }
        set { _diagonalLeftBotToRightTopIndicator = value; }
    }

    public PlaneObjectVisual DiagonalLeftTopToRightBotIndicator
    {
        get { return _diagonalLeftTopToRightBotIndicator; }
        set { _diagonalLeftTopToRightBotIndicator = value; }
    }

    public PlaneObjectVisual ThirdColumnIndicator
    {
        get { return _thirdColumnIndicator; }
        set { _thirdColumnIndicator = value; }
    }

    public PlaneObjectVisual SecondColumnIndicator
    {
        get { return _secondColumnIndicator; }
        set { _secondColumnIndicator = value; }
    }

    public PlaneObjectVisual FirstColumnIndicator
    {
        get { return _firstColumnIndicator; }
        set { _firstColumnIndicator = value; }
    }

    public PlaneObjectVisual ThirdRowIndicator
    {
        get { return _thirdRowIndicator; }
        set { _thirdRowIndicator = value; }
    }

    public PlaneObjectVisual SecondRowIndicator
    {
        get { return _secondRowIndicator; }
        set { _secondRowIndicator = value; }
    }
}

using UnityEngine;

/// <summary>
/// Game component whose logic draws GUI elements; GUIColor tints them.
/// </summary>
[RequireComponent(typeof(WithGUIElementsComponentLogic))]
public class WithGUIElementsComponent : SimpleGameComponent
{
    [SerializeField]
    private Color _guiColor = Color.white;

    public Color GUIColor
    {
        get { return _guiColor; }
        set { _guiColor = value; }
    }
}

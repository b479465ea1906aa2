using UnityEngine;

/// <summary>
/// Logic of a WithGUIElementsComponent: subclasses draw in OnGUI after base.OnGUI() has set
/// GUI.color to the component's GUIColor.
/// </summary>
public class WithGUIElementsComponentLogic : GraphicArchitectureComponentLogic
{
    public virtual void OnGUI()
    {
        WithGUIElementsComponent component = GetComponent<WithGUIElementsComponent>();
        if (component != null)
        {
            GUI.color = component.GUIColor;
        }
    }
}

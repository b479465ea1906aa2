using UnityEngine;

/// <summary>
/// Base for all LogicOrders which can be edited in GUI:Editor.
/// </summary>
public abstract class BaseGUILogicOrder : BaseLogicOrder
{
    public abstract Vector2 PrefferedGUISIze { get; }
    public virtual Color NodeColor { get { return Color.white; } }
    public abstract BaseLogicOrder MakeCopyOfLogicOrder();
}

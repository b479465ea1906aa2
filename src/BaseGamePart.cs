using UnityEngine;

/// <summary>
/// Part of a game; its layer system holds game components.
/// </summary>
[RequireComponent(typeof(GamePartLayerSystem), typeof(GraphicArchitectureComponentLogic))]
public class BaseGamePart : BaseLayerComponent {
}

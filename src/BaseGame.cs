using UnityEngine;

/// <summary>
/// Root of a game's layer tree; its layer system holds the game parts.
/// </summary>
[RequireComponent(typeof(BaseLayerSystem), typeof(GraphicArchitectureComponentLogic))]
public class BaseGame : BaseLayerComponent {
}

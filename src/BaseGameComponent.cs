using UnityEngine;

/// <summary>
/// Component of a game part; its layer system holds game planes.
/// </summary>
[RequireComponent(typeof(GameComponentLayerSystem), typeof(GraphicArchitectureComponentLogic))]
public class BaseGameComponent : BaseLayerComponent {
}

using UnityEngine;

/// <summary>
/// Plane of a game component; its layer system holds plane objects and further planes.
/// </summary>
[RequireComponent(typeof(GamePlaneLayerSystem), typeof(GraphicArchitectureComponentLogic))]
public class BaseGamePlane : BaseLayerComponent {
}

using UnityEngine;

/// <summary>
/// Menu where the player types the name of a new profile.
/// </summary>
[RequireComponent(typeof(AddProfileMenuComponentLogic))]
public class AddProfileMenuComponent : SimpleGameComponent
{
}

/*
 * Empty game component; RequireComponent makes Unity add InventoryComponentLogic beside it.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/Inventory/InventoryGameComponent")]
[RequireComponent(typeof(InventoryComponentLogic))]
public class InventoryGameComponent : SimpleGameComponent
{
}

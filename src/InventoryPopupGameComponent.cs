/*
 * Empty game component; RequireComponent makes Unity add the popup logic to the same GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(InventoryPopupComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/Inventory/InventoryPopupGameComponent")]
public class InventoryPopupGameComponent : SimpleGameComponent
{
} // InventoryPopupGameComponent

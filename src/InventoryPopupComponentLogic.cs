/*
 * Fills an inventory popup with a newly collected item and announces it. NewItemCollected checks
 * both inspector references and looks up their scene objects by ID through ComponentManager. It
 * then sets the slot's texture tiling and offset and the text, and finally sends the
 * newItemCollected signal from this logic.
 */
using UnityEngine;

public class InventoryPopupComponentLogic : GraphicArchitectureComponentLogic
{
	private const string NewItemCollectedSignalString = "newItemCollected";

	[SerializeField]
	private PlaneObject _collectedItemSlot;
	[SerializeField]
	private PlaneTextObject _collectedItemText;

	public PlaneObject CollectedItemSlot { get { return _collectedItemSlot; } set { _collectedItemSlot = value; } }
    public PlaneTextObject CollectedItemText { get { return _collectedItemText; } set { _collectedItemText = value; } }

    #region Public Methods

	/// <summary>
	/// Steps run in order and stop with a warning at the first failed lookup, so the signal goes
	/// out only when both slot and text were updated. If only the text lookup fails, the slot has
	/// already been changed.
	/// </summary>
	public void NewItemCollected(Vector2 slotTiling, Vector2 slotTextureOffset, string itemText, bool itemTextAsKey)
    {
        if (CollectedItemSlot == null)
        {
        	Debug.LogWarning("InventoryPopup ItemSlot is not assigned.");
        	return;
        }

        if (CollectedItemText == null)
        {
        	Debug.LogWarning("InventoryPopup ItemText is not assigned.");
        	return;
        }

    	PlaneObject retrievedObject;
    	ComponentManager.RetrievePlaneObject(CollectedItemSlot.ArchitectureComponentID, out retrievedObject);
    	// Only the inspector object's ID is used here; the new values go to the scene instance
    	// returned for that ID, which must be a PlaneTextureObject.
    	PlaneTextureObject slot = retrievedObject as PlaneTextureObject;

    	if (slot == null)
        {
        	Debug.LogWarning("NewItemCollected Slot with ID: " + CollectedItemSlot.ArchitectureComponentID + " does not exist in scene.");
        	return;
        }

        slot.TextureTiling = slotTiling;
        slot.TextureOffset = slotTextureOffset;


    	ComponentManager.RetrievePlaneObject(CollectedItemText.ArchitectureComponentID, out retrievedObject);
    	PlaneTextObject text = retrievedObject as PlaneTextObject;

    	if (text == null)
        {
        	Debug.LogWarning("NewItemCollected Text with ID: " + CollectedItemText.ArchitectureComponentID + " does not exist in scene.");
        	return;
        }

        text.Text = itemText;
        text.TextAsKey = itemTextAsKey;

		NewEvent(new SignalEvent(this, NewItemCollectedSignalString));
    } // NewItemCollected()

    #endregion Public Methods
} // InventoryPopupComponentLogic

/*
 * Keeps a list of held items, each built from an inspector template whose ID matches and advanced
 * one stage each time more of it is added. A row of slot objects shows a scrolled window of that
 * list by pointing each slot's texture at one sprite-sheet cell. One held item can be taken into
 * hand and drawn as the cursor. NewEvent routes logic events to the add, remove, click, clear-hand
 * and scroll methods, and each of these refreshes the slots after changing state. LateUpdate
 * empties the hand on a mouse press unless an item was just taken, and the list and offset are
 * saved as one text block.
 */
using System.Text;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class InventoryComponentLogic : GraphicArchitectureComponentLogic
{
    /// <summary>
    /// The sheet cell shown by slots that have no item behind them.
    /// </summary>
    [SerializeField]
    private int _emptySheetColumnPosition;
    [SerializeField]
    private int _emptySheetRowPosition;
    [SerializeField]
    private InventoryPopupGameComponent _inventoryPopupGameComponent;
    /// <summary>
    /// Slot objects in display order, where slot i shows the held item at index i +
    /// InventoryOffset. Each entry is resolved through ComponentManager by its
    /// ArchitectureComponentID before use.
    /// </summary>
    [SerializeField]
    private List<PlaneObject> _inventorySlotsIDs = new List<PlaneObject>();
    /// <summary>
    /// Template descriptors looked up by ItemID, where the first match wins. Held items are new
    /// descriptors copied from these.
    /// </summary>
    [SerializeField]
    private List<InventoryItemDescriptor> _inventoryItemDescriptors = new List<InventoryItemDescriptor>();
    [SerializeField]
    private PlaneTextObject _gizmoTooltipText;
    [SerializeField]
    private PlaneTextObject _gizmoToolTipTextOutline;

    /// <summary>
    /// Sprite-sheet grid size; each slot texture is tiled to one cell, 1/columns by 1/rows.
    /// </summary>
    [SerializeField]
    private int inventorySheetRows = 1;
    [SerializeField]
    private int inventorySheetColumns = 1;
    [SerializeField]
    private string _takeItemSound = string.Empty;
    [SerializeField]
    private float _toolTipAnimationDuration = 0.1f;
    /// <summary>
    /// Added to a slot's layer coordinate to place the tooltip text.
    /// </summary>
    [SerializeField]
    private Vector2 _toolTipOffset = new Vector2(0.0f, -25.0f);
    [SerializeField]
    private AnimationCurve _toolTipAnimationCurveX = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
    [SerializeField]
    private AnimationCurve _toolTipAnimationCurveY = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
    [SerializeField]
    private string _inventoryScrollSoundItem = string.Empty;

    /// <summary>
    /// Items currently held, in the order they were added; the slot view and the save data both
    /// follow this order.
    /// </summary>
    private List<InventoryItemDescriptor> _actualInventoryItems = new List<InventoryItemDescriptor>();
    /// <summary>
    /// Index of the held item shown in the first slot.
    /// </summary>
    private int _inventoryOffset;
    /// <summary>
    /// An entry of the held list, or null when the hand is empty.
    /// </summary>
    private InventoryItemDescriptor _itemInHand;
    /// <summary>
    /// Set when an item is taken into hand, so that the mouse press which took it does not clear it
    /// in LateUpdate.
    /// </summary>
    private bool _doNotClearHandInLateUpdate;


    #region Get,Set

    public InventoryPopupGameComponent InventoryPopupGameComponent
    {
        get { return _inventoryPopupGameComponent; }
        set { _inventoryPopupGameComponent = value; }
    }

    public string TakeItemSound
    {
        get { return _takeItemSound; }
        set { _takeItemSound = value; }
    }

    public int EmptySheetRowPosition
    {
        get { return _emptySheetRowPosition; }
        set { _emptySheetRowPosition = Mathf.Max(0, value); }
    }

    public int EmptySheetColumnPosition
    {
        get { return _emptySheetColumnPosition; }
        set { _emptySheetColumnPosition = Mathf.Max(0, value); }
    }

    public int InventorySheetColumns
    {
        get { return inventorySheetColumns; }
        // Kept at 1 or more, which keeps the 1/columns divisions used for tiling and offsets
        // finite.
        set { inventorySheetColumns = Mathf.Max(1, value); }
    }

    public int InventorySheetRows
    {
        get { return inventorySheetRows; }
        set { inventorySheetRows = Mathf.Max(1, value); }
    }

    public string InventoryScrollSoundItem
    {
        get { return _inventoryScrollSoundItem; }
        set
        {
            if (value == null)
            {
                return;
            }
            _inventoryScrollSoundItem = value;
        }
    }

    public int NumberOfActualItemsInInventory
    {
        get
        {
            return _actualInventoryItems.Count;
        }
    }

    public List<PlaneObject> InventorySlotsIDs
    {
        get
        {
            if (_inventorySlotsIDs == null)
            {
                _inventorySlotsIDs = new List<PlaneObject>();
            }
            return _inventorySlotsIDs;
        }
        set { _inventorySlotsIDs = value; }
    }

    public int NumberOfInventorySlots
    {
        get
        {
            return InventorySlotsIDs.Count;
        }
    }

    public List<InventoryItemDescriptor> InventoryItemsDescriptors
    {
        get { return _inventoryItemDescriptors; }
        private set { _inventoryItemDescriptors = value; }
    }

    public PlaneTextObject GizmoToolTipTextOutline
    {
        get { return _gizmoToolTipTextOutline; }
        set { _gizmoToolTipTextOutline = value; }
    }

    public PlaneTextObject GizmoToolTipText
    {
        get { return _gizmoTooltipText; }
        set { _gizmoTooltipText = value; }
    }

    public AnimationCurve ToolTipAnimationCurveY
    {
        get { return _toolTipAnimationCurveY; }
        set { _toolTipAnimationCurveY = value; }
    }

    public AnimationCurve ToolTipAnimationCurveX
    {
        get { return _toolTipAnimationCurveX; }
        set { _toolTipAnimationCurveX = value; }
    }

    public Vector2 ToolTipOffset
    {
        get { return _toolTipOffset; }
        set { _toolTipOffset = value; }
    }

    public float ToolTipAnimationDuration
    {
        get { return _toolTipAnimationDuration; }
        set { _toolTipAnimationDuration = Mathf.Max(0f, value); }
    }


    public List<InventoryItemDescriptor> ActualInventoryItems
    {
        get
        {
            if (_actualInventoryItems == null)
            {
                _actualInventoryItems = new List<InventoryItemDescriptor>();
            }
            return _actualInventoryItems;
        }
        private set { _actualInventoryItems = value; }
    }

    public InventoryItemDescriptor ItemInHand
    {
        get { return _itemInHand; }
        private set { _itemInHand = value; }
    }

    public int InventoryOffset
    {
        get { return _inventoryOffset; }
        // The ceiling count + 1 - slots lets the last page end with one empty slot. For example, 6
        // items and 4 slots cap the offset at 3, which shows items 3, 4 and 5 and one empty slot;
        // with 3 items the cap is 0. The clamp uses the count at the moment of assignment, so the
        // offset is only re-clamped when it is set again.
        private set { _inventoryOffset = Mathf.Clamp(value, 0, Mathf.Max(0, NumberOfActualItemsInInventory + 1 - NumberOfInventorySlots)); }
    }

    public bool DoNotClearHandInLateUpdate
    {
        get { return _doNotClearHandInLateUpdate; }
        set { _doNotClearHandInLateUpdate = value; }
    }

    #endregion

    /// <summary>
    /// Runs after other updates, so commands handling the same mouse press, such as a slot click
    /// taking an item, act before the hand is cleared. The skip flag is used up by the first press
    /// it meets, whether or not it was set during that frame.
    /// </summary>
    private void LateUpdate()
    {
        //Cursor part:
        if (MonoSingleton<GameVisualisationManager>.Instance.GetMousePressedDown())//we let other commands to finish we clear mouse in lateupdate
        {
            if (DoNotClearHandInLateUpdate)
            {
                DoNotClearHandInLateUpdate = false;
            }
            else
            {
                ClearHand();
            }
        }
    }

    public bool IsInventoryItemInHand(string itemID)
    {
        if (IsHandEmpty())
        {
            return false;
        }

        if (string.IsNullOrEmpty(itemID))
        {
            return false;
        }

        // The checks above keep this from being reached when the hand is empty or the ID is empty.
        return ItemInHand.ItemID.Equals(itemID);
    }

    /// <summary>
    /// Linear search of the held items; a null ID matches nothing.
    /// </summary>
    public bool IsItemInActualInventory(string itemID)
    {
        foreach (InventoryItemDescriptor ii in ActualInventoryItems)
        {
            if (ii.ItemID.Equals(itemID))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when the held entry for the ID is on its final stage, which is the case where
    /// AddItemToInventory refuses to add more. For example, with three stages, stage index 2
    /// returns true.
    /// </summary>
    public bool ItemIsOnLastStackFromCurrentItems(string itemID)
    {
        foreach (InventoryItemDescriptor ii in ActualInventoryItems)
        {
            if (ii.ItemID.Equals(itemID) && ii.CurrentStackNumber == ii.StackDescriptors.Count - 1)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsHandEmpty()
    {
        if (ItemInHand == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Base handling runs first. A load event then refreshes the slots, and any BaseInvetoryEvent
    /// is dispatched; other events stop after the base call.
    /// </summary>
    public override void NewEvent(BaseLogicEvent logicEvent)
    {
        base.NewEvent(logicEvent);

        //if loaded from disk mostly do the refresh of inventory:
        if (logicEvent is ObjectLoadedLogicEvent)
        {
            AfterLoadedFromDisk();
        }

        BaseInvetoryEvent bie = logicEvent as BaseInvetoryEvent;

        if (bie == null)
        {
            return;
        }

        NewInventoryEvent(bie);
    }

    /// <summary>
    /// Tests the event type in turn and handles only the first match. The add path discards the
    /// particle position that AddItemToInventory reports.
    /// </summary>
    private void NewInventoryEvent(BaseInvetoryEvent inventoryEvent)
    {
        if (inventoryEvent == null)
        {
            return;
        }

        if (inventoryEvent is AddItemToInventoryEvent)
        {
            AddItemToInventoryEvent currentAddEvent = inventoryEvent as AddItemToInventoryEvent;
            Vector3 pos;
            AddItemToInventory(currentAddEvent.InventoryItemID, currentAddEvent.ShowInPopup, out pos);
            return;
        }

        if (inventoryEvent is RemoveItemFromInventoryEvent)
        {
            RemoveItemFromInventoryEvent currentRemoveEvent = inventoryEvent as RemoveItemFromInventoryEvent;
            RemoveItemFromInventory(currentRemoveEvent.InventoryItemID);
            return;
        }

        if (inventoryEvent is InventorySlotClickEvent)
        {
            InventorySlotClickEvent currentSlotClickedEvent = inventoryEvent as InventorySlotClickEvent;
            InventorySlotClick(currentSlotClickedEvent.ClickedSlot);
            return;
        }

        if (inventoryEvent is ClearInventoryHandEvent)
        {
            ClearHand();
            return;
        }

        if (inventoryEvent is InventoryScrollEvent)
        {
            InventoryScrollEvent currentSlotscrollEvent = inventoryEvent as InventoryScrollEvent;

            // Each scroll event moves the view by one item.
            if (currentSlotscrollEvent.ScrollRight)
            {
                ScrollInventoryToRight();
            }
            else
            {
                ScrollInventoryToLeft();
            }

            return;
        }
    }

    /// <summary>
    /// Points each slot texture at a sheet cell: the cell of the current stage of the item at slot
    /// index plus offset, or the empty cell once past the end of the list. Slots that are null,
    /// missing from ComponentManager or not a PlaneTextureObject are skipped, and an error is
    /// logged for the last two; skipped slots keep their previous texture. Tiling is set on every
    /// pass, so a changed sheet size takes effect at the next refresh.
    /// </summary>
    private void RefreshInventorySlots()
    {
        for (int i = 0; i < InventorySlotsIDs.Count; i++)
        {
            if (InventorySlotsIDs[i] == null)
            {
                continue;
            }

            PlaneObject basegr;
            if (!ComponentManager.RetrievePlaneObject(InventorySlotsIDs[i].ArchitectureComponentID, out basegr))
            {
                Debug.LogError("Inventory: Item as specified in slots ids doesnt exist in component manager!");
                continue;
            }

            PlaneTextureObject gr = basegr as PlaneTextureObject;

            if (gr == null)
            {
                Debug.LogError("Inventory: Item specified in slots is nost PlaneTextureObject!");
                continue;
            }

            if (i + InventoryOffset >= ActualInventoryItems.Count)//we should set the empty slot
            {
                gr.TextureTiling = new Vector2(
                    1.0f / InventorySheetColumns,
                    1.0f / InventorySheetRows);

                gr.TextureOffset = TextureOffsetCalulation(EmptySheetRowPosition, EmptySheetColumnPosition, InventorySheetColumns, InventorySheetRows);
                continue;
            }

            InventoryItemDescriptor ii = ActualInventoryItems[i + InventoryOffset];

            if (ii == null)
            {
                Debug.LogError("Inventory: Item descriptor not found when refreshig inventory slots!");
                continue;
            }

            InventoryItemStackDescriptor iisd = ii.GetCurrentStackDescriptor();

            if (iisd == null)
            {
                Debug.LogError("Inventory: Item stack descriptor of item:" + ii.ItemID + " not found when refreshig inventory slots!");
                continue;
            }

            gr.TextureTiling = new Vector2(
                1.0f / InventorySheetColumns,
                1.0f / InventorySheetRows);

            gr.TextureOffset = TextureOffsetCalulation(iisd.SheetRowPosition, iisd.SheetColumnPosition, InventorySheetColumns, InventorySheetRows);
        }
    }

    /// <summary>
    /// Converts a sheet cell to a UV offset with rows counted from the top, because texture V runs
    /// upward: x = column / columns and y = 1 - (row + 1) / rows. For example, on a 4 by 4 sheet,
    /// row 1, column 2 gives (0.5, 0.5), and row 0 gives y = 0.75, the top band.
    /// </summary>
    private Vector2 TextureOffsetCalulation(int rowPosition, int columnPosition, int numberOfClumns, int numberOfRows)
    {
        return new Vector2((float)columnPosition / (float)numberOfClumns, 1f - ((float)rowPosition / (float)numberOfRows + 1f / (numberOfRows)));
    }

    /// <summary>
    /// Looks up the tooltip text and its outline through ComponentManager. It shows each one, sets
    /// its text key and animates it to slot i's layer coordinate plus ToolTipOffset. The outline's
    /// target is one unit lower on both axes. i is a visible slot index, not an item index.
    /// </summary>
    private void ShowToolTipGizmoOnSlot(int i, string textKey)
    {
        if (GizmoToolTipText != null)
        {
            PlaneObject po;
            ComponentManager.RetrievePlaneObject(GizmoToolTipText.ArchitectureComponentID, out po);

            if (po == null)
            {
                // Returning here also skips the outline below.
                return;
            }

            PlaneTextObject pt = po as PlaneTextObject;

            if (pt != null)
            {
                GeneralCommands.SetVisibleAndEnabled(false, pt, false, true);
                GeneralCommands.SetText(false, pt, textKey, true);
                GeneralCommands.ApplyLogicOrder(false, pt,
                    GeneralCommands.CreateChangeCoordsLogicOrderOverTime(
                        pt,
                        ToolTipAnimationDuration, ToolTipAnimationCurveX, ToolTipAnimationCurveY,
                        InventorySlotsIDs[i].LayerComponentCoord + ToolTipOffset, 0)
                );
            }
        }
        
        if (GizmoToolTipTextOutline != null)
        {
            PlaneObject posec;
            ComponentManager.RetrievePlaneObject(GizmoToolTipTextOutline.ArchitectureComponentID, out posec);

            if (posec == null)
            {
                return;
            }

            PlaneTextObject ptec = posec as PlaneTextObject;

            if (ptec != null)
            {
                GeneralCommands.SetVisibleAndEnabled(false, ptec, false, true);
                GeneralCommands.SetText(false, ptec, textKey, true);
                GeneralCommands.ApplyLogicOrder(false, ptec,
                    GeneralCommands.CreateChangeCoordsLogicOrderOverTime(
                        ptec,
                        ToolTipAnimationDuration, ToolTipAnimationCurveX, ToolTipAnimationCurveY,
                        InventorySlotsIDs[i].LayerComponentCoord + ToolTipOffset - Vector2.one, 0)
                );
            }
        }
    }

    /// <summary>
    /// Called from InventorySlotLeave. It passes the serialized text objects directly instead of
    /// resolving them through ComponentManager as ShowToolTipGizmoOnSlot does.
    /// </summary>
    private void HideGizmo()
    {
        if (GizmoToolTipText != null)
        {
            GeneralCommands.SetVisibleAndEnabled(true, GizmoToolTipText, true, false);
        }
        if (GizmoToolTipTextOutline != null)
        {
            GeneralCommands.SetVisibleAndEnabled(true, GizmoToolTipTextOutline, true, false);
        }
    }

    private InventoryItemDescriptor FindInventoryItemStartingDescriptor(string itemID)
    {
        if (string.IsNullOrEmpty(itemID))
        {
            return null;
        }

        foreach (InventoryItemDescriptor ii in InventoryItemsDescriptors)
        {
            if (ii == null)
            {
                continue;
            }

            if (ii.ItemID.Equals(itemID))
            {
                return ii;
            }
        }

        return null;
    }

    /// <summary>
    /// Searches the held list. The index counts every entry, nulls included, so on a match it
    /// equals the list position. On a miss it is left at the last position scanned, not -1, so
    /// callers use it only when a descriptor is returned.
    /// </summary>
    private InventoryItemDescriptor FindInventoryItemCurrentDescriptor(string itemID, out int index)
    {
        index = -1;

        if (string.IsNullOrEmpty(itemID))
        {
            return null;
        }

        foreach (InventoryItemDescriptor ii in ActualInventoryItems)
        {
            index++;

            if (ii == null)
            {
                continue;
            }

            if (ii.ItemID.Equals(itemID))
            {
                return ii;
            }
        }

        return null;
    }

    /// <summary>
    /// The offset is reset while the list still holds items, then the list and hand are emptied;
    /// the slots are not refreshed here.
    /// </summary>
    private void RestartInventory()
    {
        InventoryOffset = 0;
        ActualInventoryItems.Clear();
        ClearHand();
    }

    #region Public costum methods

    /// <summary>
    /// The setter's clamp decides whether the step happens. Sound and refresh occur only when the
    /// offset actually changed, so scrolling at either end does nothing.
    /// </summary>
    public void ScrollInventoryToRight(bool nosound = false)
    {
        int aOffset = InventoryOffset;
        InventoryOffset = InventoryOffset + 1;

        if (aOffset != InventoryOffset)
        {
            if (!nosound && !string.IsNullOrEmpty(InventoryScrollSoundItem))
            {
                AudioManager.PlaySound(InventoryScrollSoundItem);
            }
            RefreshInventorySlots();
        }
    }

    public void ScrollInventoryToLeft(bool nosound = false)
    {
        int aOffset = InventoryOffset;
        InventoryOffset = InventoryOffset - 1;

        if (aOffset != InventoryOffset)
        {
            if (!nosound && !string.IsNullOrEmpty(InventoryScrollSoundItem))
            {
                AudioManager.PlaySound(InventoryScrollSoundItem);
            }
            RefreshInventorySlots();
        }
    }

    /// <summary>
    /// slot is a visible slot index; a click past the last held item does nothing.
    /// </summary>
    public void InventorySlotClick(int slot)
    {
        if (slot < 0)
        {
            return;
        }

        if (slot + InventoryOffset >= NumberOfActualItemsInInventory)// we clicked on empty slot
        {
            return;
        }

        TakeInventoryItemIntoHand(ActualInventoryItems[slot + InventoryOffset]);
    }

    /// <summary>
    /// Shows the tooltip for the current stage of the item under the slot; empty slots show
    /// nothing.
    /// </summary>
    public void InventorySlotEnter(int slot)
    {
        if (slot < 0)
        {
            return;
        }

        if (slot + InventoryOffset >= NumberOfActualItemsInInventory)
        {
            return;
        }

        InventoryItemDescriptor iid = ActualInventoryItems[slot + InventoryOffset];

        if (iid == null)
        {
            return;
        }

        InventoryItemStackDescriptor iisd = iid.GetCurrentStackDescriptor();

        if (iisd != null)
        {
            ShowToolTipGizmoOnSlot(slot, iisd.StackTooltipKey);
        }
        else
        {
            Debug.LogError("Item: " + iid.ItemID + " has null current stack decriptor at: " + iid.CurrentStackNumber);
        }
    }

    public void InventorySlotLeave()
    {
        HideGizmo();
    }

    /// <summary>
    /// Returns true when an item is added or advanced one stage. Returns false for an empty ID, for
    /// an ID with no template and for an item already on its last stage. slotPositionForParticle
    /// gets the item's slot position, or a fallback when that slot is out of view.
    /// </summary>
    public bool AddItemToInventory(string inventoryItemID, bool showInPopup, out Vector3 slotPositionForParticle)
    {
        slotPositionForParticle = Vector3.zero;

        if (string.IsNullOrEmpty(inventoryItemID))
        {
            return false;
        }

        int index;
        InventoryItemDescriptor currentItemDescriptor = FindInventoryItemCurrentDescriptor(inventoryItemID, out index);
        InventoryItemDescriptor newItem = null;

        if (currentItemDescriptor == null)
        {
            //if we dont have such item in inventory its fine we only crate new item descriptor and set first stack:
            //if there is no such starting descriptor its an error:
            InventoryItemDescriptor startingItemDescriptor = FindInventoryItemStartingDescriptor(inventoryItemID);

            if (startingItemDescriptor != null)
            {
                InventoryItemDescriptor currentItemDescriptorNew = new InventoryItemDescriptor();

                currentItemDescriptorNew.ItemID = startingItemDescriptor.ItemID;
                // StackDescriptors is assigned before CurrentStackNumber because that setter
                // clamps against the stage count. The list assigned is the template's own list,
                // shared rather than copied.
                currentItemDescriptorNew.StackDescriptors = startingItemDescriptor.StackDescriptors;
                currentItemDescriptorNew.CurrentStackNumber = startingItemDescriptor.CurrentStackNumber;

                // Raising the offset by 100 pushes it to its clamp ceiling whenever it is within
                // 100 of it, which scrolls to the end. The ceiling uses the count before Add, and
                // its + 1 makes room for the new item. For example, with 5 items and 4 slots the
                // offset becomes 2, and after Add the new item at index 5 sits in the last slot.
                InventoryOffset = InventoryOffset + 100;
                ActualInventoryItems.Add(currentItemDescriptorNew);
                newItem = currentItemDescriptorNew;
                // Computed after the offset change and the Add, so the slot index reflects the
                // scrolled view.
                slotPositionForParticle = GetPositionOfSlotForParticle(ActualInventoryItems.Count - 1);
            }
            else
            {
                Debug.LogError("Cannot add item to inventory because such item:" + inventoryItemID + " is not defined in starting state!");
                return false;
            }
        }
        else
        {
            //item destriptor is not extremly not null means item is in actual inventory
            //in such case we increse the stack count
            if (currentItemDescriptor.CurrentStackNumber < currentItemDescriptor.StackDescriptors.Count - 1)
            {
                currentItemDescriptor.CurrentStackNumber = currentItemDescriptor.CurrentStackNumber + 1;
                newItem = currentItemDescriptor;
                // The item keeps its list position but may be scrolled out of view, and then the
                // fallback position is returned.
                slotPositionForParticle = GetPositionOfSlotForParticle(index);
            }
            else
            {
                Debug.Log("Such item alredy is in inventory and cannot add stacks. " + inventoryItemID);
                return false;
            }
        }

        RefreshInventorySlots();

        // The popup is resolved through ComponentManager by the serialized component's ID. It
        // receives the same tiling and cell offset a slot would use for the new stage, plus the
        // stage's name key.
        if (showInPopup && InventoryPopupGameComponent != null)
        {
            BaseGameComponent bg;
            ComponentManager.RetrieveBaseGameComponent(this.InventoryPopupGameComponent.ArchitectureComponentID, out bg);

            InventoryPopupGameComponent ipg = bg as InventoryPopupGameComponent;

            if (ipg != null)
            {
                InventoryPopupComponentLogic ipcl = ipg.ArchitectureComponentLogic as InventoryPopupComponentLogic;

                if (ipcl != null)
                {
                    InventoryItemStackDescriptor iisd = newItem.GetCurrentStackDescriptor();

                    if (iisd != null)
                    {
                        ipcl.NewItemCollected(
                            new Vector2(
                                1.0f / InventorySheetColumns,
                                1.0f / InventorySheetRows),
                            TextureOffsetCalulation(iisd.SheetRowPosition, iisd.SheetColumnPosition, InventorySheetColumns, InventorySheetRows),
                            iisd.StackNameKey,
                            itemTextAsKey: true
                        );

                    }
                    else
                    {
                        Debug.LogError("Stack descriptor for: " + newItem.ItemID + " stack number: " + newItem.CurrentStackNumber + " is null!");
                    }

                }
            }
        }

        return true;
    }

    /// <summary>
    /// Maps a held-list index to a visible slot by subtracting the offset. Indices out of view and
    /// null slots get a fixed fallback position, and a slot missing from ComponentManager gets
    /// Vector3.zero.
    /// </summary>
    private Vector3 GetPositionOfSlotForParticle(int indexOfActualItem)
    {
        int slotIndex = indexOfActualItem - InventoryOffset;

        if (slotIndex < 0 || slotIndex >= InventorySlotsIDs.Count)
        {
            return new Vector3(0, -375, 0);
        }

        if (InventorySlotsIDs[slotIndex] == null)
        {
            return new Vector3(0, -375, 0);
        }

        PlaneObject basegr;
        if (!ComponentManager.RetrievePlaneObject(InventorySlotsIDs[slotIndex].ArchitectureComponentID, out basegr))
        {
            return Vector3.zero;
        }

        return basegr.transform.position;
    }

    /// <summary>
    /// Returns false for an empty ID or for an item that is not held. The hand is emptied first if
    /// it holds this item, so ItemInHand does not keep pointing at the removed entry.
    /// </summary>
    public bool RemoveItemFromInventory(string inventoryItemID)
    {
        if (string.IsNullOrEmpty(inventoryItemID))
        {
            return false;
        }

        int index;
        InventoryItemDescriptor currentItemDescriptor = FindInventoryItemCurrentDescriptor(inventoryItemID, out index);

        //if we find such item fine we remove it if dont fine nothing and an error:
        if (currentItemDescriptor == null)
        {
            Debug.LogWarning("We want to remove from inventory item: " + inventoryItemID + ", but item with that id is not in inventory!");
            return false;
        }

        if (IsInventoryItemInHand(inventoryItemID))
        {
            ClearHand();
        }

        ActualInventoryItems.Remove(currentItemDescriptor);

        // Moves the view one step left and re-clamps it against the smaller count. For example,
        // with 6 items, 4 slots and offset 3, removing one lowers the cap to 2 and the offset
        // becomes 2. The refresh that follows always runs, because the silent scroll refreshes
        // only when the offset changed.
        ScrollInventoryToLeft(nosound: true);
        RefreshInventorySlots();

        return true;
    }

    /// <summary>
    /// Finds the item again by ID in the held list, so the hand holds the held-list entry even when
    /// given a template or another descriptor with the same ID. An item that is not held is
    /// rejected with a warning.
    /// </summary>
    public void TakeInventoryItemIntoHand(InventoryItemDescriptor itemDesc)
    {
        if (itemDesc == null)
        {
            return;
        }

        //be sure such item is in inventory
        int index;
        InventoryItemDescriptor currentItemDescriptor = FindInventoryItemCurrentDescriptor(itemDesc.ItemID, out index);

        //if cannot find error
        if (currentItemDescriptor == null)
        {
            Debug.LogWarning("We want to take item: " + itemDesc.ItemID + " into hand, but no such item was found in current item descriptors!");
            return;
        }

        //if hand not empyt clear it
        if (!IsHandEmpty())
        {
            // Clearing first hides the previous custom cursor before the new one is shown.
            ClearHand();
        }

        //set the hand
        if (!string.IsNullOrEmpty(TakeItemSound))
        {
            AudioManager.PlaySound(TakeItemSound);
        }

        ItemInHand = currentItemDescriptor;


        InventoryItemStackDescriptor iisd = currentItemDescriptor.GetCurrentStackDescriptor();

        if (iisd != null)
        {
            MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(iisd.InHandTexture, iisd.InHandTextureOffset);
        }
        else
        {
            Debug.LogError("Inventory: Item stack descriptor of item:" + currentItemDescriptor.ItemID + " not found when taking item into hand!");
        }

        DoNotClearHandInLateUpdate = true;
    }

    /// <summary>
    /// Does nothing when the hand is empty, so the cursor manager hides the custom cursor only when
    /// an item was held.
    /// </summary>
    public void ClearHand()
    {
        if (ItemInHand == null)
        {
            return;
        }

        ItemInHand = null;
        MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
    }

    #endregion

    #region Save/Load

    /// <summary>
    /// Expects exactly one string in the format written by GetObjectDataForSaving; null or any
    /// other count resets to an empty inventory. Any parse failure is caught and also resets.
    /// Running out of lines counts as one, because int.Parse throws on the null that ReadLine
    /// returns.
    /// </summary>
    public override void LoadObjectFromSavedData(string[] dataHolders)
    {
        //Load base state on any error or simply if there is no data:
        if (dataHolders == null)
        {
            RestartInventory();
            return;
        }

        if (dataHolders.Length != 1)
        {
            RestartInventory();
            return;
        }

        StringReader br = null;
        try
        {
            br = new StringReader(dataHolders[0]);

            ActualInventoryItems.Clear();

            int savedOffset = int.Parse(br.ReadLine());

            //legth:
            int legth = int.Parse(br.ReadLine());

            for (int i = 0; i < legth; i++)
            {
                string itemID = br.ReadLine();
                int currentStackNumber = int.Parse(br.ReadLine());

                // Saved IDs with no template are skipped, so the loaded list can be shorter than
                // the saved count.
                InventoryItemDescriptor topDesc = FindInventoryItemStartingDescriptor(itemID);

                if (topDesc != null)
                {
                    InventoryItemDescriptor currentItemDescriptorNew = new InventoryItemDescriptor();

                    currentItemDescriptorNew.ItemID = topDesc.ItemID;
                    // Assigned before the stage number so that the setter clamps the saved stage
                    // against this item's stage count.
                    currentItemDescriptorNew.StackDescriptors = topDesc.StackDescriptors;
                    currentItemDescriptorNew.CurrentStackNumber = currentStackNumber;

                    ActualInventoryItems.Add(currentItemDescriptorNew);
                }
            }

            // The slots are not refreshed here; AfterLoadedFromDisk does that when NewEvent
            // receives an ObjectLoadedLogicEvent.
            InventoryOffset = savedOffset;//clamped against the loaded items
            return;
        }
        catch
        {
            RestartInventory();
            return;
        }
        finally
        {
            if (br != null)
            {
                br.Close();
            }
        }
    }

    public override string[] GetObjectDataForSaving()
    {
        string[] toReturn = new string[1];

        StringBuilder sb = new StringBuilder();

        sb.AppendLine(InventoryOffset.ToString());

        sb.AppendLine(_actualInventoryItems.Count.ToString());

        foreach (InventoryItemDescriptor ii in _actualInventoryItems)
        {
            sb.AppendLine(ii.ItemID);
            sb.AppendLine(ii.CurrentStackNumber.ToString());
        }

        toReturn[0] = sb.ToString();
        return toReturn;
    }

    #endregion

    private void AfterLoadedFromDisk()
    {
        RefreshInventorySlots();
    }

}

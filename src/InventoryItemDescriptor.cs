/*
 * Describes one item: its ID, the ordered stages it moves through as more of it is added, and the
 * index of the current stage, which the setter keeps within the stage list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class InventoryItemDescriptor
{
    /// <summary>
    /// Range limits the inspector slider to 0..8; values set from code are clamped only by the
    /// stage count.
    /// </summary>
    [SerializeField]
    [Range(0, 8)]
    private int _currentStackNumber;
    [SerializeField]
    private string _itemID = string.Empty;
    [SerializeField]
    private List<InventoryItemStackDescriptor> _stackDescritors = new List<InventoryItemStackDescriptor>();


    public List<InventoryItemStackDescriptor> StackDescriptors
    {
        get
        {
            if (_stackDescritors == null)
            {
                _stackDescritors = new List<InventoryItemStackDescriptor>();
            }
            return _stackDescritors;
        }
        set { _stackDescritors = value; }
    }

    public int CurrentStackNumber
    {
        get { return _currentStackNumber; }
        // Clamps to 0..Count-1 using the list at the time of assignment; the index is not
        // re-clamped if the list is replaced later.
        set { _currentStackNumber = Mathf.Clamp(value, 0, StackDescriptors.Count - 1); }
    }

    public string ItemID
    {
        get { return _itemID; }
        set
        {
            if (value == null)
            {
                return;
            }
            _itemID = value;
        }
    }

    /// <summary>
    /// Returns null when there are no stages. Otherwise it pulls an out-of-range index back to the
    /// nearest end, stores the corrected value and returns that stage.
    /// </summary>
    public InventoryItemStackDescriptor GetCurrentStackDescriptor()
    {
        if(StackDescriptors.Count == 0)
        {
            return null;
        }

        if(CurrentStackNumber < 0)
        {
            CurrentStackNumber = 0;
            return StackDescriptors[0];
        }

        if(CurrentStackNumber >= StackDescriptors.Count)
        {
            CurrentStackNumber = StackDescriptors.Count - 1;
            return StackDescriptors[StackDescriptors.Count - 1];
        }

        return StackDescriptors[CurrentStackNumber];
    }
}

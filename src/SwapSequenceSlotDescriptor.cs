/*
 * Serializable slot record: its ID, partner slot, current stone and target stone.
 */
using UnityEngine;

[System.Serializable]
public class SwapSequenceSlotDescriptor
{
    public string slotID;
    public string swapWithSlotID;
    public string currentObjectID;
    public string finalObejctID;

    /// <summary>
    /// Copies all four strings into a new descriptor, so changing the copy's fields leaves the
    /// original unchanged.
    /// </summary>
    public SwapSequenceSlotDescriptor MakeCopy()
    {
        return new SwapSequenceSlotDescriptor()
               {
                slotID = this.slotID,
                swapWithSlotID = this.swapWithSlotID,
                currentObjectID = this.currentObjectID,
                finalObejctID = this.finalObejctID
               };
    }
}

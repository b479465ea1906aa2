/*
 * Static helpers that test and combine NodeSlotsFlags values with bitwise operations.
 */
using UnityEngine;


public static class NodeSlotsHelper
{
    public static bool SlotZeroActive(NodeSlotsFlags slotsFlags)
    {
        if ((slotsFlags & NodeSlotsFlags.S0) == NodeSlotsFlags.S0)
        {
            return true;
        }
        return false;
    }

    public static NodeSlotsFlags ActivateSlotZero(NodeSlotsFlags slotsFlags)
    {
        // Returns a new value with S0 added; the argument is an enum value and is not changed.
        return slotsFlags | NodeSlotsFlags.S0;
    }

    public static bool AtLeastOnSlotActive(NodeSlotsFlags slotsFlags)
    {
        return slotsFlags != NodeSlotsFlags.NONE;
    }
    public static bool IsPowerOfTwo(int x)
    {
        return (x != 0) && ((x & (x - 1)) == 0);
    }

    public static bool IsInSlots(NodeSlotsFlags oneSlot, NodeSlotsFlags checkWithSlots)
    {
        if (!IsPowerOfTwo((int)oneSlot))
        {
            return false;
        }

        // The test does not depend on i, so whenever checkWithSlots as an int is at least 1 the
        // first pass decides the result; otherwise the loop is skipped and the result is false.
        for (int i = 1; i <= (int)checkWithSlots; i = i * 2)
        {
            if ((checkWithSlots & oneSlot) == oneSlot)
            {
                return true;
            }
        }
        return false;
    }
}

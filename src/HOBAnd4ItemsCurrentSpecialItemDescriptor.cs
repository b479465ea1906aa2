/*
 * Serializable progress record for one special item: its static descriptor, whether the intro and
 * outro phases are done, and a collected flag for each of three hob items.
 */
using System;
using UnityEngine;

[Serializable]
public class HOBAnd4ItemsCurrentSpecialItemDescriptor
{
    public HOBAnd4ItemsSpecialItemDescriptor descriptor;

    public bool IntroPhaseDone;
    public bool OutroPhaseDone;

    public bool HobItem1Collected;
    public bool HobItem2Collected;
    public bool HobItem3Collected;
}

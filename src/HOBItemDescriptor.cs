using System;
using UnityEngine;

[Serializable]
public class HOBItemDescriptor
{
    // Objects that should have non ambiguous IDs !

    public PlaneTextureObject collectingItem;
    public string itemID = string.Empty;
    public string itemTextKey = string.Empty;

    public bool itemRequired;
    public bool itemObscured;
}

/*
 * Serializable setup for one pair: an ID, two scene texture objects, and an obscured flag for each
 * object.
 */
using System;
using UnityEngine;

[Serializable]
public class HOBPairDescriptor
{
    public string itemID = string.Empty;

    public PlaneTextureObject firstPairItem;
    public PlaneTextureObject secondPairItem;

    public bool firstItemObscured;
    public bool secondItemObscured;
}

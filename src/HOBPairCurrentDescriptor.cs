/*
 * Runtime record pairing a pair descriptor with a collected flag for that pair.
 */
using System;
using UnityEngine;

[Serializable]
public class HOBPairCurrentDescriptor
{
    public HOBPairDescriptor hobPairDesscriptor;
    public bool collected;
}

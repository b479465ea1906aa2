/*
 * Runtime entry of a round, pairing a configured item descriptor with whether it has been
 * collected.
 */
using System;
using UnityEngine;

[Serializable]
public class HOBCurrentItemDescriptor
{
    public HOBItemDescriptor hobItemDesscriptor;

    public bool collected;
}

/*
 * Cursor modes numbered from 1: software and hardware, software only, hardware only, or
 * CursorUnDefinied.
 */
using UnityEngine;

public enum CursorType
{
    SoftwareHardware = 1,
    SoftwareOnly,
    HardwareOnly,
    CursorUnDefinied,
}

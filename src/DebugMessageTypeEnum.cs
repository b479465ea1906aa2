/*
 * Severity of a debug message: log, warning or error, named like Unity's three Debug logging
 * calls.
 */
using UnityEngine;

public enum DebugMessageTypeEnum {
    Log,
    LogWarning,
    LogError,
}

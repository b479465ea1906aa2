/*
 * Chooses whether an instance is instantiated or destroyed.
 */
using UnityEngine;

/// <summary>
/// CS: Ktera manipulace s instanci.
/// </summary>
public enum InstanceManipulationTypeEnum{
    Instantiate,
    Destroy,
}

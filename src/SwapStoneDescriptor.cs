/*
 * Serializable stone record with an integer identity and two visual references, used for identity
 * checks, copying and display.
 */
using UnityEngine;

[System.Serializable]
public class SwapStoneDescriptor
{
    public int identity;
    public PlaneObjectVisual associatedPlaneObject;
    public PlaneObjectVisual associatedMovingPartPlaneObject;

    /// <summary>
    /// Compares only identity, so two descriptors with different visuals still match.
    /// </summary>
    public bool HasTheSameIdentityAs(SwapStoneDescriptor other)
    {
        return this.identity == other.identity;
    }

    /// <summary>
    /// The copy holds the same visual references; the visuals themselves are not duplicated.
    /// </summary>
    public SwapStoneDescriptor MakeCopy()
    {
        return new SwapStoneDescriptor()
               {
                    identity = this.identity,
                    associatedPlaneObject = this.associatedPlaneObject,
                    associatedMovingPartPlaneObject = this.associatedMovingPartPlaneObject
               };
    }
    /// <summary>
    /// Example: identity 3 with a visual whose ID is Rock gives "3 Rock"; with no visual it gives
    /// "3 ".
    /// </summary>
    public override string ToString()
    {
        return identity + " " + (associatedPlaneObject == null ? string.Empty : associatedPlaneObject.ArchitectureComponentID);
    }
}

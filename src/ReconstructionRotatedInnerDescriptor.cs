/*
 * Runtime state for one piece: its authored descriptor, whether it has been placed, and its
 * current rotation, which starts at StartingRotation.
 */
using UnityEngine;



[System.Serializable]
public class ReconstructionRotatedInnerDescriptor {
	[SerializeField] public ReconstructionRotatedDescriptor objectDescriptor;
	[SerializeField] public bool reconstructed;
	[SerializeField] public FourRotationStateEnum actualRotationState;

	public ReconstructionRotatedInnerDescriptor(ReconstructionRotatedDescriptor desc)
	{
		// A null descriptor leaves objectDescriptor null and the rotation at the enum's default.
		if (desc != null)
		{
			objectDescriptor = desc;
            actualRotationState = desc.StartingRotation;
			
		}
        reconstructed = false;
    }
}

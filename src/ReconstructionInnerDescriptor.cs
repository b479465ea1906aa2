/*
 * Pairs one starting descriptor with a reconstructed flag that starts false and becomes true when
 * the piece is placed.
 */
using UnityEngine;

/// <summary>
/// this will exist one per item that will be placed.
/// </summary>
[System.Serializable]
public class ReconstructionInnerDescriptor {
    public ReconstructionDescriptor objectDescriptor;
    public bool reconstructed;

    public ReconstructionInnerDescriptor(ReconstructionDescriptor desc) {
        objectDescriptor = desc;
        reconstructed = false;
    }
}

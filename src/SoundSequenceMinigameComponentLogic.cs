/*
 * SimpleSequence puzzle in which every clicked segment also plays its own audio item. The sounds
 * are listed per button object; a click plays the matching sound and then runs the sequence rule
 * of SimpleSequenceMinigameComponentLogic unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundSequenceMinigameComponentLogic : SimpleSequenceMinigameComponentLogic
{
	[SerializeField]
	private List<SoundSequenceMinigameDescriptor>
		_segmentSounds
			= new List<SoundSequenceMinigameDescriptor> ();

	public List<SoundSequenceMinigameDescriptor>
		SegmentSounds {
		get {
			if (_segmentSounds == null) {
				_segmentSounds
					= new List<SoundSequenceMinigameDescriptor> ();
			}
			return _segmentSounds;
		}
		set { _segmentSounds = value; }
	}

	/// <summary>
	/// The sound plays on every click of a listed segment, also when the sequence ignores it.
	/// </summary>
	public override void SequenceSegmentAction (string componentID)
	{
		foreach (var item in SegmentSounds) {
			if (item.SegmentObject.ArchitectureComponentID.Equals (componentID)) {
				AudioManager.PlaySound (item.AudioItem);
				break;
			}
		}
		base.SequenceSegmentAction (componentID);
	}
}

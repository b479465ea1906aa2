/*
 * The audio item played when one segment (a sequence button) of the sound sequence is clicked.
 */
using UnityEngine;

[System.Serializable]
public class SoundSequenceMinigameDescriptor
{
	[SerializeField]
	PlaneObjectVisual
		_segmentObject;
	[SerializeField]
	string
		_audioItem;

	public PlaneObjectVisual SegmentObject {
		get { return _segmentObject; }
		set { _segmentObject = value; }
	}

	public string AudioItem {
		get { return _audioItem; }
		set { _audioItem = value; }
	}
}

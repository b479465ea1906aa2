/*
 * Serializable pairing of a scene definition graph node with a list of plane objects, both exposed
 * through read-write properties.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InternalHintDescriptor
{
	[SerializeField]
	private SceneDefinitionGraphNode	_sceneDefGraphNode;

	[SerializeField]
	private List<PlaneObject>			_planeObjectsList			= new List<PlaneObject>();

	public List<PlaneObject> PlaneObjectsList
	{
		get
		{
			// Recreates the list when it is null, so the getter never returns null.
			if(_planeObjectsList == null) { _planeObjectsList = new List<PlaneObject>(); }
			return _planeObjectsList; 
		}
		set { _planeObjectsList = value; }
	}

	public SceneDefinitionGraphNode SceneDefGraphNode
	{
		get { return _sceneDefGraphNode; }
		set { _sceneDefGraphNode = value; }
	}

	public InternalHintDescriptor() { }

	public InternalHintDescriptor(SceneDefinitionGraphNode sceneNode) { SceneDefGraphNode = sceneNode; }
}

/*
 * Serializable settings and state of one padlock item: one visual per state, the state currently
 * shown (the authored value is the starting state) and the state the code needs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PadlockItemDescriptor
{
	[SerializeField]
	private List<PlaneObjectVisual> _stateObjects = new List<PlaneObjectVisual>();

	/// <summary>
	/// Index into StateObjects of the state shown; each click steps it on, cyclically.
	/// </summary>
	[SerializeField]
	private int _currentState;

	[SerializeField]
	private int _codeState;

	public List<PlaneObjectVisual> StateObjects
	{
		get
		{
			if (_stateObjects == null)
			{
				_stateObjects = new List<PlaneObjectVisual>();
			}
			return _stateObjects;
		}
		set
		{
			_stateObjects = value;
		}
	}

	public int CurrentState
	{
		get
		{
			return _currentState;
		}
		set
		{
			_currentState = value;
		}
	}

	public int CodeState
	{
		get
		{
			return _codeState;
		}
		set
		{
			_codeState = value;
		}
	}
}

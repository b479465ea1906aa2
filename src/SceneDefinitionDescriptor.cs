/*
 * Holds a parent layer component and a resizable array of child components, and looks up whether a
 * component is among the children.
 */
using UnityEngine;

[System.Serializable]
public class SceneDefinitionDescriptor {
	[SerializeField]
	private BaseLayerComponent _parent;
	[SerializeField]
	private int _numberOfChildren = 1;
	[SerializeField]
	private BaseLayerComponent[] _children = new BaseLayerComponent[1];


	public BaseLayerComponent Parent {
		get { return _parent; }
		set { _parent = value; }
	}
	public BaseLayerComponent[] Children {
		get {
			if (_children == null) {
				// A null array is rebuilt through the NumberOfChildren setter as a single empty
				// slot.
				NumberOfChildren = 1;
			}
			return _children; }
		private set { _children = value; } 
	}
	public int NumberOfChildren {
		get { return _numberOfChildren; }
		set { 
			// The count stays within 1 to 50, so 0 becomes 1 and 80 becomes 50.
			int cnt = Mathf.Clamp(value, 1, 50);
			if (_children == null) {
				_numberOfChildren = cnt;
				_children = new BaseLayerComponent[_numberOfChildren];
			} else {
				// return if nothing to change
				if (cnt==_numberOfChildren) {
					return;
				}
				_numberOfChildren = cnt;
				BaseLayerComponent[] tmpArr = Children;
				Children = new BaseLayerComponent[_numberOfChildren];
				// Resizing keeps the leading entries: going from 3 to 2 keeps the first two, and
				// going from 2 to 3 adds one empty slot.
				int min = Mathf.Min(tmpArr.Length, Children.Length);
				for (int i=0;i<min;i++) {
					Children[i] = tmpArr[i];
				}
			}
		}
	}
	public bool IsInChildren(string id, string sign) {
		for (int i=0;i<_children.Length;i++) {
			if (_children[i] == null) {
				continue;
			}
			// Children that allow several instances must match both ID and sign; any other child
			// matches on ID alone. Null slots are skipped.
			if (_children[i].AllowMultipleInstances) {
				if (_children[i].ArchitectureComponentID.Equals(id) && _children[i].InstanceSign.Equals(sign)) {
					return true;
				}
			} else {
				if (_children[i].ArchitectureComponentID.Equals(id)) {
					return true;
				}
			}
		}
		return false;
	}
}

/*
 * An abstract Unity component that places, sizes and rotates a layer element inside its scene
 * parent, and hands visibility, enabled state, save, load and teardown to the BaseLayerSystem on
 * the same GameObject. Setters clamp the size and recompute the local position from the parent's
 * size. A size change repositions every scene child. While Animated, Update reassigns size, coord
 * and rotation each frame so their setters reapply the transform.
 */
using UnityEngine;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System;

[RequireComponent( typeof(BaseLayerSystem) ) ]
[Serializable]
public abstract class BaseLayerComponent : BaseArchitectureComponent {
	
	#region FIELDS
	
	[SerializeField] private int _layerIndex;
	[SerializeField] private float _layerComponentRotation;
	[SerializeField] private bool _animated;
	
	/// <summary>
	/// Filled the first time LayerSystemCache is read, through GetComponent, and reused after that.
	/// </summary>
	private BaseLayerSystem _layerSystemCache;
	
	#endregion
	
	#region PROPERTIES
	
	[SerializeField] private bool _layerVisible = true;
	[SerializeField] private bool _layerEnabled = true;
	[SerializeField] private Vector2 _layerComponentSize = new Vector2( 100.0f, 100.0f );
	[SerializeField] private Vector2 _layerComponentCoord = Vector2.zero;
	[SerializeField] private Vector2 _layerComponentCoordOffset = Vector2.zero;
	[SerializeField] private bool _visualiseImmediately = true;
	
	public BaseLayerSystem LayerSystemCache {
		get {
			if( _layerSystemCache == null ) {
				_layerSystemCache = GetComponent< BaseLayerSystem >();
			}
			
			return _layerSystemCache;
		}
	}
	public virtual bool Animated { get{ return _animated; } set{ _animated = value; } }
	public virtual bool LayerVisible {
		get{ return _layerVisible; }
		set {
			_layerVisible = value;
			ChangeVisibleInChildren( value );
		}
	}
	public virtual bool LayerEnabled {
		get{ return _layerEnabled; }
		set {
			_layerEnabled = value;
			ChangeEnabledInChilder( value );
		}
	}
	public virtual int LayerIndex { get{ return _layerIndex; } set{ _layerIndex = value; } }
	public virtual Vector2 LayerComponentSize { 
		get{ return _layerComponentSize; } 
		set { 
			// Negative parts clamp to zero, so (-5, 30) is stored as (0, 30). Children are then
			// repositioned because their placement is computed from this size.
			_layerComponentSize = new Vector2( Mathf.Max( 0.0f, value.x ), Mathf.Max( 0.0f, value.y ) );
			NewComponentSize();
		}
	}
	public virtual Vector2 LayerComponentCoordOffset { 
		get{ return _layerComponentCoordOffset; }  
		set { 
			_layerComponentCoordOffset = value;
			CalculateXYPositionRelativeToParentSize();
		}
	}
	public virtual Vector2 LayerComponentCoord { 
		get{ return _layerComponentCoord; } 
		set { 
			_layerComponentCoord = value;
			CalculateXYPositionRelativeToParentSize();
		}
	}
	public virtual float LayeComponentRotation { 
		get{ return _layerComponentRotation; }
		set {
			_layerComponentRotation = value;
			// Rotates only about Z, and sets the world rotation rather than the local one.
			transform.rotation = Quaternion.Euler( 0.0f, 0.0f, _layerComponentRotation );
		}
	}
	public virtual bool VisualiseImmediately { get{ return _visualiseImmediately; } set{ _visualiseImmediately = value; } }
	
	#endregion
	
	#region FUNCTIONS
	
	protected override void Update() {
		base.Update();
		
		if( Animated ) {
			// Assigning each value to itself reruns the setters, so position, child layout and
			// rotation are reapplied every frame.
			LayerComponentSize = LayerComponentSize;
			LayerComponentCoord = LayerComponentCoord;
			LayeComponentRotation = LayeComponentRotation;
		}
	}
	
	public override void SaveToFile() {
		base.SaveToFile();
		LayerSystemCache.SaveToFileOnSceneChildren();
	}
	
	public override void LoadFromFile() {
		base.LoadFromFile();
		LayerSystemCache.LoadFromFileOnSceneChildren();
	}
	
	private void ChangeVisibleInChildren( bool value ) {
		LayerSystemCache.ChangeVisiblePropertyHierarchicaly( value );
	}
	
	private void ChangeEnabledInChilder( bool value ) {
		LayerSystemCache.ChangeEnabledPropertyHierarchicaly( value );
	}
	
	public override string ToString() {
		return "LayerIndex: " + LayerIndex + "|ID: " + ArchitectureComponentID + ( AllowMultipleInstances ? " |Sign: " + InstanceSign : string.Empty ) + ( string.IsNullOrEmpty( Note ) ? string.Empty : " |Note: " + Note );
	}
	
	public virtual void InitialiseVisualisation() {
		CalculateXYPositionRelativeToParentSize();
	}
	
	public virtual void ClearVisualisation() {
		// State is saved before the layer system destroys this object, so nothing set on it is
		// lost.
		SaveToFile();
		
		LayerSystemCache.DestroyMeAndUnloadFromComponentManager();
	}
	
	private void NewComponentSize() {
		foreach( var layerComponent in LayerSystemCache.SceneChildren ) {
			layerComponent.CalculateXYPositionRelativeToParentSize();
		}
	}
	
	private void CalculateXYPositionRelativeToParentSize() {
		// With no scene parent there is no size to measure from, so the element sits at its parent
		// transform's origin.
		if( LayerSystemCache.SceneParent == null ) {
			transform.localPosition = Vector3.zero;
			return;
		}
		
		var parentSize = LayerSystemCache.SceneParent.LayerComponentSize;
		// Coord is measured from the parent's top-left corner, with y growing downward, and z is
		// kept. For example, a parent of size (100, 100) with coord (10, 20) and zero offset gives
		// a local position of (-40, 30). The offset's y is added, so it points up.
		transform.localPosition = new Vector3( ( -parentSize.x / 2.0f ) + LayerComponentCoord.x + LayerComponentCoordOffset.x, ( parentSize.y / 2.0f ) - LayerComponentCoord.y + LayerComponentCoordOffset.y, transform.localPosition.z );
	}
	
	#endregion
}

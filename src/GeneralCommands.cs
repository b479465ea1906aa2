/*
 * Static helpers that change scene components, build logic orders and look objects up by ID. Each
 * setter writes to one of two objects. When getFromComponentManager is false, it writes to the
 * component it was passed. When it is true, it uses that component's ArchitectureComponentID to
 * fetch the instance registered with ComponentManager and writes to that instance instead. A null
 * component, a failed lookup or a lookup result of the wrong type ends the call with no change.
 * The Create methods return a new single-target logic order with defaults filled in, which a
 * caller can pass to ApplyLogicOrder.
 */
using UnityEngine;

public static class GeneralCommands 
{
	#region public bool getFromComponentManager commands
	/// <summary>
	/// Sets Text and TextAsKey. On the manager path, the bool returned by the lookup decides
	/// whether to go on, and the registered object must itself be a PlaneTextObject.
	/// </summary>
	public static void ChangeText(bool getFromComponentManager, PlaneTextObject component, string newText, bool textAsKey = true)
	{
		if (component == null)
		{
			return;
		}
		
		if (getFromComponentManager)
		{
			PlaneObject planeObject;
			// A false lookup stops the call here; the passed component is not written as a
			// fallback.
			if (!ComponentManager.RetrievePlaneObject(component.ArchitectureComponentID, out planeObject))
			{
				return;
			}
			// The lookup yields a PlaneObject, so it is cast back. A registered object of another
			// PlaneObject type leaves the call without effect.
			PlaneTextObject textComponent = planeObject as PlaneTextObject;
			if (textComponent == null)
			{
				return;	
			}
			textComponent.Text = newText;
			textComponent.TextAsKey = textAsKey;
		}
		else
		{ 
			component.Text = newText;
			component.TextAsKey = textAsKey;
		}	
	}
	
	/// <summary>
	/// Writes PlaneObjectAlpha with no clamping. On the manager path, the lookup counts as failed
	/// when its out value is null, and the object must also be a PlaneObjectVisual.
	/// </summary>
	public static void SetAlpha(bool getFromComponentManager, PlaneObjectVisual component, float alpha)
	{
		if (component == null)
		{
			return;
		}
		if (getFromComponentManager)
		{
			PlaneObject planeObject; 
			ComponentManager.RetrievePlaneObject(component.ArchitectureComponentID, out planeObject);
			if (planeObject == null)
			{
				return;
			}
			PlaneObjectVisual planeObjectVisual = planeObject as PlaneObjectVisual;
			if (planeObjectVisual == null)
			{
				return;
			}
			planeObjectVisual.PlaneObjectAlpha = alpha;
		}
		else
		{
			component.PlaneObjectAlpha = alpha; 
		}
	}	
	
	/// <summary>
	/// The defaults hide and disable the object, so a call with only the first two arguments
	/// switches it off. Pass hidden false and enabled true to show it again.
	/// </summary>
	public static void SetVisibleAndEnabled(bool getFromComponentManager, PlaneObject component, bool hidden = true, bool enabled = false)
	{
		if (component == null)
		{
			return;
		}
		if (getFromComponentManager)
		{
			PlaneObject planeObject; 
			ComponentManager.RetrievePlaneObject(component.ArchitectureComponentID, out planeObject);
			if (planeObject == null)
			{
				return;
			}
			planeObject.PlaneObjectHidden = hidden;
			planeObject.PlaneObjectEnabled = enabled;
		}
		else
		{
			component.PlaneObjectHidden = hidden;
			component.PlaneObjectEnabled = enabled;
		}
	}		
	/// <summary>
	/// Sets both the coordinate and its offset. Layer components are fetched with
	/// RetrieveLayerObject rather than RetrievePlaneObject.
	/// </summary>
	public static void SetCoords(bool getFromComponentManager, BaseLayerComponent component, Vector2 coords, Vector2 coordsOffset)	
	{
		if (component == null)
		{
			return;
		}
		if (getFromComponentManager)
		{
			BaseLayerComponent layerObject; 
			ComponentManager.RetrieveLayerObject(component.ArchitectureComponentID,out layerObject);
			if (layerObject == null)
			{
				return;
			}
			
			layerObject.LayerComponentCoord = coords;	
			layerObject.LayerComponentCoordOffset = coordsOffset;
		}
		else
		{
			component.LayerComponentCoord = coords;	
			component.LayerComponentCoordOffset = coordsOffset;
		}		
	}		
	/// <summary>
	/// Overload that changes only LayerComponentCoord and leaves the existing offset as it is.
	/// </summary>
	public static void SetCoords(bool getFromComponentManager, BaseLayerComponent component, Vector2 coords)	
	{
		if (component == null)
		{
			return;
		}
		if (getFromComponentManager)
		{
			BaseLayerComponent layerObject; 
			ComponentManager.RetrieveLayerObject(component.ArchitectureComponentID,out layerObject);
			if (layerObject == null)
			{
				return;
			}
			
			layerObject.LayerComponentCoord = coords;	
		}
		else
		{
			component.LayerComponentCoord = coords;	
		}		
	}		
	
	/// <summary>
	/// Writes the rotation value as given, with no range applied, to the component or to its
	/// registered layer object.
	/// </summary>
	public static void SetRotation(bool getFromComponentManager, BaseLayerComponent component, float rotation)	
	{
		if (component == null)
		{
			return;
		}
		if (getFromComponentManager)
		{
			BaseLayerComponent layerObject; 
			ComponentManager.RetrieveLayerObject(component.ArchitectureComponentID,out layerObject);
			if (layerObject == null)
			{
				return;
			}
			
			layerObject.LayeComponentRotation = rotation;	
		}
		else
		{
			component.LayeComponentRotation = rotation;	
		}		
	}		
	/// <summary>
	/// The defaults turn collision detection on and click-through off. Both flags are written
	/// together on either path.
	/// </summary>
	public static void SetCollisionDetection(bool getFromComponentManager, PlaneObject component, bool collisionDetection = true, bool clickThrough = false)
	{
		if (component == null)
		{
			return;
		}
		if (getFromComponentManager)
		{
			PlaneObject planeObject; 
			ComponentManager.RetrievePlaneObject(component.ArchitectureComponentID, out planeObject);
			if (planeObject == null)
			{
				return;
			}
			planeObject.CollisionDetection = collisionDetection;
			planeObject.ClickThrough = clickThrough;
		}
		else
		{
			component.CollisionDetection = collisionDetection;	
			component.ClickThrough = clickThrough;
		}			
	}
	
	/// <summary>
	/// Sets TintColor. As in SetAlpha, the registered object must be a PlaneObjectVisual.
	/// </summary>
	public static void SetColor(bool getFromComponentManager, PlaneObjectVisual component, Color tintColor)
	{
		if (component == null)
		{
			return;
		}
		if (getFromComponentManager)
		{
			PlaneObject planeObject;
			ComponentManager.RetrievePlaneObject(component.ArchitectureComponentID,out planeObject);
			if (planeObject == null)
			{
				return;
			}
			PlaneObjectVisual planeObjectVisual = planeObject as PlaneObjectVisual;
			if (planeObjectVisual == null)
			{
				return;
			}
			planeObjectVisual.TintColor = tintColor;
		}
		else
		{
			component.TintColor = tintColor; 
		}
	}
	
	/// <summary>
	/// Same steps as ChangeText, except that a failed lookup is detected by the out value being
	/// null.
	/// </summary>
	public static void SetText(bool getFromComponentManager, PlaneTextObject textComponent, string text, bool textAsKey = true)
	{
		if (textComponent == null)
		{
			return;	
		}	
		if (getFromComponentManager)
		{
			PlaneObject planeObject; 
			ComponentManager.RetrievePlaneObject(textComponent.ArchitectureComponentID,out planeObject);
			if (planeObject == null)
			{
				return;
			}
			
			PlaneTextObject planeTextObject = planeObject as PlaneTextObject;
			if (planeTextObject == null)
			{
				return;
			}
			planeTextObject.Text = text;
			planeTextObject.TextAsKey = textAsKey;
		}
		else
		{
			textComponent.Text = text;		
			textComponent.TextAsKey = textAsKey;
		}
	}
	
	/// <summary>
	/// Runs the order through the component's ArchitectureComponentLogic. A null order returns
	/// before any lookup. The manager path accepts any registered architecture component.
	/// </summary>
	public static void ApplyLogicOrder(bool getFromComponentManager, BaseArchitectureComponent component, BaseLogicOrder logicOrder)
	{
		if (component == null)
		{
			return;
		}
		if (logicOrder == null)
		{
			return;
		}
		if (getFromComponentManager)
		{
			BaseArchitectureComponent baseComponent;
			ComponentManager.RetrieveAnyObject(component.ArchitectureComponentID, out baseComponent);
			if (baseComponent == null)
			{
				return;
			}
			baseComponent.ArchitectureComponentLogic.ExecuteLogicOrder(logicOrder);
		}
		else
		{
			component.ArchitectureComponentLogic.ExecuteLogicOrder(logicOrder);
		}				
	}
	#endregion
	
	#region Create Logic Orders
	/// <summary>
	/// Builds an alpha order with ChangeDuration 0 and InstantNewAlpha set, and stores loid as its
	/// LogicOrderID. Returns null with a warning when the target is null.
	/// </summary>
	public static ChangeAlphaLogicOrder CreateChangeAlphaLogicOrderNOTOverTime(PlaneObjectVisual onObject, float newAlpha, int loid = 0)
	{
		if (onObject == null)
		{
			Debug.LogWarning("CreateChangeAlphaLogicOrderNOTOverTime object for apha change is null!");
			return null;	
		}
		// Unity creates ScriptableObject instances through CreateInstance rather than a
		// constructor.
		ChangeAlphaLogicOrder logicOrder = ScriptableObject.CreateInstance(typeof(ChangeAlphaLogicOrder)) as ChangeAlphaLogicOrder;
		logicOrder.LogicOrderID = loid;
		logicOrder.ChangeDuration = 0;
		logicOrder.InstantNewAlpha = newAlpha;
		logicOrder.AffectedObjectsCount = 1;
		logicOrder.AffectedObjectsArray[0] = onObject;
		logicOrder.AffectedObjectsCount = 0;
		logicOrder.UseIDI = false;
		return logicOrder;
	}
	
	/// <summary>
	/// Builds an animated alpha order for one object. A duration of exactly 0 becomes 0.5, and
	/// negative values pass through unchanged. A null curve becomes one that runs from value 1 at
	/// time 0 to 0 at time 1.
	/// </summary>
	public static ChangeAlphaLogicOrder CreateChangeAlphaLogicOrderOverTime(PlaneObjectVisual onObject, float duration, AnimationCurve alphaCurve, bool interpolate = false, int loid = 0)
	{
		if (onObject == null)
		{
			Debug.LogWarning("CreateChangeAlphaLogicOrder object for apha change is null!");
			return null;	
		}
		ChangeAlphaLogicOrder logicOrder = ScriptableObject.CreateInstance(typeof(ChangeAlphaLogicOrder)) as ChangeAlphaLogicOrder;
		logicOrder.LogicOrderID = loid;
		if (duration == 0)
		{
			Debug.LogWarning("CreateChangeAlphaLogicOrder creating default duration!");
			logicOrder.ChangeDuration = 0.5f;
		}
		else
		{
			logicOrder.ChangeDuration = duration;	
		}
		
		
		if (alphaCurve == null)
		{
			Debug.LogWarning("CreateChangeAlphaLogicOrder creating default alpha curve!");
			logicOrder.AlphaCurve = new AnimationCurve(new Keyframe[] {new Keyframe(0,1), new Keyframe(1,0)});
		}
		else
		{
			logicOrder.AlphaCurve = alphaCurve;
		}
		
		logicOrder.AffectedObjectsCount = 1;
		logicOrder.AffectedObjectsArray[0] = onObject;
		logicOrder.UseIDI = false;
		// InterpolateFromCurrent takes the interpolate argument as given.
		logicOrder.InterpolateFromCurrent = interpolate;
		
		// Of the Create methods, only this one sets HierarchicalEffectOnSceneChildren.
		logicOrder.HierarchicalEffectOnSceneChildren = false;
		return logicOrder;
	}	
	#region Rotation
	/// <summary>
	/// Builds a rotation order toward newAngle. A duration of 0 becomes 0.5, and a null curve
	/// becomes the linear ramp from (0,0) to (1,1).
	/// </summary>
	public static ChangeAngleOverTimeLogicOrder CreateChangeAngleLogicOrderOverTime(BaseLayerComponent onObject, float duration, AnimationCurve curve, float newAngle, int loid = 0)
	{
		if (onObject == null)
		{
			Debug.LogWarning("CreateChangeAngleLogicOrderOverTime object for apha change is null!");
			return null;	
		}
		ChangeAngleOverTimeLogicOrder logicOrder = ScriptableObject.CreateInstance(typeof(ChangeAngleOverTimeLogicOrder)) as ChangeAngleOverTimeLogicOrder;
		logicOrder.LogicOrderID = loid;
		if (duration == 0)
		{
			Debug.LogWarning("CreateChangeAlphaLogicOrder creating default duration!");
			logicOrder.ChangeDuration = 0.5f;
		}
		else
		{
			logicOrder.ChangeDuration = duration;	
		}
		
		
		if (curve == null)
		{
			Debug.LogWarning("CreateChangeAngleLogicOrderOverTime creating default angle curve!");
			logicOrder.Curve = AnimationCurve.Linear(0, 0, 1, 1);
		}
		else
		{
			logicOrder.Curve = curve;
		}
		
		logicOrder.AffectedObjectsCount = 1;
		logicOrder.AffectedObjectsArray[0] = onObject;
		logicOrder.NewAngle = newAngle;
		logicOrder.UseIDI = false;
		return logicOrder;	
	}
	#endregion
	#region Coords
	/// <summary>
	/// Builds a move order toward newCoords with separate X and Y curves. Unlike the alpha and
	/// angle builders, it stores the duration as given, so 0 stays 0. Each null curve is replaced
	/// on its own by the linear ramp from (0,0) to (1,1).
	/// </summary>
	public static ChangeCoordsOverTimeLogicOrder CreateChangeCoordsLogicOrderOverTime(BaseLayerComponent onObject, float duration, AnimationCurve curveX, AnimationCurve curveY, Vector2 newCoords, int loid = 0)
	{
		if (onObject == null)
		{
			Debug.LogWarning("CreateChangeCoordsLogicOrderOverTime object for apha change is null!");
			return null;	
		}
		ChangeCoordsOverTimeLogicOrder logicOrder = ScriptableObject.CreateInstance(typeof(ChangeCoordsOverTimeLogicOrder)) as ChangeCoordsOverTimeLogicOrder;
		logicOrder.LogicOrderID = loid;
		
			logicOrder.ChangeDuration = duration;	

		
		if (curveX == null)
		{
			Debug.LogWarning("CreateChangeAngleLogicOrderOverTime creating default curveX!");
			logicOrder.XCurve = AnimationCurve.Linear(0, 0, 1, 1);
		}
		else
		{
			logicOrder.XCurve = curveX;
		}
		
		if (curveY == null)
		{
			Debug.LogWarning("CreateChangeAngleLogicOrderOverTime creating default curveY!");
			logicOrder.YCurve = AnimationCurve.Linear(0, 0, 1, 1);
		}
		else
		{
			logicOrder.YCurve = curveY;
		}
		
		logicOrder.AffectedObjectsCount = 1;
		logicOrder.AffectedObjectsArray[0] = onObject;
		logicOrder.NewCoords = newCoords;
		logicOrder.UseIDI = false;
		return logicOrder;	
	}
	#endregion
	#endregion
	
	#region Get Scene Objects
	/// <summary>
	/// Returns the object only if it is registered and is a PlaneObjectVisual. An empty ID returns
	/// null without logging, while a missing or wrongly typed object is logged before null is
	/// returned.
	/// </summary>
	public static PlaneObjectVisual Get_PlaneObjectVisual_FromScene(string id)
	{
		if (string.IsNullOrEmpty(id))
		{
			
			return null;
		}
		PlaneObject po;
		if (!ComponentManager.RetrievePlaneObject(id, out po))
		{
			Debug.Log("PlaneObject by ID:"+id+" is not part of the current scene");
			return null;
		}
		
		
		PlaneObjectVisual pov = po as PlaneObjectVisual;
		if (pov == null)
		{
			Debug.Log("PlaneObject by ID:"+id+" cannot be cast to PlaneObjectVisual");
			return null;
		}
		return pov;
	}
	
	/// <summary>
	/// Same lookup across any architecture component, with no narrowing of the type.
	/// </summary>
	public static BaseArchitectureComponent Get_BaseArchitectureComponent_FromScene(string id)
	{
		if (string.IsNullOrEmpty(id))
		{
			return null;
		}
		BaseArchitectureComponent bac;
		if (!ComponentManager.RetrieveAnyObject(id, out bac))
		{
			Debug.Log("baseArchitectureComponent by ID:"+id+" is not part of the current scene");
			return null;
		}
		return bac;
	}
	
	/// <summary>
	/// Returns the world position of the registered instance that shares the argument's ID, not of
	/// the argument itself. A null argument or a failed lookup gives Vector3.zero, which looks the
	/// same as an object placed at the origin.
	/// </summary>
	public static Vector3 Get_SceneObjectTransormPosition(BaseArchitectureComponent id)	
	{
		if (id == null)
		{
			return Vector3.zero;	
		}
		BaseArchitectureComponent bac;
		if (!ComponentManager.RetrieveAnyObject(id.ArchitectureComponentID, out bac))
		{
			Debug.Log("baseArchitectureComponent by ID:"+id+" is not part of the current scene");
			return Vector3.zero;
		}
		return bac.transform.position;
	}
	#endregion
}

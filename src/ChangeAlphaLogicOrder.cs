using UnityEngine;
using System;
using System.Collections.Generic;

public class ChangeAlphaLogicOrder : BaseGUILogicOrder
{
#region FIELDS
	#region STORED
	//total time this effect should last, if zero than change alpa is instantenious
	[SerializeField]
	private float _changeDuration = 0f;

	//List of objects selected by show selection, affected by this logic
	[SerializeField]
	private PlaneObjectVisual[] _affectedObjects;

	//dynamic effect on currently casted alpha
	[SerializeField]
	private bool _interpolateFromCurrent = false;

	//the alpha set instantly when change duration is zero
    [SerializeField]
	private float _instantNewAlpha = 0.5f;

	//the curve of change over time
	[SerializeField]
	private AnimationCurve _alphaCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

	//number of objects selected by show selection, affected by this logic
	[SerializeField]
	private int _affectedObjectsCount = 1;

	//should the effect work on hierarchy of objects instead of a list
	[SerializeField]
	private bool _hierarchicalEffectOnSceneChildren = false;

	//the object to start the hierarchy from
	[SerializeField]
	private BaseLayerComponent _hierarchicalStartObject;

	//objects to be excluded from hierarchy effect
	[SerializeField]
	private BaseLayerComponent[] _excludeFromHierarchy;

	//number of objects to be excluded from hierarchy effect
	[SerializeField]
	private int _excludeFromHierarchyCount;

	//should object ID be modified by ID in architecture specific data 
	// to select specified object in this architecture component
	[SerializeField]
	private bool _useIDI = false;

	//save editor state - scrollview position
	[SerializeField]
	private Vector2 _scrollVectorForObjectsArray = new Vector2();

	//time elapsed from the start of the logic
	private float _elapsedTime = 0f;

	//cache of plane objects selected by show selection or collected from hierarchy
	private PlaneObjectVisual[] _planeObjectVisualArray;

	//array of starting alphas
	private float[] _startingAlphas;

	#endregion

	#region PUBLIC INTERFACE
	//should the object ID be modified by ID in architecture specific data 
	// to select specified object in this architecture component
	public bool UseIDI 
	{
        get { return this._useIDI; }
        set { this._useIDI = value; }
    }

	//should the alpha be changed on hierarchy instead of a list
	public bool HierarchicalEffectOnSceneChildren
    {
        get { return this._hierarchicalEffectOnSceneChildren; }
        set { this._hierarchicalEffectOnSceneChildren = value; }
    }

	//the object to start the hierarchy from
	public BaseLayerComponent HierarchicalStartObject
	{
		get{ return this._hierarchicalStartObject;}
		set{ this._hierarchicalStartObject = value;}
	}

	//dynamic effect on currently casted alpha
	public bool InterpolateFromCurrent
    {
        get { return this._interpolateFromCurrent; }
        set { this._interpolateFromCurrent = value; }
    }

    //Array of plane objects selected by show selection
    public PlaneObjectVisual[] AffectedObjectsArray 
	{
        get 
		{
			if (this._affectedObjects == null)
			{
				this.AffectedObjectsCount = 0;
			}
			return this._affectedObjects;
		}
        
		private set
		{
			this._affectedObjects = value;
		}
	}

	//Number of plane objects selected by show selection
	public int AffectedObjectsCount 
	{
        get 
		{
			return this._affectedObjectsCount;
		}
        
		set
		{
			int temp = Mathf.Clamp(value, 1, 100);
			if (this._affectedObjects == null)
			{
				this._affectedObjectsCount = temp;
				this.AffectedObjectsArray = new PlaneObjectVisual[this._affectedObjectsCount];
			}
			else
			{
				if (temp == this._affectedObjectsCount)
					return;

				this._affectedObjectsCount = temp;

				PlaneObjectVisual[] temp_array = this.AffectedObjectsArray;
				this.AffectedObjectsArray = new PlaneObjectVisual[this._affectedObjectsCount];

				for (int count = Mathf.Min(temp_array.Length, this.AffectedObjectsArray.Length), iterator = 0; 
					iterator < count; 
					iterator++)
				{
					this.AffectedObjectsArray[iterator] = temp_array[iterator];
				}
			}
		}
	}
	/////////////////////////////////////////////////////////////////////////////////////////////
	//Array of objects to be excluded from hierarchy effect
    public BaseLayerComponent[] ExcludeFromHierarchyArray 
	{
        get 
		{
			if (this._excludeFromHierarchy == null)
			{
				this.ExcludeFromHierarchyCount = 0;
			}
			return this._excludeFromHierarchy;
		}
        
		private set
		{
			this._excludeFromHierarchy = value;
		}
	}

	//Number of objects to be excluded from hierarchy effect
	public int ExcludeFromHierarchyCount 
	{
        get 
		{
			return this._excludeFromHierarchyCount;
		}
        
		set
		{
			int temp = Mathf.Clamp(value, 0, 100);
			if (this._excludeFromHierarchy == null)
			{
				this._excludeFromHierarchyCount = temp;
				this.ExcludeFromHierarchyArray = new BaseLayerComponent[this._excludeFromHierarchyCount];
			}
			else
			{
				if (temp == this._excludeFromHierarchyCount)
					return;

				this._excludeFromHierarchyCount = temp;

				BaseLayerComponent[] temp_array = this.ExcludeFromHierarchyArray;
				this.ExcludeFromHierarchyArray = new BaseLayerComponent[this._excludeFromHierarchyCount];

				for (int count = Mathf.Min(temp_array.Length, this.ExcludeFromHierarchyArray.Length), iterator = 0; 
					iterator < count; 
					iterator++)
				{
					this.ExcludeFromHierarchyArray[iterator] = temp_array[iterator];
				}
			}
		}
	}
	/////////////////////////////////////////////////////////////////////////////////////////////
	//the position of scroll viev of objects array after the last update
	public Vector2 ScrollVectorForObjectArray 
	{
        get { return this._scrollVectorForObjectsArray; }
        
		set { this._scrollVectorForObjectsArray = value; }
    }

	//the duration of alpha change
	public float ChangeDuration
	{
		get{ return this._changeDuration;}
		set 
		{
			this._changeDuration = Mathf.Max(0f, value);
			this.OrderDuration = this._changeDuration;
		}
	}

	//the instant value of alpha when change duration is set to zero
	public float InstantNewAlpha
	{
		get{ return this._instantNewAlpha;}
		set { this._instantNewAlpha = Mathf.Clamp01(value);}
	}

	//the curve representing the alpha value over change duration
	public AnimationCurve AlphaCurve
	{
		get{ return this._alphaCurve;}
		set { this._alphaCurve = value;}
	}
	#endregion
#endregion

#region INTERFACE
    public override Vector2 PrefferedGUISIze
        { get { return new Vector2(240f, 200f);}}

    public override Color NodeColor 
        { get { return LogicGraphColorConstants.ChangeAlphaOrderColor;} }
    
	public override string GetHelpString()
	{
		return 	"Changes Aplha.\n" +
			"General: Changes alpa on specified PlaneObject.\n" +
                "GUI: PlaneObjectComponentID-PlaneObject we want to change alpha for, ChangeDuration-duration of the effect, InstantNewAlpha-Alpha used when duration is zero, AlphaCurve-alpha used when duration is not zero.\n" +
			"LODuration: The same as ChangeDuration.\n" +
			"SlotsOut: S0-Always returned.";
	}

	public override void OrderExecutionUpdate(float deltaTime)
	{
		if (this.ChangeDuration == 0f)
			return;

		if (this._planeObjectVisualArray == null)
			return;

		this._elapsedTime += deltaTime;

		float normalized_elapsed_time = Mathf.Clamp01(this._elapsedTime / this.ChangeDuration);
		if (this.InterpolateFromCurrent)
		{
			for (int iterator = 0; iterator < this._planeObjectVisualArray.Length; iterator++)
			{
				if (this._planeObjectVisualArray[iterator] == null)
					continue;

				this._planeObjectVisualArray[iterator].PlaneObjectAlpha = 
					Mathf.Lerp(
						this._startingAlphas[iterator] - this.AlphaCurve.Evaluate(0f),
						0f,
						normalized_elapsed_time) +
					this.AlphaCurve.Evaluate(normalized_elapsed_time);
			}
		}
		else
		{
			foreach (PlaneObjectVisual plane_object_visual_temp in this._planeObjectVisualArray)
			{
				if (plane_object_visual_temp == null)
					continue;

				plane_object_visual_temp.PlaneObjectAlpha = this.AlphaCurve.Evaluate(normalized_elapsed_time);
			}
		}
	}

	public override void OrderExecutionStart(float timeStart, 
		NodeSlotsFlags signalINFlags, 
		ArchitectureComponentLogic logic)
	{
		this._elapsedTime = 0f;

		if (this.HierarchicalEffectOnSceneChildren)
		{
			this._planeObjectVisualArray = null;
			if (this.HierarchicalStartObject == null)
				return;

			List<PlaneObjectVisual> planeObjectVisuals_list = new List<PlaneObjectVisual>(30);
			BaseLayerComponent start_object_temp;
			ComponentManager.RetrieveLayerObject(this.HierarchicalStartObject.ArchitectureComponentID + 
					(this.UseIDI ? logic.ArchitectureComponentIDI : string.Empty), out start_object_temp);
			if (start_object_temp == null)
				return;

			start_object_temp.LayerSystemCache
				.CollectAllPlaneObjectVisualFromChildren(ref planeObjectVisuals_list, this.ExcludeFromHierarchyArray);
			this._planeObjectVisualArray = planeObjectVisuals_list.ToArray();

            this._startingAlphas = new float[this._planeObjectVisualArray.Length];
            for (int iterator = 0; iterator < this._planeObjectVisualArray.Length; iterator++)
            {
                if (this._planeObjectVisualArray[iterator] == null)
                    continue;

                this._startingAlphas[iterator] = this._planeObjectVisualArray[iterator].PlaneObjectAlpha;
            }
		}
		else
		{
			this._planeObjectVisualArray = new PlaneObjectVisual[this.AffectedObjectsArray.Length];
            this._startingAlphas = new float[this.AffectedObjectsArray.Length];
			for (int iterator = 0; iterator < this.AffectedObjectsArray.Length; iterator++)
			{
				if (this.AffectedObjectsArray[iterator] == null)
					continue;

				PlaneObject temp_plane_object;
				ComponentManager.RetrievePlaneObject(this.AffectedObjectsArray[iterator].ArchitectureComponentID + 
							(this.UseIDI ? logic.ArchitectureComponentIDI : string.Empty), out temp_plane_object);
				this._planeObjectVisualArray[iterator] = temp_plane_object as PlaneObjectVisual;

				if (this._planeObjectVisualArray[iterator] != null)
				{
					this._startingAlphas[iterator] = this._planeObjectVisualArray[iterator].PlaneObjectAlpha;
				}
			}
		}

		if (this.ChangeDuration == 0f)
		{
			foreach (PlaneObjectVisual plane_object_visual_temp in this._planeObjectVisualArray)
			{
				if (plane_object_visual_temp == null)
					continue;

				plane_object_visual_temp.PlaneObjectAlpha = this.InstantNewAlpha;
			}
		}
		else
		{
			for (int iterator = 0; iterator < this._planeObjectVisualArray.Length; iterator++)
			{
				if (this._planeObjectVisualArray[iterator] == null)
					continue;

				if (!this.InterpolateFromCurrent)
				{
					this._planeObjectVisualArray[iterator].PlaneObjectAlpha = 
						this.AlphaCurve.Evaluate(0f);
				}
			}
		}
	}

	public override NodeSlotsFlags OrderExecutionFinish()
	{
		if (this._planeObjectVisualArray == null)
            return NodeSlotsFlags.S0;

		if (this.ChangeDuration == 0f)
			return NodeSlotsFlags.S0;

		foreach (PlaneObjectVisual plane_object_visual_temp in this._planeObjectVisualArray)
		{
			if (plane_object_visual_temp == null)
				continue;

			plane_object_visual_temp.PlaneObjectAlpha = this.AlphaCurve.Evaluate(1f);
		}

		return NodeSlotsFlags.S0;
	}

	public override void InitialiseLogicOrder()
	{
		this.AvailableSignalsIN = NodeSlotsFlags.S0;
		this.AvailableSignalsOUT = NodeSlotsFlags.S0;
	}

	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		ChangeAlphaLogicOrder temp = ScriptableObject.CreateInstance<ChangeAlphaLogicOrder>();
		temp.LogicOrderID = this.LogicOrderID;
		temp.AvailableSignalsIN = this.AvailableSignalsIN;
		temp.AvailableSignalsOUT = this.AvailableSignalsOUT;
		temp.OrderDuration = this.OrderDuration;
		temp.ChangeDuration = this.ChangeDuration;
		temp.InstantNewAlpha = this.InstantNewAlpha;
		temp.AlphaCurve = this.AlphaCurve;
		temp.AffectedObjectsCount = this.AffectedObjectsCount;
		temp.AffectedObjectsArray = (PlaneObjectVisual[])this.AffectedObjectsArray.Clone();
		temp.UseIDI = this.UseIDI;
		temp.InterpolateFromCurrent = this.InterpolateFromCurrent;
		temp.HierarchicalEffectOnSceneChildren = this.HierarchicalEffectOnSceneChildren;
		temp.HierarchicalStartObject = this.HierarchicalStartObject;
		temp.ExcludeFromHierarchyCount = this.ExcludeFromHierarchyCount;
		temp.ExcludeFromHierarchyArray = (BaseLayerComponent[])this.ExcludeFromHierarchyArray.Clone();

		return temp;
	}

	public override string ToString ()
	{
		return "Change Alpha";
	}
#endregion
}

using UnityEngine;
using System;
using System.Collections.Generic;

public class ChangeCoordsOverTimeLogicOrder : BaseGUILogicOrder
{
#region FIELDS
	#region STORED
	//total time this effect should last, if zero than change of coords is instantenious
	[SerializeField]
    private float _changeDuration = 0f;

	//List of objects selected by show selection, affected by this logic
	[SerializeField]
	private BaseLayerComponent[] _affectedObjects;

	//new coords to move to after change
	[SerializeField]
	private Vector2 _newCoords = Vector2.zero;

	//curve for horizontal changes over time
	[SerializeField]
	private AnimationCurve _xCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

	//curve for vertical changes over time
	[SerializeField]
	private AnimationCurve _yCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

	//number of objects selected by show selection, affected by this logic
	[SerializeField]
	private int _affectedObjectsCount = 1;

	//should object ID be modified by ID in architecture specific data 
	// to select specified object in this architecture component
	[SerializeField]
	private bool _useIDI = false;

	//save editor state - scrollview position
	[SerializeField]
	private Vector2 _scrollVectorForObjectsArray = new Vector2();
	#endregion

	#region NONSTORED
	//time elapsed from the start of the logic
	private float _elapsedTime = 0f;

	//cache of layer objects selected by show selection
	private BaseLayerComponent[] _layeredObjectsArray;

	//array of starting coords
	private Vector2[] _startingCoords;
	#endregion
#endregion

#region PUBLIC INTERFACE
	//should the object ID be modified by ID in architecture specific data 
	// to select specified object in this architecture component
	public bool UseIDI 
	{
        get { return this._useIDI; }
        set { this._useIDI = value; }
    }

    //Array of plane objects selected by show selection
    public BaseLayerComponent[] AffectedObjectsArray 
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
				this.AffectedObjectsArray = new BaseLayerComponent[this._affectedObjectsCount];
			}
			else
			{
				if (temp == this._affectedObjectsCount)
					return;

				this._affectedObjectsCount = temp;

				BaseLayerComponent[] temp_array = this.AffectedObjectsArray;
				this.AffectedObjectsArray = new BaseLayerComponent[this._affectedObjectsCount];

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
	//the position of scroll viev of objects array after the last update
	public Vector2 ScrollVectorForObjectArray 
	{
        get { return this._scrollVectorForObjectsArray; }
        
		set { this._scrollVectorForObjectsArray = value; }
    }

	//the duration of coords change
	public float ChangeDuration
	{
		get{ return this._changeDuration;}
		set 
		{
			this._changeDuration = Mathf.Max(0f, value);
			this.OrderDuration = this._changeDuration;
		}
	}

	//new coords i should have after this logic is executed
	public Vector2 NewCoords
	{
		get{ return this._newCoords;}
		set{ this._newCoords = value;}
	}

	//the curve representing the horizontal value over change duration
	public AnimationCurve XCurve
	{
		get{ return this._xCurve;}
		set {this._xCurve = value;}
	}

	//the curve representing the vertical value over change duration
	public AnimationCurve YCurve
	{
		get{ return this._yCurve;}
		set {this._yCurve = value;}
	}
	#endregion

#region INTERFACE
    public override Vector2 PrefferedGUISIze
        { get { return new Vector2(240f, 200f);}}
    
	public override Color NodeColor 
        { get { return LogicGraphColorConstants.ChangeCoordsOverTimeOrderColor;} }

	public override string GetHelpString()
	{
		return 	"Changes Coords over time.\n" +
			"General:.\n" +
			"GUI:.\n" +
			"LODuration: The same as ChangeDuration.\n" +
			"SlotsOut: S0-Always returned.";
	}

	public override void OrderExecutionUpdate(float deltaTime)
	{
		if (this.ChangeDuration == 0f)
			return;

		if (this._layeredObjectsArray == null)
			return;

		this._elapsedTime += deltaTime;

		float normalized_elapsed_time = Mathf.Clamp01(this._elapsedTime / this.ChangeDuration);
		for (int iterator = 0; iterator < this._layeredObjectsArray.Length; iterator++)
		{
			if (this._layeredObjectsArray[iterator] == null)
				continue;

			this._layeredObjectsArray[iterator].LayerComponentCoord = 
				new Vector2(
					Mathf.Lerp(
						this._startingCoords[iterator].x, 
						this._newCoords.x,
						this._xCurve.Evaluate(normalized_elapsed_time)),
					Mathf.Lerp(
						this._startingCoords[iterator].y, 
						this._newCoords.y,
						this._yCurve.Evaluate(normalized_elapsed_time)));
		}
	}

	public override void OrderExecutionStart(float timeStart, 
		NodeSlotsFlags signalINFlags, 
		ArchitectureComponentLogic logic)
	{
		this._elapsedTime = 0f;

		this._layeredObjectsArray = new BaseLayerComponent[this.AffectedObjectsArray.Length];
		this._startingCoords = new Vector2[this.AffectedObjectsArray.Length];
		for (int iterator = 0; iterator < this.AffectedObjectsArray.Length; iterator++)
		{
			if (this.AffectedObjectsArray[iterator] == null)
				continue;

			BaseLayerComponent temp_layer_component;
			ComponentManager.RetrieveLayerObject(this.AffectedObjectsArray[iterator].ArchitectureComponentID + 
						(this.UseIDI ? logic.ArchitectureComponentIDI : string.Empty), out temp_layer_component);
			if (temp_layer_component != null)
			{
				this._layeredObjectsArray[iterator] = temp_layer_component;
				this._startingCoords[iterator] = temp_layer_component.LayerComponentCoord;
			}
		}

		if (this.ChangeDuration == 0f)
		{
			foreach (BaseLayerComponent layered_objects_temp in this._layeredObjectsArray)
			{
				if (layered_objects_temp == null)
					continue;

				layered_objects_temp.LayerComponentCoord = this.NewCoords;
			}
		}
		else
		{
			for (int iterator = 0; iterator < this._layeredObjectsArray.Length; iterator++)
			{
				if (this._layeredObjectsArray[iterator] == null)
					continue;

				this._layeredObjectsArray[iterator].LayerComponentCoord = 
					new Vector2(
						Mathf.Lerp(
							this._startingCoords[iterator].x, 
							this._newCoords.x,
							this._xCurve.Evaluate(0)),
						Mathf.Lerp(
							this._startingCoords[iterator].y, 
							this._newCoords.y,
							this._yCurve.Evaluate(0)));
			}
		}
	}

	public override NodeSlotsFlags OrderExecutionFinish()
	{
		if (this._layeredObjectsArray == null)
            return NodeSlotsFlags.S0;

		if (this.ChangeDuration == 0f)
			return NodeSlotsFlags.S0;

		for (int iterator = 0; iterator < this._layeredObjectsArray.Length; iterator++)
		{
			if (this._layeredObjectsArray[iterator] == null)
				continue;

			this._layeredObjectsArray[iterator].LayerComponentCoord = 
				new Vector2(
					Mathf.Lerp(
						this._startingCoords[iterator].x, 
						this._newCoords.x,
						this._xCurve.Evaluate(1)),
					Mathf.Lerp(
						this._startingCoords[iterator].y, 
						this._newCoords.y,
						this._yCurve.Evaluate(1)));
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
		ChangeCoordsOverTimeLogicOrder temp = ScriptableObject.CreateInstance<ChangeCoordsOverTimeLogicOrder>();
		temp.LogicOrderID = this.LogicOrderID;
		temp.AvailableSignalsIN = this.AvailableSignalsIN;
		temp.AvailableSignalsOUT = this.AvailableSignalsOUT;
		temp.OrderDuration = this.OrderDuration;
		temp.ChangeDuration = this.ChangeDuration;
		temp.NewCoords = this.NewCoords;
		temp.XCurve = this.XCurve;
		temp.YCurve = this.YCurve;
		temp.AffectedObjectsCount = this.AffectedObjectsCount;
		temp.AffectedObjectsArray = (BaseLayerComponent[])this.AffectedObjectsArray.Clone();
		temp.UseIDI = this.UseIDI;

		return temp;
	}

	public override string ToString ()
	{
		return "Change Coords over time";
	}
#endregion
}

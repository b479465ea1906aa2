/*
 * Logic-graph node that applies one configured action to a movie texture object: play, stop,
 * reset, set loop or set sound audio item. OrderExecutionStart takes the ArchitectureComponentID
 * from the serialized reference and looks up the live object through ComponentManager. It casts
 * that object to PlaneMovieTextureObject and stores the outcome in _result, which
 * OrderExecutionFinish returns. Start must therefore run before Finish on each execution.
 * MakeCopyOfLogicOrder builds a new ScriptableObject that carries the base slot settings and all
 * configured fields.
 */
using UnityEngine;


public class ControlMovieTextureLogicOrder : BaseGUILogicOrder
{
	[SerializeField]
	private PlaneMovieTextureObject _movieTextureComp;

	[SerializeField]
	private ControlMovieTextureEnum _movieTextureAction;

	[SerializeField]
	private bool _loopValue;

	[SerializeField]
	private string _soundAudioItem = string.Empty;

	/// <summary>
	/// Outcome of the last OrderExecutionStart. S0 means the action was dispatched; S1 means the
	/// target could not be resolved.
	/// </summary>
	private NodeSlotsFlags _result = NodeSlotsFlags.S0;


	public ControlMovieTextureLogicOrder()
	{
		;	
	}


	public PlaneMovieTextureObject MovieTextureComp
	{
		get{ return _movieTextureComp; }
		set{ _movieTextureComp = value; }
	}

	public ControlMovieTextureEnum MovieTextureAction
	{
		get{ return _movieTextureAction; }
		set{ _movieTextureAction = value; }
	}

	public string SoundAudioItem
	{
		get{ return _soundAudioItem; }
		set
		{ 
			// A null value is ignored, so the stored item keeps its previous value, which starts
			// as an empty string.
			if(value == null)
			{
				return;
			}
			_soundAudioItem = value;
		}
	}

	public bool LoopValue
	{
		get{ return _loopValue; }
		set{ _loopValue = value; }
	}

	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(250, 120);
		}
	}

	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.MovieTextureControlOrderColor;
		}
	}

	public override string GetHelpString()
	{
		return "Movie texture control.\n" +
			"General: .\n" +
			"GUI: .\n" +
			"LODuration: Immediately.\n" +
			"SlotsOut: S0-succes, S1 error/not found.";
	}


	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		if(MovieTextureComp == null)
		{
			_result = NodeSlotsFlags.S1;
			return;
		}

		BaseLayerComponent layerObject;

		// The serialized reference supplies only the ID, so the action reaches the object
		// currently registered under that ID with ComponentManager.
		if(!ComponentManager.RetrieveLayerObject(MovieTextureComp.ArchitectureComponentID, out layerObject))
		{
			_result = NodeSlotsFlags.S1;
			return;
		}


		// The registered object may be a different layer type; a failed cast is treated the same
		// as a missing object and gives S1.
		PlaneMovieTextureObject textureObject = layerObject as PlaneMovieTextureObject;

		if(textureObject == null)
		{
			_result = NodeSlotsFlags.S1;
			return;
		}


		// S0 is set before dispatching, so every branch reports S0, including the default branch
		// that only logs an error.
		_result = NodeSlotsFlags.S0;

		switch(MovieTextureAction)
		{
			case ControlMovieTextureEnum.Play:
			{
				textureObject.PlayMovieTexture();
				break;
			}
			case ControlMovieTextureEnum.Reset:
			{
				textureObject.ResetMovieTexture();
				break;
			}
			// SetLoop and SetSoundAudioItem push the configured values onto the object without
			// changing playback.
			case ControlMovieTextureEnum.SetLoop:
				{
					textureObject.Loop = LoopValue;
					break;
				}
			case ControlMovieTextureEnum.SetSoundAudioItem:
				{
					textureObject.SoundAudioItem = SoundAudioItem;
					break;
				}
			case ControlMovieTextureEnum.Stop:
			{
				textureObject.StopMovieTexture();
				break;
			}
			default:
			{
				Debug.LogError("Not all  ControlMovieTextureEnum in ControlMovieTextureLogicOrder are implemented!");
				break;
			}
		}

	}

	public override NodeSlotsFlags OrderExecutionFinish()
	{
		return _result;
	}

	public override void InitialiseLogicOrder()
	{
		base.InitialiseLogicOrder();
		AvailableSignalsIN = NodeSlotsFlags.S0;
		// The two output slots match the two values _result can take.
		AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
		OrderDuration = 0f;
	}

	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		var copy = ScriptableObject.CreateInstance<ControlMovieTextureLogicOrder>();

		copy.LogicOrderID = this.LogicOrderID;
		copy.AvailableSignalsIN = this.AvailableSignalsIN;
		copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
		copy.OrderDuration = this.OrderDuration;

		// The copy shares the same MovieTextureComp reference; _result is not copied, so the copy
		// starts at S0.
		copy.MovieTextureComp = this.MovieTextureComp;
		copy.MovieTextureAction = this.MovieTextureAction;
		copy.LoopValue = this.LoopValue;
		copy.SoundAudioItem = this.SoundAudioItem;

		return copy;
	}

	public override string ToString()
	{
		return "Movie Texture control";
	}

}

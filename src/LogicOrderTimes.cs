using UnityEngine;

/// <summary>
/// ExecutableLogicOrder and calculated time to execute.
/// </summary>
[System.Serializable]
public class LogicOrderTimes 
{
	/// <summary>
	/// Logic order to execute.
	/// </summary>
	private BaseLogicOrder _logicOrder;
	
	/// <summary>
	/// Logic order to execute.
	/// </summary>
	public BaseLogicOrder LogicOrder
	{
		get{ return _logicOrder; }
		private set{ _logicOrder = value; }
	}
	
	/// <summary>
	/// Time when logic order execution started.
	/// </summary>
	private float _logicOrderStartTime = 0.0f;
	
	/// <summary>
	/// Time when logic order execution started.
	/// </summary>
	public float LogicOrderStartTime
	{
		get{ return _logicOrderStartTime; }
		private set 
		{
			_logicOrderStartTime = Mathf.Max(0.0f, value);
		}
	}
	
	/// <summary>
	/// Duration of the logic order when it was created.
	/// </summary>
	private float _logicOrderDuration = 0.0f;
	
	/// <summary>
	/// Duration of the logic order when it was created.
	/// </summary>
	public float LogicOrderDuration
	{
		get{ return _logicOrderDuration; }
		private set 
		{
			_logicOrderDuration = Mathf.Max(0.0f, value);
		}
	}
	
	/// <summary>
	/// Time elapsed from the start time.
	/// </summary>
	private float _logicOrderElapsedTime = 0.0f;
	
	/// <summary>
	/// Time elapsed from the start time.
	/// </summary>
	public float LogicOrderElapsedTime
	{
		get{ return _logicOrderElapsedTime; }
		private set
		{
			_logicOrderElapsedTime = Mathf.Max(0.0f, value);
		}
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="LogicOrderTimes"/> class with a start time and a duration.
	/// </summary>
	/// <param name="logicOrder">
	/// A <see cref="BaseLogicOrder"/>
	/// </param>
	/// <param name="startTime">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="duration">
	/// A <see cref="System.Single"/>
	/// </param>
	public LogicOrderTimes(BaseLogicOrder logicOrder, float startTime, float duration)
	{
		//init
		this.LogicOrder = logicOrder;
		this.LogicOrderStartTime = startTime;
		this.LogicOrderDuration = duration;
		this.LogicOrderElapsedTime = 0.0f;
	}
	
	public bool IsExpired()
	{
		return this.LogicOrderElapsedTime >= this.LogicOrderDuration;
	}
	
	public void Update(float deltaTime)
	{
		this.LogicOrderElapsedTime += Mathf.Max(0.0f, deltaTime);
	}
}

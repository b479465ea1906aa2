using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GlobalParticleWrap : MonoBehaviour
{
	public int pMinLeft = -300;
	public int pMaxRight = 300;
	public int pMinBot = -50;
	public int pMaxTop = 50;

	/// <summary>
	/// Animation complexity determines the number of "hops" the particles box does on it way to the destination.
	/// One corresponds to just one animation target, i.e. the destination. It ranges from 1 to 10.
	/// </summary>
	[SerializeField]
	private int					_animationComplexity		= 1;

	public ParticleSystem		ParticleSystem;
	public bool					PositionAnimated			= false;
	public float				AnimationDuration			= 0.0f;
	public float				ExtraTimeToLive				= 0.0f;
	public float				AnimationDelay				= 0.0f;
	
	public Vector3				StartingPosition;
	public Vector3				EndingPosition;
	public bool					FillStartingPositionOrElseEndingPosition;

	/// <summary>
	/// List of points that define the curve through which will this particle animate.
	/// </summary>
	private List<Vector3>		curvePoints					= new List<Vector3>();

	/// <summary>
	/// List of multipliers of <see cref="curvePoints"/> used in generation of the animation curve.
	/// </summary>
	private List<float>			curveSegments				= new List<float>();

	private float				_elapsedTime				= 0;

	private bool				AnimationInDelay			= true;

	private ParticleSystem		_PSInstance					= null;


	#region properties
	public int AnimationComplexity
	{
		get { return _animationComplexity; }
		set { _animationComplexity = Mathf.Clamp(value, 1, 10); }
	}

	/// <summary>
	/// Number of points between <see cref="StartingPosition"/> and <see cref="EndingPosition"/> that define the curve.
	/// </summary>
	public int NumberOfPointsToGenerate {
		get { 
			return 2 * AnimationComplexity - 1; 
		}
	}

	/// <summary>
	/// Number of "hops" there are in the curve.
	///</summary>
	public int NumberOfHops {
		get {
			return (1 + NumberOfPointsToGenerate) / 2;
		}
	}
	#endregion

	private IEnumerator DelayRoutine()
	{
		yield return new WaitForSeconds(Mathf.Max(0, AnimationDelay));
		AnimationInDelay = false;
	}

	private void Start()
	{
		if(ParticleSystem != null)
		{
			_PSInstance = Instantiate(ParticleSystem, StartingPosition, Quaternion.identity) as ParticleSystem;
			_PSInstance.transform.parent = transform;
			_PSInstance.gameObject.layer = MonoSingleton<GameVisualisationManager>.Instance.GlobalParticlesLayer.value;
			foreach(ParticleSystem gps in _PSInstance.GetComponentsInChildren<ParticleSystem>())
			{
				gps.gameObject.layer = MonoSingleton<GameVisualisationManager>.Instance.GlobalParticlesLayer.value;
			}
		}

		if(PositionAnimated == false) { return; }

		#region prepare position animation
		// just for security, let start position be scpecified by minimum and maximum possible movement, just in case user put the values in reversed order
		if(pMinLeft > pMaxRight)
		{
			int temp = pMinLeft;
			pMinLeft = pMaxRight;
			pMaxRight = temp;
		}
		if(pMinBot > pMaxTop)
		{
			int temp = pMinBot;
			pMinBot = pMaxTop;
			pMaxTop = temp;
		}

		#region generate path for this particle animation
		curvePoints.Clear();
		curvePoints.Add(StartingPosition);
		// generate path "hop" points
		for(int i = 0; i < NumberOfPointsToGenerate; i++)
		{
			// x is the relative proportion between StartingPosition and EndingPosition where will a hop point be generated
			// from the values of x and NumberOfPointsToGenerate it can be deducted that there will be numberOfPointsToGenerate
			// hop points generated between StartingPosition and EndingPosition 
			float x = ((float)i + 1) / ((float)NumberOfPointsToGenerate + 1);
			Vector3 v3 = Vector3.Lerp(StartingPosition, EndingPosition, x);
			curvePoints.Add(
				new Vector3(
					v3.x + RandomGenerators.MultipurposeRandomGenerator.Next(pMinLeft, pMaxRight),
					v3.y + RandomGenerators.MultipurposeRandomGenerator.Next(pMinBot, pMaxTop),
					EndingPosition.z
				)
			);					
		}
		curvePoints.Add(EndingPosition);
		#endregion generate path for this particle animation
		#endregion  prepare position animation
		
		// calculate multipliers for the funcion bezier curve formula, that will be used for extraction of corresponding position on the animation curve based on the animation phase (fit animation inside the timeframe of the animation)
		curveSegments.Clear();
		curveSegments.Add(0);
		float segmentIncrement = 1f / NumberOfHops;
		for(int i = 0; i < NumberOfHops - 1; i++)
		{
			curveSegments.Add(segmentIncrement * (i + 1));
		}
		curveSegments.Add(1);
		curveSegments.Sort();

		// start animation after the delay time has passed
		StartCoroutine(DelayRoutine());
	}

	private void Update()
	{
		if(AnimationInDelay == true) { return; }
		if(PositionAnimated == false) { return; }

		if(_PSInstance != null)
		{
			_elapsedTime += Time.deltaTime;

			#region determine animation phase
			float animationPhase;
			if(AnimationDuration == 0.0f) 
			{ 
				animationPhase = 1.0f;
			}
			animationPhase = Mathf.Clamp01(_elapsedTime / AnimationDuration);
			#endregion determine animation phase
			#region animate	
			int segmentIndex;
			float segmentPhase;
			HopIndex(animationPhase, out segmentIndex, out segmentPhase);

			// update the position based on the Bezier curve, i.e. animate
			transform.position =
				Mathf.Pow(1 - segmentPhase, 2) * curvePoints[segmentIndex * 2] + // A * (1-t)^2
				2 * (1 - segmentPhase) * segmentPhase * curvePoints[segmentIndex * 2 + 1] + // 2 * B * (1-t) * t
				Mathf.Pow(segmentPhase, 2) * curvePoints[segmentIndex * 2 + 2]; // C * t^2;
			#endregion animate
		}
	}

	/// <summary>
	/// Given the current animation phase global particle is at, returns the index of the animation segment particle is at and
	/// return the calculated position between the animation points for the current animation phase.
	/// </summary>
	/// <param name="animationPhase">Normalised global particle animation phase point.</param>
	/// <param name="segmentIndex">Animation segment index.</param>
	/// <param name="segmentPhase">Normalized segment animation phase.</param>
	private void HopIndex(float animationPhase, out int segmentIndex, out float segmentPhase)
	{
		// Find in which segment of the animation is the particle, store the normalized phase
		// of the animation in this segment (value from 0 to 1), as well as index value of the current segment
		segmentIndex = 0;
		segmentPhase = 0;
		for(int i = 0; i < curveSegments.Count - 1; i++)
		{
			segmentIndex = i;
			if(animationPhase <= curveSegments[i+1])
			{
				segmentPhase = Mathf.Clamp01((animationPhase - curveSegments[i]) / (curveSegments[i+1] - curveSegments[i]));
				break;
			}
		}
	}
}

/*
 * Spawns particle effects by descriptor ID and tracks each spawned instance until it expires. A
 * ShowGlobalParticle overload turns an ID, or a layer component's position, into a descriptor plus
 * start and end points. It then instantiates the descriptor's GlobalParticleWrap and records a
 * GlobalParticleHolder with its start time and lifetime. Update advances the manager's own clock
 * and destroys holders whose time has run out. When ChekInNextUpdateDestroyableThroughScene was
 * set, Update first destroys every holder flagged destroyThroughSceneChange. Null holders and
 * holders marked deleted are dropped from the list in either pass.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GlobalParticleDescriptor
{
	public GlobalParticleWrap	globalParticle;
	/// <summary>
	/// Key compared with ordinal Equals by FindInGlobalParticlesDescriptors; the first descriptor
	/// with a matching ID wins.
	/// </summary>
	public string				globalParticleID			= string.Empty;

	public bool					destroyThroughSceneChange;
}

[System.Serializable]
public class GlobalParticleHolder
{
	public GlobalParticleWrap	particle					= null;
	public bool					destroyThroughSceneChange	= false;

	/// <summary>
	/// Lifetime in seconds of the manager's clock: the particle system's duration plus its start
	/// lifetime plus ExtraTimeToLive.
	/// </summary>
	public float				particleDuration			= 0;
	public float				particleStartTime			= 0;

	/// <summary>
	/// Set just before the holder is removed; a holder already flagged is removed without its
	/// object being destroyed again.
	/// </summary>
	public bool					deleted						= false;
}

public class GlobalParticleManager : MonoSingleton<GlobalParticleManager>
{
	[SerializeField]
	private List<GlobalParticleDescriptor>	_globalParticlesDescriptors = new List<GlobalParticleDescriptor>();

	private List<GlobalParticleHolder>		_globalParticlesList = new List<GlobalParticleHolder>();

	/// <summary>
	/// Manager-local clock built from Time.deltaTime in Update; holder start times and expiry are
	/// measured against it.
	/// </summary>
	private float							_particleElapsedTime = 0;
	/// <summary>
	/// One-shot request: set true from outside, then consumed and reset by the next Update.
	/// </summary>
	private bool							_chekInNextUpdateSceneCons = false;

	public bool								ChekInNextUpdateDestroyableThroughScene
	{
		get { return _chekInNextUpdateSceneCons; }
		set { _chekInNextUpdateSceneCons = value; }
	}

	public float GlobalParticlesElapsedTime
	{
		get { return _particleElapsedTime; }
		private set { _particleElapsedTime = value; }
	}

	public List<GlobalParticleHolder> GlobalParticlesList
	{
		get
		{
			if(_globalParticlesList == null) { _globalParticlesList = new List<GlobalParticleHolder>(); }
			return _globalParticlesList; 
		}
		private set { _globalParticlesList = value; }
	}

	public List<GlobalParticleDescriptor> GlobalParticlesDescriptors
	{
		get { return _globalParticlesDescriptors; }
		set { _globalParticlesDescriptors = value; }
	}

	public override void Update()
	{
		base.Update();
		GlobalParticlesElapsedTime += Time.deltaTime;

		#region clean destoyable through scene particles list
		if(ChekInNextUpdateDestroyableThroughScene == true)
		{
			// Reset before the sweep so that each request is handled once.
			ChekInNextUpdateDestroyableThroughScene = false;
			
			for(int i = 0; i < GlobalParticlesList.Count; i++)
			{
				// RemoveAt shifts later items down, so i-- makes the loop recheck the same index
				// next.
				if(GlobalParticlesList[i] == null) { GlobalParticlesList.RemoveAt(i); i--; continue; } ;
				if(GlobalParticlesList[i].deleted == true) { GlobalParticlesList.RemoveAt(i); i--; continue; }

				if(GlobalParticlesList[i].destroyThroughSceneChange == true) 
				{
					GlobalParticlesList[i].deleted = true;
					if(GlobalParticlesList[i].particle != null) { Destroy(GlobalParticlesList[i].particle.gameObject) ;}
					GlobalParticlesList.RemoveAt(i); i--; continue;
				}
			}
		}
		#endregion clean destoyable through scene particles list

		#region clean globalParticlesList list
		for(int i = 0; i < GlobalParticlesList.Count; i++)
		{
			if(GlobalParticlesList[i] == null) 
			{
				GlobalParticlesList.RemoveAt(i); i--; 
				continue; 
			} ;

			if(GlobalParticlesList[i].deleted == true) 
			{ 
				GlobalParticlesList.RemoveAt(i); i--; 
				continue; 
			}
			
			// Example: a holder started at 10 with lifetime 3.5 is destroyed on the first Update
			// where the clock reaches 13.5.
			if(GlobalParticlesList[i].particleStartTime + GlobalParticlesList[i].particleDuration  <= GlobalParticlesElapsedTime) 
			{
				GlobalParticlesList[i].deleted = true;
				if(GlobalParticlesList[i].particle != null) { Destroy(GlobalParticlesList[i].particle.gameObject) ;}
				GlobalParticlesList.RemoveAt(i); i--; 
				continue;
			}
		}
		#endregion clean globalParticlesList list
	}

	/// <summary>
	/// Maps the mouse position into a 1280 by 768 space centred on the origin; e.g. on a 1920 by
	/// 1080 screen, (960, 540) gives (0, 0) and (0, 0) gives (-640, -384).
	/// </summary>
	public static Vector2 MousePositionForGlobalParticle()
	{
		return new Vector2(MonoSingleton<GameVisualisationManager>.Instance.GetMousePosition().x / Screen.width * 1280f - 640f, MonoSingleton<GameVisualisationManager>.Instance.GetMousePosition().y / Screen.height * 768f - 384f);
	}

	private GlobalParticleDescriptor FindInGlobalParticlesDescriptors(string globalParticleID)
	{
		// Returns null for a null or empty ID, or when no descriptor matches.
		if(string.IsNullOrEmpty(globalParticleID) == true) { return null;}

		for(int i = 0; i < _globalParticlesDescriptors.Count; i++)
		{
			if(_globalParticlesDescriptors[i].globalParticleID.Equals(globalParticleID) == true)
			{
				return _globalParticlesDescriptors[i];
			}
		}
		return null;
	}

	public void ShowGlobalParticle(string globalParticleID, BaseLayerComponent layerComponent)
	{
		// A null component or empty ID returns silently, while a missing descriptor logs an error.
		if(layerComponent == null) { return; }
		if(string.IsNullOrEmpty(globalParticleID) == true) { return;}
		
		GlobalParticleDescriptor gpd = FindInGlobalParticlesDescriptors(globalParticleID);
		if(gpd == null) { 
			UnityEngine.Debug.LogError("Could not find global particle descriptor: " + (globalParticleID == null ? "NULL" : globalParticleID)); 
			return; }

		BaseLayerComponent lcomp = null;
		// Uses the position of the layer object registered under the component's
		// ArchitectureComponentID; if the lookup finds nothing, nothing spawns and nothing is
		// logged.
		ComponentManager.RetrieveLayerObject(layerComponent.ArchitectureComponentID, out lcomp);

		if(lcomp == null) { return; }

		ShowGlobalParticle(gpd, lcomp.transform.position);
	}

	public void ShowGlobalParticle(string globalParticleID, Vector3 position)
	{		
		GlobalParticleDescriptor gpd = FindInGlobalParticlesDescriptors(globalParticleID);
		if(gpd == null) { 
			UnityEngine.Debug.LogError("Could not find global particle descriptor: " + (globalParticleID == null ? "NULL" : globalParticleID)); 
			return; }

		ShowGlobalParticle(gpd, position);
	}

	public void ShowGlobalParticle(string globalParticleID, Vector3 startPos, Vector3 endPos)
	{		
		GlobalParticleDescriptor gpd = FindInGlobalParticlesDescriptors(globalParticleID);
		if(gpd == null) { 
			UnityEngine.Debug.LogError("Could not find global particle descriptor: " + (globalParticleID == null ? "NULL" : globalParticleID)); 
			return; }

		ShowGlobalParticle(gpd, startPos, endPos);
	}

	public void ShowGlobalParticle(GlobalParticleDescriptor globalParticleDescriptor, Vector3 startPos, Vector3 endPos)
	{
		if(globalParticleDescriptor == null) { return; }
		if(globalParticleDescriptor.globalParticle == null) { return; }

		// Spawns at the start point's x and y but at the end point's z, so the instance keeps the
		// end depth.
		Vector3 v = new Vector3(startPos.x, startPos.y, endPos.z);
		GlobalParticleWrap w = Instantiate(globalParticleDescriptor.globalParticle, v, Quaternion.identity) as GlobalParticleWrap;
		w.StartingPosition = v;
		w.EndingPosition = endPos;
		
		w.gameObject.layer = MonoSingleton<GameVisualisationManager>.Instance.GlobalParticlesLayer.value;

		GlobalParticleHolder gph = new GlobalParticleHolder();
		gph.destroyThroughSceneChange = globalParticleDescriptor.destroyThroughSceneChange;
		gph.particleStartTime = GlobalParticlesElapsedTime;
		gph.particleDuration = w.ParticleSystem.duration + w.ParticleSystem.startLifetime + w.ExtraTimeToLive;
		gph.particle = w;

		GlobalParticlesList.Add(gph);
	}

	public void ShowGlobalParticle(GlobalParticleDescriptor globalParticleDescriptor, Vector3 position)
	{
		if(globalParticleDescriptor == null) { return; }
		if(globalParticleDescriptor.globalParticle == null) { return; }

		Vector3 v2 = position;

		Vector3 startPos, endPos;
		// The prefab's flag decides which end the caller's position fills; the other end comes
		// from the prefab's stored StartingPosition or EndingPosition.
		if(globalParticleDescriptor.globalParticle.FillStartingPositionOrElseEndingPosition == true)
		{
			startPos = v2;
			endPos = globalParticleDescriptor.globalParticle.EndingPosition;
		}
		else
		{
			startPos = globalParticleDescriptor.globalParticle.StartingPosition;
			endPos = v2;
		}

		ShowGlobalParticle(globalParticleDescriptor, startPos, endPos);
	}

	public override void Init()
	{
		base.Init();
	}
}

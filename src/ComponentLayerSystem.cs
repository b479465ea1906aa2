/*
 * Four layer systems narrow BaseLayerSystem by the kinds of component they accept, and all stack
 * their children 30 units apart. Each override filters the incoming list by type and passes what
 * remains to the base method, which adds and sorts it. An empty result returns before the base
 * call, so nothing is sorted. One system rejects every addition and only logs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



[Serializable]
/// <summary>
/// Layer system that permits only BaseGamePlane- derived components.
/// </summary>
public class GameComponentLayerSystem : BaseLayerSystem
{

    /// <summary>
    /// Replaces the base spacing of 0, so each child and each layer of this kind takes 30 units of
    /// depth.
    /// </summary>
    public override float ComponentsSpacing { get { return 30.0f; } }

    public override void AddComponentsToThisLayer(List<BaseLayerComponent> layerComponents)
    {

        if (layerComponents == null) { return; }

        List<BaseLayerComponent> filteredComponents = new List<BaseLayerComponent>(layerComponents.Count);
        foreach (BaseLayerComponent layerComponent in layerComponents)
        {
            // Only BaseGamePlane instances pass. Nulls and other kinds are dropped without notice.
            if (layerComponent is BaseGamePlane)
            {
                filteredComponents.Add(layerComponent);
            }

        }


        // When nothing passes, the base is not called, so the existing list is left unsorted and
        // unchanged.
        if (filteredComponents.Count == 0) { return; }

        base.AddComponentsToThisLayer(filteredComponents);

    }

    public override string ToString()
    {
        return "GameComponentLayerSystem";
    }
}



[Serializable]
/// <summary>
/// Layer system that permits only BaseGameComponent- derived components.
/// </summary>
public class GamePartLayerSystem : BaseLayerSystem
{

    public override float ComponentsSpacing { get { return 30.0f; } }

    public override void AddComponentsToThisLayer(List<BaseLayerComponent> layerComponents)
    {

        if (layerComponents == null) { return; }

        List<BaseLayerComponent> filteredComponents = new List<BaseLayerComponent>(layerComponents.Count);
        foreach (BaseLayerComponent layerComponent in layerComponents)
        {
            // Only BaseGameComponent instances pass. Everything else, including null, is dropped.
            if (layerComponent is BaseGameComponent)
            {
                filteredComponents.Add(layerComponent);
            }

        }


        if (filteredComponents.Count == 0) { return; }

        base.AddComponentsToThisLayer(filteredComponents);

    }


    public override string ToString()
    {
        return "GamePartLayerSystem";
    }
}


[Serializable]
/// <summary>
/// Layer system that permits only BaseGamePlane- derived components and PlaneObject componnccents.
/// </summary>
public class GamePlaneLayerSystem : BaseLayerSystem
{

    public override float ComponentsSpacing { get { return 30.0f; } }

    public override void AddComponentsToThisLayer(List<BaseLayerComponent> layerComponents)
    {

        if (layerComponents == null) { return; }

        List<BaseLayerComponent> filteredComponents = new List<BaseLayerComponent>(layerComponents.Count);
        foreach (BaseLayerComponent layerComponent in layerComponents)
        {
            // Accepts PlaneObject or BaseGamePlane instances and drops all other entries.
            if (layerComponent is PlaneObject || layerComponent is BaseGamePlane)
            {
                filteredComponents.Add(layerComponent);
            }

        }


        if (filteredComponents.Count == 0) { return; }

        base.AddComponentsToThisLayer(filteredComponents);

    }

    public override string ToString()
    {
        return "GamePlaneLayerSystem";
    }
}

[Serializable]
/// <summary>
/// Layer system that does not permit any added component.
/// </summary>
public class PlaneObjectLayerSystem : BaseLayerSystem
{

    public override float ComponentsSpacing { get { return 30.0f; } }

    /// <summary>
    /// Ignores the whole list and only logs, so this layer never gains available components through
    /// this method.
    /// </summary>
    public override void AddComponentsToThisLayer(List<BaseLayerComponent> layerComponents)
    {
        Debug.Log("PlaneObject is final layer. Cannot have more layer components.");
    }



    public override string ToString()
    {
        return "PlaneObjectLayerSystem";
    }
}

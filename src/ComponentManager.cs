/*
 * Keeps a per-scene registry of architecture components, split into five sorted maps: one for
 * BaseGame, BaseGamePart, BaseGameComponent, BaseGamePlane and PlaneObject. Each kind has a static
 * entry point that fetches the singleton Instance and forwards to an instance method, returning
 * false when no instance is available. Registration validates the component and then stores it
 * under its plain ID, or under ArchitectureComponentIDWithIDI after a per-ID counter has stamped
 * an index onto it when AllowMultipleInstances is set. Retrieval and removal use the same keys,
 * and the "Any" variants dispatch on the runtime type or probe the maps in a fixed order.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;


//-------------------------------------------------------------------------------------
public class ComponentManager : MonoSingleton<ComponentManager>
{

    #region Local map
    /// <summary>
    /// Each map is keyed by the registration key, and duplicates are refused. SortedDictionary
    /// keeps keys ordered, and a lookup or removal needs an exact key match.
    /// </summary>
    private SortedDictionary<string, BaseGame> _baseGameDictionary = new SortedDictionary<string, BaseGame>();
    private SortedDictionary<string, BaseGamePart> _baseGamePartDictionary = new SortedDictionary<string, BaseGamePart>();
    private SortedDictionary<string, BaseGameComponent> _baseGameComponentDictionary = new SortedDictionary<string, BaseGameComponent>();
    private SortedDictionary<string, BaseGamePlane> _baseGamePlaneDictionary = new SortedDictionary<string, BaseGamePlane>();
    private SortedDictionary<string, PlaneObject> _basePlaneObjectDictionary = new SortedDictionary<string, PlaneObject>();

    // similar id componentID indexing dictionaries
    private Dictionary<string, int> _baseGameIndexDictionary = new Dictionary<string, int>();
    /// <summary>
    /// The counter maps, one per component kind, record the last index handed out for each base ID
    /// among multiple-instance components. They are only written during registration, and removal
    /// never resets them, so indexes keep rising for the scene's lifetime.
    /// </summary>
    private Dictionary<string, int> _baseGamePartIndexDictionary = new Dictionary<string, int>();
    private Dictionary<string, int> _baseGameComponentIndexDictionary = new Dictionary<string, int>();
    private Dictionary<string, int> _baseGamePlaneIndexDictionary = new Dictionary<string, int>();
    private Dictionary<string, int> _basePlaneObjectIndexDictionary = new Dictionary<string, int>();
    #endregion

    // check component
    private bool ValidComponent(BaseArchitectureComponent architectureComponent)
    {
        // A null component and a component whose ID is null or empty are both rejected with a
        // warning. Every typed register and remove method relies on this check before it reads any
        // property of the component.
        if (architectureComponent == null)
        {
            Debug.LogWarning("Not valid architecture component !");
            return false;
        }

        if (string.IsNullOrEmpty(architectureComponent.ArchitectureComponentID))
        {
            Debug.LogWarning("Not valid architecture component ... architecture component with null or empty ID!");
            return false;
        }

        return true;
    }

    // check component ID
    private bool ValidInputComponentID(string componentID)
    {
        // Unlike ValidComponent, this check logs nothing, so each caller writes its own error
        // message for a null or empty lookup ID.
        if (string.IsNullOrEmpty(componentID))
        {
            return false;
        }

        return true;
    }

    // Register BaseGame
    public static bool RegisterBaseGame(BaseGame baseGame)
    {
        // If Instance yields null, the method returns false and registers nothing. Each static
        // Register/Retrieve/Remove wrapper below follows this same pattern.
        ComponentManager componentManager = ComponentManager.Instance;
        if (componentManager == null)
        {
            return false;
        }

        return componentManager.BaseGameRegister(baseGame);
    }
    /// <summary>
    /// Returns true only when the component ends up stored. A rejected component and a key that is
    /// already in the map both give false plus a log entry.
    /// </summary>
    public bool BaseGameRegister(BaseGame baseGame)
    {
        if (!ValidComponent(baseGame))
        {
            Debug.LogWarning("Registering BaseGame failed: invalid component for register!");
            return false;
        }

        // create multiple instances id hierarchy
        // EXAMPLE: The UIButton MultipleInstances = true: complexID = The "UIButton" + # + "0,1,2,..." .
        // This procedure is preventing intersection between IDs through any of parent-child component
        // or even crossing with component with pair ID across the whole Application scene
        if (baseGame.AllowMultipleInstances)
        {
            int id;
            // The first multiple-instance registration of an ID stores 0 in the counter and gives
            // the component index 0. The second finds 0, stores 1 and assigns index 1, and the
            // third gets 2. Removing and re-adding the entry replaces the stored count.
            if (_baseGameIndexDictionary.TryGetValue(baseGame.ArchitectureComponentID, out id))
            {
                _baseGameIndexDictionary.Remove(baseGame.ArchitectureComponentID);
                id++;
                _baseGameIndexDictionary.Add(baseGame.ArchitectureComponentID, id);
                baseGame.ArchitectureComponentIDIndex = id;
            }
            else
            {
                _baseGameIndexDictionary.Add(baseGame.ArchitectureComponentID, 0);
                baseGame.ArchitectureComponentIDIndex = 0;
            }

            try
            {
                // The key is read only after ArchitectureComponentIDIndex has been assigned. If
                // Add throws because the key already exists, the counter has still advanced, so
                // the next registration of this ID gets the following number.
                _baseGameDictionary.Add(baseGame.ArchitectureComponentIDWithIDI, baseGame);
            }
            catch
            {
                Debug.LogError("Atempt to add duplicite component id when indexing: " + baseGame.ArchitectureComponentID + " !");
                return false;
            }
        }
        else
        {
            try
            {
                // Single-instance components are keyed by their bare ID. A second component with
                // the same ID makes Add throw, which is caught and turned into false.
                _baseGameDictionary.Add(baseGame.ArchitectureComponentID, baseGame);
            }
            catch
            {
                Debug.LogError("Atempt to add duplicite component id: " + baseGame.ArchitectureComponentID + " !");
                return false;
            }
        }

        return true;
    }

    // Register BaseGamePart
    public static bool RegisterBaseGamePart(BaseGamePart baseGamePart)
    {
        ComponentManager componentManager = ComponentManager.Instance;
        if (componentManager == null)
        {
            return false;
        }

        return componentManager.BaseGamePartRegister(baseGamePart);
    }
    /// <summary>
    /// Follows the same validate, index and add steps as BaseGameRegister, but uses the part map
    /// and the part counter.
    /// </summary>
    public bool BaseGamePartRegister(BaseGamePart baseGamePart)
    {
        if (!ValidComponent(baseGamePart))
        {
            Debug.LogWarning("Registering BaseGamePart failed: invalid component for register!");
            return false;
        }

        // create multiple instances id hierarchy
        // EXAMPLE: The UIButton MultipleInstances = true: complexID = The "UIButton" + # + "0,1,2,..." .
        // This procedure is preventing intersection between IDs through any of parent-child component
        // or even crossing with component with pair ID across the whole Application scene
        if (baseGamePart.AllowMultipleInstances)
        {
            int id;
            // The counter here is shared only among BaseGamePart registrations, so a part and a
            // BaseGame with the same ID each start at index 0.
            if (_baseGamePartIndexDictionary.TryGetValue(baseGamePart.ArchitectureComponentID, out id))
            {
                _baseGamePartIndexDictionary.Remove(baseGamePart.ArchitectureComponentID);
                id++;
                _baseGamePartIndexDictionary.Add(baseGamePart.ArchitectureComponentID, id);
                baseGamePart.ArchitectureComponentIDIndex = id;
            }
            else
            {
                _baseGamePartIndexDictionary.Add(baseGamePart.ArchitectureComponentID, 0);
                baseGamePart.ArchitectureComponentIDIndex = 0;
            }

            try
            {
                // A failed Add here still leaves the part counter incremented.
                _baseGamePartDictionary.Add(baseGamePart.ArchitectureComponentIDWithIDI, baseGamePart);
            }
            catch
            {
                Debug.LogError("Atempt to add duplicite component id when indexing: " + baseGamePart.ArchitectureComponentID + " !");
                return false;
            }
        }
        else
        {
            try
            {
                _baseGamePartDictionary.Add(baseGamePart.ArchitectureComponentID, baseGamePart);
            }
            catch
            {
                Debug.LogError("Atempt to add duplicite component id: " + baseGamePart.ArchitectureComponentID + " !");
                return false;
            }
        }

        return true;
    }

    // Register BaseGameComponent
    public static bool RegisterBaseGameComponent(BaseGameComponent baseGameComponent)
    {
        ComponentManager componentManager = ComponentManager.Instance;
        if (componentManager == null)
        {
            return false;
        }

        return componentManager.BaseGameComponentRegister(baseGameComponent);
    }
    /// <summary>
    /// Same registration rules as BaseGameRegister, applied to the component map and its own
    /// counter.
    /// </summary>
    public bool BaseGameComponentRegister(BaseGameComponent baseGameComponent)
    {
        if (!ValidComponent(baseGameComponent))
        {
            Debug.LogWarning("Registering BaseGameComponent failed: invalid component for register!");
            return false;
        }

        // create multiple instances id hierarchy
        // EXAMPLE: The UIButton MultipleInstances = true: complexID = The "UIButton" + # + "0,1,2,..." .
        // This procedure is preventing intersection between IDs through any of parent-child component
        // or even crossing with component with pair ID across the whole Application scene
        if (baseGameComponent.AllowMultipleInstances)
        {
            int id;
            if (_baseGameComponentIndexDictionary.TryGetValue(baseGameComponent.ArchitectureComponentID, out id))
            {
                _baseGameComponentIndexDictionary.Remove(baseGameComponent.ArchitectureComponentID);
                id++;
                _baseGameComponentIndexDictionary.Add(baseGameComponent.ArchitectureComponentID, id);
                baseGameComponent.ArchitectureComponentIDIndex = id;
            }
            else
            {
                _baseGameComponentIndexDictionary.Add(baseGameComponent.ArchitectureComponentID, 0);
                baseGameComponent.ArchitectureComponentIDIndex = 0;
            }

            try
            {
                // The indexed key goes into the component map. A clash is logged and reported as
                // false, with the counter already advanced.
                _baseGameComponentDictionary.Add(baseGameComponent.ArchitectureComponentIDWithIDI, baseGameComponent);
            }
            catch
            {
                Debug.LogError("Atempt to add duplicite component id when indexing: " + baseGameComponent.ArchitectureComponentID + " !");
                return false;
            }
        }
        else
        {
            try
            {
                _baseGameComponentDictionary.Add(baseGameComponent.ArchitectureComponentID, baseGameComponent);
            }
            catch
            {
                Debug.LogError("Atempt to add duplicite component id: " + baseGameComponent.ArchitectureComponentID + " !");
                return false;
            }
        }

        return true;
    }

    // Register BaseGamePlane
    public static bool RegisterBaseGamePlane(BaseGamePlane baseGamePlane)
    {
        ComponentManager componentManager = ComponentManager.Instance;
        if (componentManager == null)
        {
            return false;
        }

        return componentManager.BaseGamePlaneRegister(baseGamePlane);
    }
    /// <summary>
    /// Same registration rules as BaseGameRegister, applied to the plane map and its own counter.
    /// </summary>
    public bool BaseGamePlaneRegister(BaseGamePlane baseGamePlane)
    {
        if (!ValidComponent(baseGamePlane))
        {
            Debug.LogWarning("Registering BaseGamePlane failed: invalid component for register!");
            return false;
        }

        // create multiple instances id hierarchy
        // EXAMPLE: The UIButton MultipleInstances = true: complexID = The "UIButton" + # + "0,1,2,..." .
        // This procedure is preventing intersection between IDs through any of parent-child component
        // or even crossing with component with pair ID across the whole Application scene
        if (baseGamePlane.AllowMultipleInstances)
        {
            int id;
            if (_baseGamePlaneIndexDictionary.TryGetValue(baseGamePlane.ArchitectureComponentID, out id))
            {
                _baseGamePlaneIndexDictionary.Remove(baseGamePlane.ArchitectureComponentID);
                id++;
                _baseGamePlaneIndexDictionary.Add(baseGamePlane.ArchitectureComponentID, id);
                baseGamePlane.ArchitectureComponentIDIndex = id;
            }
            else
            {
                _baseGamePlaneIndexDictionary.Add(baseGamePlane.ArchitectureComponentID, 0);
                baseGamePlane.ArchitectureComponentIDIndex = 0;
            }

            try
            {
                // The indexed key goes into the plane map. A clash is logged and reported as
                // false, with the counter already advanced.
                _baseGamePlaneDictionary.Add(baseGamePlane.ArchitectureComponentIDWithIDI, baseGamePlane);
            }
            catch
            {
                Debug.LogError("Atempt to add duplicite component id when indexing: " + baseGamePlane.ArchitectureComponentID + " !");
                return false;
            }
        }
        else
        {
            try
            {
                _baseGamePlaneDictionary.Add(baseGamePlane.ArchitectureComponentID, baseGamePlane);
            }
            catch
            {
                Debug.LogError("Atempt to add duplicite component id: " + baseGamePlane.ArchitectureComponentID + " !");
                return false;
            }
        }

        return true;
    }



    // Register Plane Object
    public static bool RegisterPlaneObject(PlaneObject basePlaneObject)
    {
        ComponentManager componentManager = ComponentManager.Instance;
        if (componentManager == null)
        {
            return false;
        }

        return componentManager.PlaneObjectRegister(basePlaneObject);
    }
    /// <summary>
    /// Same registration rules as BaseGameRegister, applied to the plane-object map and its own
    /// counter.
    /// </summary>
    public bool PlaneObjectRegister(PlaneObject basePlaneObject)
    {
        if (!ValidComponent(basePlaneObject))
        {
            Debug.LogWarning("Registering BasePlaneObject failed: invalid component for register!");
            return false;
        }

        // create multiple instances id hierarchy
        // EXAMPLE: The UIButton MultipleInstances = true: complexID = The "UIButton" + # + "0,1,2,..." .
        // This procedure is preventing intersection between IDs through any of parent-child component
        // or even crossing with component with pair ID across the whole Application scene
        if (basePlaneObject.AllowMultipleInstances)
        {
            int id;
            if (_basePlaneObjectIndexDictionary.TryGetValue(basePlaneObject.ArchitectureComponentID, out id))
            {
                _basePlaneObjectIndexDictionary.Remove(basePlaneObject.ArchitectureComponentID);
                id++;
                _basePlaneObjectIndexDictionary.Add(basePlaneObject.ArchitectureComponentID, id);
                basePlaneObject.ArchitectureComponentIDIndex = id;
            }
            else
            {
                _basePlaneObjectIndexDictionary.Add(basePlaneObject.ArchitectureComponentID, 0);
                basePlaneObject.ArchitectureComponentIDIndex = 0;
            }

            try
            {
                // The indexed key goes into the plane-object map. A clash is logged and reported
                // as false, with the counter already advanced.
                _basePlaneObjectDictionary.Add(basePlaneObject.ArchitectureComponentIDWithIDI, basePlaneObject);
            }
            catch
            {
                Debug.LogError("Atempt to add duplicite component id when indexing: " + basePlaneObject.ArchitectureComponentID + " !");
                return false;
            }
        }
        else
        {
            try
            {
                _basePlaneObjectDictionary.Add(basePlaneObject.ArchitectureComponentID, basePlaneObject);
            }
            catch
            {
                Debug.LogError("Atempt to add duplicite component id: " + basePlaneObject.ArchitectureComponentID + " !");
                return false;
            }
        }

        return true;
    }


    // Register object udently component type
    public static bool RegisterAnyObject(BaseArchitectureComponent baseArchitectureComponent)
    {
        ComponentManager componentManager = ComponentManager.Instance;
        if (componentManager == null)
        {
            return false;
        }

        return componentManager.AnyObjectRegister(baseArchitectureComponent);
    }
    /// <summary>
    /// The first matching `is` test decides which typed register method runs. If a type passed more
    /// than one test, the earlier check (PlaneObject first, BaseGame last) would choose its map.
    /// </summary>
    public bool AnyObjectRegister(BaseArchitectureComponent baseArchitectureComponent)
    {
        // explicit object ... try to register object into dictionary ...
        if (baseArchitectureComponent is PlaneObject)
        {
            return PlaneObjectRegister((PlaneObject)baseArchitectureComponent);
        }

        // try to register as base plane component
        if (baseArchitectureComponent is BaseGamePlane)
        {
            return BaseGamePlaneRegister((BaseGamePlane)baseArchitectureComponent);
        }

        // try to register as base game component
        if (baseArchitectureComponent is BaseGameComponent)
        {
            return BaseGameComponentRegister((BaseGameComponent)baseArchitectureComponent);
        }

        // try to register as base game part
        if (baseArchitectureComponent is BaseGamePart)
        {
            return BaseGamePartRegister((BaseGamePart)baseArchitectureComponent);
        }

        // try to register as base game
        if (baseArchitectureComponent is BaseGame)
        {
            return BaseGameRegister((BaseGame)baseArchitectureComponent);
        }

        // A null argument fails every `is` test and also ends up here, so it is reported as an
        // unsupported type rather than as null.
        Debug.LogError("Register Any Object. Not All types of components are implemented.");
        return false;
    }


    // Retrieve BaseGame
    public static bool RetrieveBaseGame(string componentID, out BaseGame baseGame)
    {
        // The out parameter must be assigned on every path, so it is set to null before the method
        // returns false when there is no instance.
        ComponentManager componentManager = ComponentManager.Instance;

        if (componentManager == null)
        {
            baseGame = null;
            return false;
        }

        return componentManager.BaseGameRetrieve(componentID, out baseGame);
    }
    /// <summary>
    /// Does an exact key lookup. For a multiple-instance component the caller must pass the indexed
    /// key that registration stored, because the bare ID alone will not match.
    /// </summary>
    public bool BaseGameRetrieve(string componentID, out BaseGame baseGame)
    {
        if (!ValidInputComponentID(componentID))
        {
            Debug.LogError("Cannot retrieve BaseGame, component ID cannot be null or empty!");
            baseGame = null;
            return false;
        }

        // TryGetValue sets the out value to null and returns false when the key is absent, without
        // logging.
        return _baseGameDictionary.TryGetValue(componentID, out baseGame);
    }

    // Retrieve BaseGamePart
    public static bool RetrieveBaseGamePart(string componentID, out BaseGamePart baseGamePart)
    {
        ComponentManager componentManager = ComponentManager.Instance;

        if (componentManager == null)
        {
            baseGamePart = null;
            return false;
        }

        return componentManager.BaseGamePartRetrieve(componentID, out baseGamePart);
    }
    /// <summary>
    /// Same lookup rules as BaseGameRetrieve, against the part map.
    /// </summary>
    public bool BaseGamePartRetrieve(string componentID, out BaseGamePart baseGamePart)
    {
        if (!ValidInputComponentID(componentID))
        {
            Debug.LogError("Cannot retrieve BaseGamePart, component ID cannot be null or empty!");
            baseGamePart = null;
            return false;
        }

        return _baseGamePartDictionary.TryGetValue(componentID, out baseGamePart);
    }

    // Retrieve BaseGameComponent
    public static bool RetrieveBaseGameComponent(string componentID, out BaseGameComponent baseGameComponent)
    {
        ComponentManager componentManager = ComponentManager.Instance;

        if (componentManager == null)
        {
            baseGameComponent = null;
            return false;
        }

        return componentManager.BaseGameComponentRetrieve(componentID, out baseGameComponent);
    }
    /// <summary>
    /// Same lookup rules as BaseGameRetrieve, against the component map.
    /// </summary>
    public bool BaseGameComponentRetrieve(string componentID, out BaseGameComponent baseGameComponent)
    {
        if (!ValidInputComponentID(componentID))
        {
            Debug.LogError("Cannot retrieve BaseGameComponent, component ID cannot be null or empty!");
            baseGameComponent = null;
            return false;
        }

        return _baseGameComponentDictionary.TryGetValue(componentID, out baseGameComponent);
    }


    // Retrieve base plane component
    public static bool RetrieveBaseGamePlane(string componentID, out BaseGamePlane baseGamePlane)
    {
        ComponentManager componentManager = ComponentManager.Instance;

        if (componentManager == null)
        {
            baseGamePlane = null;
            return false;
        }

        return componentManager.BaseGamePlaneRetrieve(componentID, out baseGamePlane);
    }
    /// <summary>
    /// Same lookup rules as BaseGameRetrieve, against the plane map.
    /// </summary>
    public bool BaseGamePlaneRetrieve(string componentID, out BaseGamePlane baseGamePlane)
    {
        if (!ValidInputComponentID(componentID))
        {
            Debug.LogError("Cannot retrieve BaseGamePlane, component ID cannot be null or empty!");
            baseGamePlane = null;
            return false;
        }

        return _baseGamePlaneDictionary.TryGetValue(componentID, out baseGamePlane);
    }


    // Retrieve plane object
    public static bool RetrievePlaneObject(string componentID, out PlaneObject basePlaneObject)
    {
        ComponentManager componentManager = ComponentManager.Instance;

        if (componentManager == null)
        {
            basePlaneObject = null;
            return false;
        }

        return componentManager.PlaneObjectRetrieve(componentID, out basePlaneObject);
    }
    /// <summary>
    /// Same lookup rules as BaseGameRetrieve, against the plane-object map.
    /// </summary>
    public bool PlaneObjectRetrieve(string componentID, out PlaneObject basePlaneObject)
    {
        if (!ValidInputComponentID(componentID))
        {
            Debug.LogError("Cannot retrieve BasePlaneObject, component ID cannot be null or empty!");
            basePlaneObject = null;
            return false;
        }

        return _basePlaneObjectDictionary.TryGetValue(componentID, out basePlaneObject);
    }



    // Retrieve BaseArchitectureComponent
    public static bool RetrieveAnyObject(string componentID, out BaseArchitectureComponent baseArchitectureComponent)
    {
        ComponentManager componentManager = ComponentManager.Instance;

        if (componentManager == null)
        {
            baseArchitectureComponent = null;
            return false;
        }

        return componentManager.AnyObjectRetrieve(componentID, out baseArchitectureComponent);
    }
    /// <summary>
    /// Searches all five maps for one key and returns the first hit. The four layer maps are
    /// searched before the BaseGame map.
    /// </summary>
    public bool AnyObjectRetrieve(string componentID, out BaseArchitectureComponent baseArchitectureComponent)
    {
        if (!ValidInputComponentID(componentID))
        {
            Debug.LogError("Cannot retrieve AnyObjectRetrieve, component ID cannot be null or empty!");
            baseArchitectureComponent = null;
            return false;
        }

        // Sets the out value up front so it stays null when no map holds the key.
        baseArchitectureComponent = null;
        // explicit object ... try to retrieve object fron dictionary as Plane objects ...
        BaseLayerComponent layerArchitectureComponent;
        // LayerObjectRetrieve validates the ID again and searches plane, component, part and
        // plane-object maps in that order. When the same key sits in several maps, the earliest
        // map in that order wins.
        if (LayerObjectRetrieve(componentID, out layerArchitectureComponent))
        {
            baseArchitectureComponent = layerArchitectureComponent;
            return true;
        }

        // try to retrieve as base game
        BaseGame baseGame;
        // BaseGame entries are reached only when no layer map holds the key.
        if (_baseGameDictionary.TryGetValue(componentID, out baseGame))
        {
            baseArchitectureComponent = baseGame;
            return true;
        }

        return false;
    }



    public static bool RetrieveLayerObject(string componentID, out BaseLayerComponent baseArchitectureComponent)
    {
        ComponentManager componentManager = ComponentManager.Instance;

        if (componentManager == null)
        {
            baseArchitectureComponent = null;
            return false;
        }

        return componentManager.LayerObjectRetrieve(componentID, out baseArchitectureComponent);
    }
    /// <summary>
    /// Probes four maps in a fixed order and returns the first match as a BaseLayerComponent. This
    /// order differs from the dispatch order used by AnyObjectRegister and AnyObjectRemove.
    /// </summary>
    public bool LayerObjectRetrieve(string componentID, out BaseLayerComponent baseLayerComponent)
    {

        if (!ValidInputComponentID(componentID))
        {
            Debug.LogError("Cannot retrieve BasePlaneObject, component ID cannot be null or empty!");
            baseLayerComponent = null;
            return false;
        }

        baseLayerComponent = null;

        // try to retrieve as base plane component
        BaseGamePlane baseGamePlaneComponent;
        // Plane entries are checked first, so a plane shadows a component, part or plane object
        // that was registered under the same key.
        if (_baseGamePlaneDictionary.TryGetValue(componentID, out baseGamePlaneComponent))
        {
            baseLayerComponent = baseGamePlaneComponent;
            return true;
        }

        // try to retrieve as base game component
        BaseGameComponent baseGameComponent;
        if (_baseGameComponentDictionary.TryGetValue(componentID, out baseGameComponent))
        {
            baseLayerComponent = baseGameComponent;
            return true;
        }

        // try to retrieve as base game part
        BaseGamePart baseGamePart;
        if (_baseGamePartDictionary.TryGetValue(componentID, out baseGamePart))
        {
            baseLayerComponent = baseGamePart;
            return true;
        }

        // try to retrieve explicit object from dictionary as Plane objects ...
        PlaneObject planeObject;
        // Plane objects are checked last here, even though AnyObjectRegister tests for PlaneObject
        // first.
        if (_basePlaneObjectDictionary.TryGetValue(componentID, out planeObject))
        {
            baseLayerComponent = planeObject;
            return true;
        }

        return false;
    }




    // Remove BaseGame
    public static bool RemoveBaseGame(BaseGame baseGame)
    {
        ComponentManager componentManager = ComponentManager.Instance;
        if (componentManager == null)
        {
            return false;
        }

        return componentManager.BaseGameRemove(baseGame);
    }
    /// <summary>
    /// Removes the map entry but leaves the index counter alone. A component registered later with
    /// the same ID therefore gets a higher index, not the freed one.
    /// </summary>
    public bool BaseGameRemove(BaseGame baseGame)
    {
        if (!ValidComponent(baseGame))
        {
            Debug.LogError("Cannot remove baseGame, component ID cannot be null or empty!");
            return false;
        }

        // check for intexing ...
        if (baseGame.AllowMultipleInstances)
        {
            // The key is rebuilt with the same rule registration used. It matches only if
            // AllowMultipleInstances and the assigned index are the same as they were when the
            // component was registered.
            return _baseGameDictionary.Remove(baseGame.ArchitectureComponentIDWithIDI);
        }

        // Dictionary.Remove returns false when the key is absent, so removing a component that was
        // never registered, or removing it twice, gives false without a log entry.
        return _baseGameDictionary.Remove(baseGame.ArchitectureComponentID);
    }

    // Remove BaseGamePart
    public static bool RemoveBaseGamePart(BaseGamePart baseGamePart)
    {
        ComponentManager componentManager = ComponentManager.Instance;
        if (componentManager == null)
        {
            return false;
        }

        return componentManager.BaseGamePartRemove(baseGamePart);
    }
    /// <summary>
    /// Same removal rules as BaseGameRemove, against the part map.
    /// </summary>
    public bool BaseGamePartRemove(BaseGamePart baseGamePart)
    {
        if (!ValidComponent(baseGamePart))
        {
            Debug.LogError("Cannot remove baseGamePart, component ID cannot be null or empty!");
            return false;
        }

        // check for intexing ...
        if (baseGamePart.AllowMultipleInstances)
        {
            return _baseGamePartDictionary.Remove(baseGamePart.ArchitectureComponentIDWithIDI);
        }

        return _baseGamePartDictionary.Remove(baseGamePart.ArchitectureComponentID);
    }

    // Remove BaseGameComponent
    public static bool RemoveBaseGameComponent(BaseGameComponent baseGameComponent)
    {
        ComponentManager componentManager = ComponentManager.Instance;
        if (componentManager == null)
        {
            return false;
        }

        return componentManager.BaseGameComponentRemove(baseGameComponent);
    }
    /// <summary>
    /// Same removal rules as BaseGameRemove, against the component map.
    /// </summary>
    public bool BaseGameComponentRemove(BaseGameComponent baseGameComponent)
    {
        if (!ValidComponent(baseGameComponent))
        {
            Debug.LogError("Cannot remove baseGameComponent, component ID cannot be null or empty!");
            return false;
        }

        // check for intexing ...
        if (baseGameComponent.AllowMultipleInstances)
        {
            return _baseGameComponentDictionary.Remove(baseGameComponent.ArchitectureComponentIDWithIDI);
        }

        return _baseGameComponentDictionary.Remove(baseGameComponent.ArchitectureComponentID);
    }



    // Remove BaseGamePlane
    public static bool RemoveBaseGamePlane(BaseGamePlane baseGamePlane)
    {
        ComponentManager componentManager = ComponentManager.Instance;
        if (componentManager == null)
        {
            return false;
        }

        return componentManager.BaseGamePlaneRemove(baseGamePlane);
    }
    /// <summary>
    /// Same removal rules as BaseGameRemove, against the plane map.
    /// </summary>
    public bool BaseGamePlaneRemove(BaseGamePlane baseGamePlane)
    {
        if (!ValidComponent(baseGamePlane))
        {
            Debug.LogError("Cannot remove BaseGamePlane, component ID cannot be null or empty!");
            return false;
        }

        // check for intexing ...
        if (baseGamePlane.AllowMultipleInstances)
        {
            return _baseGamePlaneDictionary.Remove(baseGamePlane.ArchitectureComponentIDWithIDI);
        }

        return _baseGamePlaneDictionary.Remove(baseGamePlane.ArchitectureComponentID);
    }



    // Remove basePlaneObject
    public static bool RemovePlaneObject(PlaneObject basePlaneObject)
    {
        ComponentManager componentManager = ComponentManager.Instance;
        if (componentManager == null)
        {
            return false;
        }

        return componentManager.PlaneObjectRemove(basePlaneObject);
    }
    /// <summary>
    /// Same removal rules as BaseGameRemove, against the plane-object map.
    /// </summary>
    public bool PlaneObjectRemove(PlaneObject basePlaneObject)
    {
        if (!ValidComponent(basePlaneObject))
        {
            Debug.LogError("Cannot remove BasePlaneObject, component ID cannot be null or empty!");
            return false;
        }

        // check for intexing ...
        if (basePlaneObject.AllowMultipleInstances)
        {
            return _basePlaneObjectDictionary.Remove(basePlaneObject.ArchitectureComponentIDWithIDI);
        }

        return _basePlaneObjectDictionary.Remove(basePlaneObject.ArchitectureComponentID);
    }





    // Remove components udently component type
    public static bool RemoveAnyObject(BaseArchitectureComponent baseArchitectureComponent)
    {
        ComponentManager componentManager = ComponentManager.Instance;
        if (componentManager == null)
        {
            return false;
        }

        return componentManager.AnyObjectRemove(baseArchitectureComponent);
    }
    /// <summary>
    /// Checks null and the ID explicitly before dispatching, so those cases get their own error
    /// messages. The typed remove methods then run ValidComponent again.
    /// </summary>
    public bool AnyObjectRemove(BaseArchitectureComponent baseArchitectureComponent)
    {
        if (baseArchitectureComponent == null)
        {
            Debug.LogError("Cannot remove baseArchitectureComponent In AnyObjectRemove, because baseArchitectureComponent cannot be null");
            return false;
        }

        // This check runs before the type tests, so an unsupported type whose ID is empty is
        // reported as an ID problem.
        if (!ValidInputComponentID(baseArchitectureComponent.ArchitectureComponentID))
        {
            Debug.LogError("Cannot remove baseArchitectureComponent In AnyObjectRemove, component ID cannot be null or empty!");
            return false;
        }

        // explicit object ... try to remove object from dictionary ...
        if (baseArchitectureComponent is PlaneObject)
        {
            // The dispatch order matches AnyObjectRegister, so a component is removed from the
            // same map it was registered into.
            return PlaneObjectRemove((PlaneObject)baseArchitectureComponent);
        }

        // try to remove as base plane component
        if (baseArchitectureComponent is BaseGamePlane)
        {
            return BaseGamePlaneRemove((BaseGamePlane)baseArchitectureComponent);
        }

        // try to remove as base game component
        if (baseArchitectureComponent is BaseGameComponent)
        {
            return BaseGameComponentRemove((BaseGameComponent)baseArchitectureComponent);
        }

        // try to remove as base game part
        if (baseArchitectureComponent is BaseGamePart)
        {
            return BaseGamePartRemove((BaseGamePart)baseArchitectureComponent);
        }

        // try to remove as base game
        if (baseArchitectureComponent is BaseGame)
        {
            return BaseGameRemove((BaseGame)baseArchitectureComponent);
        }

        // Only a non-null component of none of the five handled types reaches this point.
        Debug.LogError("Remove Any Object. Not All types of components are implemented.");
        return false;
    }
}

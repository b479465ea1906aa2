/*
 * Builds and keeps a layered scene tree from template components. Each layer system holds a list
 * of available components sorted by LayerIndex. When visualised, it clones those templates under
 * its own transform, records the clones as scene children and sets the enclosing layer component
 * as scene parent. Depth stacks along negative local z: VisualiseLayers places each child behind
 * the one before it by spacing plus subtree depth, and GetThisLayerDepth recomputes the same sum.
 * Adding or destroying a scene child shifts every later sibling, then climbs SceneParent links
 * shifting later siblings at each level, and moves the camera depth by the same amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Layer system that holds available layer components and builds them into scene structure.
/// </summary>
[Serializable]
public class BaseLayerSystem : MonoBehaviour
{

    #region members

    /// <summary>
    /// Layer component of the transform a clone was instantiated under. Only VisualiseLayers sets
    /// it, and it is used to pass depth shifts up to enclosing layers. It stays null when the
    /// parent object has no layer component.
    /// </summary>
    [SerializeField]
    private BaseLayerComponent _sceneParent;

    /// <summary>
    /// This value is set to true when it is used in scene structure.
    /// </summary>
    [SerializeField]
    private bool _nowInScene;


    /// <summary>
    /// This are components that will be used in scene structure to build components.
    /// </summary>
    [SerializeField]
    private List<BaseLayerComponent> _avaliableLayerComponentsList = new List<BaseLayerComponent>();


    /// <summary>
    /// This are built components that creates structure in scene.
    /// </summary>
    [SerializeField]
    private List<BaseLayerComponent> _sceneChildren = new List<BaseLayerComponent>();


    /// <summary>
    /// Make all  change property operations hierarchical.
    /// </summary>
    [SerializeField]
    private bool _performHierarchicalOperations = true;

    #endregion

    #region properties


    /// <summary>
    /// Is this BaseLayerSystem used in scene structure.
    /// </summary>
    public bool NowInScene { get { return _nowInScene; } private set { _nowInScene = value; } }


    /// <summary>
    /// This are built components that creates structure in scene.
    /// </summary>
    public List<BaseLayerComponent> SceneChildren { get { return _sceneChildren; } private set { _sceneChildren = value; } }


    /// <summary>
    /// This is parent of this BaseLayerSystem in scene structure.
    /// </summary>
    public BaseLayerComponent SceneParent { get { return _sceneParent; } private set { _sceneParent = value; } }


    /// <summary>
    /// Count of Available Layer Components.
    /// </summary>
    public int NumberOfAvailableLayerComponents { get { return this.AvaliableLayerComponentsList.Count; } }


    /// <summary>
    /// Returns avaliable layer components list. The list is never null.
    /// </summary>
    public List<BaseLayerComponent> AvaliableLayerComponentsList
    {
        get
        {
            //even if it cannot be Null at well programmed code,
            //this control assures that this is never empty.
            if (_avaliableLayerComponentsList == null) { _avaliableLayerComponentsList = new List<BaseLayerComponent>(); }
            return _avaliableLayerComponentsList;
            
        }

        private set { _avaliableLayerComponentsList = value; }


    }


    /// <summary>
    /// Make all change property operations hierarchical.
    /// </summary>
    public bool PerformHierarchicalOperations { get { return _performHierarchicalOperations; } set { _performHierarchicalOperations = value; } }


    /// <summary>
    /// All children of this BaseLayerSystem will be space on this value of space during construction.
    /// </summary>
    public virtual float ComponentsSpacing
    {
        // The base layer adds no gap. Derived systems override this value, which is added once per
        // visualised child in VisualiseLayers and once per layer in GetThisLayerDepth.
        get
        {
            return 0.0f;
        }

    }

    #endregion

    #region private and public methods

    #region Unity Messages
    /// <summary>
    /// Unity's OnEnable.
    /// </summary>
    public virtual void OnEnable()
    {
        // Each time this component is enabled, HideAndDontSave hides it from the editor and keeps
        // it out of saved scenes.
        this.hideFlags = HideFlags.HideAndDontSave;
    }



    #endregion

    /// <summary>
    /// Sets LayerVisible property of children and children. children in NowInScene case and AvaliableLayerComponentsList in off Now in Scene.
    /// </summary>
    /// <param name="value"></param>
    public void ChangeVisiblePropertyHierarchicaly(bool value)
    {
        // With hierarchical operations switched off, the call does nothing at all, not even on
        // direct children.
        if (!this.PerformHierarchicalOperations) { return; }
        // A clone in the scene passes the value to its built children, and a template outside the
        // scene passes it to its available components.
        if (this.NowInScene)
        {
            //its on for all children
            foreach (BaseLayerComponent baseComponent in _sceneChildren)
            {
                //just as safety
                if (baseComponent == null) { continue; }

                baseComponent.LayerVisible = value;
            }
        }
        else
        {
            //its on for all components
            foreach (BaseLayerComponent baseComponent in this.AvaliableLayerComponentsList)
            {
                //just as safety
                if (baseComponent == null) { continue; }

                baseComponent.LayerVisible = value;
            }
        }
    }


    /// <summary>
    /// Sets LayerEnabled property of children and children. children in NowInScene case and AvaliableLayerComponentsList in off Now in Scene.
    /// </summary>
    /// <param name="value"></param>
    public void ChangeEnabledPropertyHierarchicaly(bool value)
    {
        if (!this.PerformHierarchicalOperations) { return; }
        // Same split as for visibility: built scene children when in scene, available templates
        // otherwise.
        if (this.NowInScene)
        {
            //its on for all children
            foreach (BaseLayerComponent baseComponent in _sceneChildren)
            {
                //just as safety
                if (baseComponent == null) { continue; }

                baseComponent.LayerEnabled = value;
            }
        }
        else
        {
            //its on for all components
            foreach (BaseLayerComponent baseComponent in this.AvaliableLayerComponentsList)
            {
                //just as safety
                if (baseComponent == null) { continue; }

                baseComponent.LayerEnabled = value;
            }
        }
    }

    #region Saving and Loading

    /// <summary>
    /// Performs save operation for all sscene child components.
    /// </summary>
    public void SaveToFileOnSceneChildren()
    {

        // Only built scene children are saved. A template outside the scene does nothing here.
        if (this.NowInScene)
        {
            //its on for all children
            foreach (BaseLayerComponent baseComponent in _sceneChildren)
            {
                baseComponent.SaveToFile();
            }
        }

    }


    /// <summary>
    /// Performs load operation for all sscene child components.
    /// </summary>
    public void LoadFromFileOnSceneChildren()
    {
        // As with saving, only built scene children load. Templates ignore the call.
        if (this.NowInScene)
        {
            //its on for all children
            foreach (BaseLayerComponent baseComponent in _sceneChildren)
            {
                baseComponent.LoadFromFile();
            }
        }
    }
    #endregion
    /// <summary>
    /// Returns true if same component (or same instance) is in scene (_sceneChildren list).
    /// </summary>
    /// <param name="componentID"></param>
    /// <param name="instanceSign"></param>
    /// <returns></returns>
    public bool ExistsInSceneComponents(string componentID, string instanceSign = "")
    {


        // This matching rule is shared with GetSceneComponent and visualisation. For a child that
        // allows multiple instances, both ID and InstanceSign must match. Otherwise the ID alone
        // decides and instanceSign is ignored. The first match wins.
        for (int i = 0; i < _sceneChildren.Count; i++)
        {

            if (_sceneChildren[i].AllowMultipleInstances)
            {
                if (_sceneChildren[i].ArchitectureComponentID.Equals(componentID) && _sceneChildren[i].InstanceSign.Equals(instanceSign)) { return true; }
            }
            else
            {
                if (_sceneChildren[i].ArchitectureComponentID.Equals(componentID)) { return true; }
            }

        }

        return false;
    }


    /// <summary>
    /// Returns scene component.
    /// </summary>
    /// <param name="componentID"></param>
    /// <param name="instanceSign"></param>
    /// <returns></returns>
    public BaseLayerComponent GetSceneComponent(string componentID, string instanceSign = "")
    {


        // Returns the first child that matches under the same rule as ExistsInSceneComponents, or
        // null when none does.
        for (int i = 0; i < _sceneChildren.Count; i++)
        {

            if (_sceneChildren[i].AllowMultipleInstances)
            {
                if (_sceneChildren[i].ArchitectureComponentID.Equals(componentID) && _sceneChildren[i].InstanceSign.Equals(instanceSign)) { return _sceneChildren[i]; }
            }
            else
            {
                if (_sceneChildren[i].ArchitectureComponentID.Equals(componentID)) { return _sceneChildren[i]; }
            }

        }

        return null;
    }


    /// <summary>
    /// The second argument's AllowMultipleInstances decides whether InstanceSign is compared as
    /// well, so swapping the arguments can change the result.
    /// </summary>
    private bool CheckIfDescribingTheSame(BaseArchitectureComponent c1, BaseArchitectureComponent c2)
    {

        if (c2.AllowMultipleInstances)
        {
            return c1.ArchitectureComponentID.Equals(c2.ArchitectureComponentID) && c1.InstanceSign.Equals(c2.InstanceSign);
        }
        else
        {
            return c1.ArchitectureComponentID.Equals(c2.ArchitectureComponentID);
        }
    }

    /// <summary>
    /// Recursive method that iterates through scene structure and collects all PlaneObjectVisual - derived components,
    /// without excluded ones.
    /// </summary>
    /// <param name="list"></param>
    /// <param name="excludeList"></param>
    public void CollectAllPlaneObjectVisualFromChildren(ref List<PlaneObjectVisual> list, BaseLayerComponent[] excludeList)
    {

        // Depth-first walk over built children. Each child that is not excluded first adds the
        // visuals of its own subtree and then itself, so deeper visuals come before their
        // ancestors in the list. An excluded child skips its whole subtree.
        foreach (BaseLayerComponent baseComponent in this.SceneChildren)
        {

            if (baseComponent == null) { continue; }

            //exclude this component?
            //check if it is contained in exclude list
            bool inExcludeList = false;

            // A child counts as excluded when any non-null exclude entry describes the same
            // component by ID, and also by InstanceSign if the child allows multiple instances.
            foreach (BaseLayerComponent excludeComponent in excludeList)
            {

                if (excludeComponent == null) { continue; }

                //check by ID

                if (this.CheckIfDescribingTheSame(excludeComponent, baseComponent))
                {
                    inExcludeList = true;
                    break;
                }

            }


            //anything to do here
            if (!inExcludeList)
            {

                // The recursion runs through the child's own layer system and appends to the same
                // shared list, which is never replaced.
                baseComponent.LayerSystemCache.CollectAllPlaneObjectVisualFromChildren(ref list, excludeList);

                //also add this instance if it is of PlaneObjectVisual type.
                if (baseComponent is PlaneObjectVisual) { list.Add(baseComponent as PlaneObjectVisual); }


            }


        }

    }

    /// <summary>
    /// PerformExitsCheck.
    /// </summary>
    public void PerformExitsCheck()
    {
        // Drops null templates in place. Stepping i back after RemoveAt makes the loop recheck
        // slot i, which now holds the element that shifted into it.
        for (int i = 0; i < this._avaliableLayerComponentsList.Count; i++)
        {

            if (this._avaliableLayerComponentsList[i] == null) { this._avaliableLayerComponentsList.RemoveAt(i); --i; continue; }


        }

    }


    /// <summary>
    /// Moves index componnccent with index-1 component in list.
    /// </summary>
    /// <param name="index"></param>
    public void MoveUp(int index)
    {

        // The list is kept sorted by LayerIndex, so swapping LayerIndex with the predecessor and
        // re-sorting swaps their positions. Example: entries with LayerIndex 2 and 5 sit at
        // positions 0 and 1. MoveUp(1) gives them 5 and 2, and the sort puts the moved entry
        // first. Index 0 and out-of-range indices do nothing.
        if (this.NumberOfAvailableLayerComponents < 2) { return; }
        if (index <= 0) { return; }
        if (index >= this.NumberOfAvailableLayerComponents) { return; }

        int tmp = this._avaliableLayerComponentsList[index - 1].LayerIndex;
        this._avaliableLayerComponentsList[index - 1].LayerIndex = this._avaliableLayerComponentsList[index].LayerIndex;
        this._avaliableLayerComponentsList[index].LayerIndex = tmp;

        this.SortLayerComponentsListByLayerIndexAscendant(this._avaliableLayerComponentsList);
    }

    /// <summary>
    /// Moves index componnccent with index+1 component in list.
    /// </summary>
    /// <param name="index"></param>
    public void MoveDown(int index)
    {
        // Mirror of MoveUp, using the successor. The last index and negative indices do nothing.
        if (this.NumberOfAvailableLayerComponents < 2) { return; }
        if (index >= this.NumberOfAvailableLayerComponents - 1) { return; }
        if (index < 0) { return; }

        int tmp = this._avaliableLayerComponentsList[index + 1].LayerIndex;
        this._avaliableLayerComponentsList[index + 1].LayerIndex = this._avaliableLayerComponentsList[index].LayerIndex;
        this._avaliableLayerComponentsList[index].LayerIndex = tmp;

        this.SortLayerComponentsListByLayerIndexAscendant(this._avaliableLayerComponentsList);
    }

    /// <summary>
    /// Adds series of layer componnccents to component list.
    /// </summary>
    /// <param name="layerComponents"></param>
    public virtual void AddComponentsToThisLayer(List<BaseLayerComponent> layerComponents)
    {
        // Null entries are skipped. The whole list is re-sorted by LayerIndex afterwards, so the
        // order passed in is not kept.
        if (layerComponents == null) { return; }

        foreach (BaseLayerComponent lComponent in layerComponents)
        {
            if (lComponent == null) { continue; }
            this._avaliableLayerComponentsList.Add(lComponent);
        }

        this.SortLayerComponentsListByLayerIndexAscendant(this._avaliableLayerComponentsList);

    }


    /// <summary>
    /// Returns layerComponent at spcified index.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public BaseLayerComponent GetLayerComponentAtIndex(int index)
    {

        // Out-of-range indices yield null instead of throwing.
        if (index < 0) { return null; }
        if (index >= this._avaliableLayerComponentsList.Count) { return null; }
        return this._avaliableLayerComponentsList[index];
    }


    /// <summary>
    /// Removes layerComponent at index.
    /// </summary>
    /// <param name="index"></param>
    public void RemoveComponentsFromThisLayer(int index)
    {
        // Out-of-range indices are ignored. No re-sort is needed, because removal keeps the
        // remaining order.
        if (index < 0) { return; }
        if (index >= this._avaliableLayerComponentsList.Count) { return; }
        this._avaliableLayerComponentsList.RemoveAt(index);

    }

    /// <summary>
    /// Removes all layerComponents from list.
    /// </summary>
    public void ClearAllComponentsFromThisLayer()
    {

        this._avaliableLayerComponentsList.Clear();
    }

    /// <summary>
    /// Sorts AvailableLayerComponentsList by index ID.
    /// </summary>
    public void SortAvailableLayerComponentsByLayerIndexAscendant()
    {

        this.SortLayerComponentsListByLayerIndexAscendant(this._avaliableLayerComponentsList);
    }

    /// <summary>
    /// Sorts list if layer components by index ID.
    /// </summary>
    /// <param name="list"></param>
    public void SortLayerComponentsListByLayerIndexAscendant(List<BaseLayerComponent> list)
    {
        if (list == null) { return; }

        // Ordering comes from LayerComponentComparer. All reordering in this class goes through
        // here, which keeps both the available and the scene lists ascending by LayerIndex.
        list.Sort(LayerComponentComparer.SortLayerComponentsByLayerIndexAscendant());


    }


    /// <summary>
    /// Returns string representation of layer component
    /// which is at certain index in avaliable layer components list.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string StringRepresentationOfLayerComponent(int index)
    {
        // Returns null both for an out-of-range index and for a null slot, so callers see the same
        // result for either.
        if (index < 0) { return null; }
        if (index >= this._avaliableLayerComponentsList.Count) { return null; }

        if (this._avaliableLayerComponentsList[index] != null)
        {
            return this._avaliableLayerComponentsList[index].ToString();
        }
        else
        {
            return null;
        }


    }


    /// <summary>
    /// Destroys and unload me form Component Manager.
    /// </summary>
    public void DestroyMeAndUnloadFromComponentManager()
    {

        // Children are handled before this object is destroyed, so the whole subtree is saved and
        // torn down from the bottom up.
        for (int i = 0; i < this.SceneChildren.Count; i++)
        {
            //save sceneChildren ahead, children will not invoke that.
            //and this is last chance to make some data changes.
            this.SceneChildren[i].SaveToFile();
            this.SceneChildren[i].LayerSystemCache.DestroyMeAndUnloadFromComponentManager();
        }

        // In edit mode Unity allows only DestroyImmediate. In play mode Destroy defers removal to
        // the end of the frame.
        if (!Application.isPlaying)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            //also remove from component manager because it does not happen automatically
            BaseArchitectureComponent architectureComponent = this.GetComponent<BaseArchitectureComponent>();
            if (architectureComponent != null)
            {
                // A failed removal is only logged. The object is destroyed regardless.
                if (!ComponentManager.RemoveAnyObject(architectureComponent))
                {
                    Debug.LogError("RemoveAnyObject was not succesfull on:" + architectureComponent.ArchitectureComponentID);
                }
            }
            Destroy(this.gameObject);
        }

    }



    /// <summary>
    /// Visualises the LayerComponent on selected component ID and then does recursive visualisation of all components in in available layers construction. (Visualisation of layer architecture, see XMLDefinition. )
    /// </summary>
    /// <param name="componentID"></param>
    /// <param name="instanceSign"></param>
    /// <returns></returns>
    public BaseLayerComponent VisualiseLayerComponentFromAvailableComponents(string componentID, string instanceSign = "")
    {

        // Returns null for an empty ID, for a template that is not in the scene, or when no
        // available component matches under the ID and InstanceSign rule used by
        // ExistsInSceneComponents.
        if (string.IsNullOrEmpty(componentID)) { return null; }

        if (!this.NowInScene) { return null; }

        BaseLayerComponent resultComponentLayer = null;

        foreach (BaseLayerComponent avblComponent in this._avaliableLayerComponentsList)
        {
            if (avblComponent.AllowMultipleInstances)
            {
                if (avblComponent.ArchitectureComponentID.Equals(componentID) && avblComponent.InstanceSign.Equals(instanceSign)) { resultComponentLayer = avblComponent; break; }
            }
            else
            {
                if (avblComponent.ArchitectureComponentID.Equals(componentID)) { resultComponentLayer = avblComponent; break; }
            }
        }

        if (resultComponentLayer == null)
        {
            Debug.LogWarning("Cannot visualise concrete layer with ID: " + componentID +" because it is not in available components!");
            return null;
        }

        float newVisualisationDepth = 0;

        // The template builds its clone and subtree under this transform at depth 0. The returned
        // depth plus this layer's spacing is the extra room the new child takes, and the camera is
        // pushed back by that amount.
        BaseLayerComponent newB = resultComponentLayer.LayerSystemCache.VisualiseLayers(this.transform, 0 ,out newVisualisationDepth);

        newVisualisationDepth += this.ComponentsSpacing;
        MonoSingleton<GameVisualisationManager>.Instance.CameraDepthPosition += newVisualisationDepth;

        // Sorting after the add decides where the new child sits among its siblings. The positions
        // below are then fixed from that order.
        this._sceneChildren.Add(newB);
        this.SortLayerComponentsListByLayerIndexAscendant(this._sceneChildren);

        float offsetZ = 0;
        bool forLSubseqence = false;
        // One pass over the siblings. Those before the new child add up their depths to give its z
        // offset, and those after it are pushed back by the new room. Example with spacing 30:
        // sorted children are A (depth 30), newB and C at z -30. newB gets z -30, and with a new
        // room of 30, C moves to -60.
        for (int i = 0; i < this._sceneChildren.Count; i++)
        {
            if (!forLSubseqence)
            {
                if (this._sceneChildren[i] == newB)
                {
                    newB.transform.localPosition = new Vector3(newB.transform.localPosition.x, newB.transform.localPosition.y, -offsetZ);
                    forLSubseqence = true;
                }
                else
                {
                    offsetZ += this._sceneChildren[i].LayerSystemCache.GetThisLayerDepth();
                }
            }
            else
            {
                this._sceneChildren[i].transform.localPosition = new Vector3(this._sceneChildren[i].transform.localPosition.x, this._sceneChildren[i].transform.localPosition.y, this._sceneChildren[i].transform.localPosition.z - newVisualisationDepth);
            }
        }

        // Enclosing layers shift the siblings that follow this layer by the same room, all the way
        // to the top of the tree.
        if (this.SceneParent != null) { this.SceneParent.LayerSystemCache.MoveLayersInFrontOfMeRecursiveTOP(-newVisualisationDepth, this); }

        return newB;
    }


    /// <summary>
    /// Destroys layer component from scene children. It has to be first checked if scene children contain componentId.
    /// </summary>
    /// <param name="componentID"></param>
    /// <param name="instanceSign"></param>
    /// <returns></returns>
    public bool DestroyLayerComponentFromSceneChildren(string componentID, string instanceSign = "")
    {

        // Same early outs as visualising: an empty ID or a template that is not in the scene
        // returns false.
        if (string.IsNullOrEmpty(componentID)) { return false; }

        if (!this.NowInScene) { return false; }

        BaseLayerComponent destroyedComponent = null;
        float moveValue = 0;
        bool forSubsequence = false;

        // Only the first matching child is removed, and every later sibling moves forward by its
        // measured depth. The --i makes the next pass revisit the same slot, which now holds the
        // following sibling, so that sibling is shifted too. Example: A at 0, B at -30 with depth
        // 30, C at -60. Removing B leaves C at -30.
        for (int i = 0; i < this._sceneChildren.Count; i++)
        {
            if (!forSubsequence)
            {
                if (this._sceneChildren[i].AllowMultipleInstances)
                {
                    if (this._sceneChildren[i].ArchitectureComponentID.Equals(componentID) && this._sceneChildren[i].InstanceSign.Equals(instanceSign))
                    {

                        destroyedComponent = this._sceneChildren[i];
                        forSubsequence = true;

                        moveValue = destroyedComponent.LayerSystemCache.GetThisLayerDepth();

                        this._sceneChildren.RemoveAt(i);
                        --i;

                    }
                }
                else
                {
                    if (this._sceneChildren[i].ArchitectureComponentID.Equals(componentID))
                    {

                        destroyedComponent = this._sceneChildren[i];
                        forSubsequence = true;

                        moveValue = destroyedComponent.LayerSystemCache.GetThisLayerDepth();

                        this._sceneChildren.RemoveAt(i);
                        --i;
                    }
                }
            }
            else
            {
                this._sceneChildren[i].transform.localPosition = new Vector3(this._sceneChildren[i].transform.localPosition.x, this._sceneChildren[i].transform.localPosition.y, this._sceneChildren[i].transform.localPosition.z + moveValue);
            }


        }


        //cannot remove any, so return false
        if (destroyedComponent == null) { return false; }


        //tell to perform that this components has to move them self for move value
        if (this.SceneParent != null) { this.SceneParent.LayerSystemCache.MoveLayersInFrontOfMeRecursiveTOP(moveValue, this); }
        // Undoes the camera push made when the child was visualised, using the depth measured just
        // before removal.
        MonoSingleton<GameVisualisationManager>.Instance.CameraDepthPosition -= moveValue;
        //call this and children for destroying.
        destroyedComponent.SaveToFile();
        // The removed child is saved first, then its subtree is saved and destroyed recursively.
        destroyedComponent.LayerSystemCache.DestroyMeAndUnloadFromComponentManager();
        return true;
    }

    /// <summary>
    /// A child layer system calls this after its depth changed. It finds the scene child whose
    /// layer system is the caller, shifts every sibling after it by moveValue along z, then repeats
    /// one level up. If the caller is not among the children, nothing moves at this level but the
    /// call still climbs.
    /// </summary>
    private void MoveLayersInFrontOfMeRecursiveTOP(float moveValue, BaseLayerSystem baseLayerSystem)
    {

        if (baseLayerSystem == null) { return; }
        bool forSubsequence = false;
        for (int i = 0; i < this._sceneChildren.Count; i++)
        {
            if (!forSubsequence)
            {

                if (this._sceneChildren[i].LayerSystemCache == baseLayerSystem)
                {
                    forSubsequence = true;
                }
                
            }
            else
            {
                this._sceneChildren[i].transform.localPosition = new Vector3(this._sceneChildren[i].transform.localPosition.x, this._sceneChildren[i].transform.localPosition.y, this._sceneChildren[i].transform.localPosition.z + moveValue);
            }


        }

        if (this.SceneParent != null) { this.SceneParent.LayerSystemCache.MoveLayersInFrontOfMeRecursiveTOP(moveValue, this); }
    }


    /// <summary>
    /// Calculates recursive layer component position depth / distance from s specific start point.
    /// </summary>
    /// <returns></returns>
    public float GetThisLayerDepth()
    {

        // Total room a layer takes: its own spacing plus, recursively, the depth of each built
        // child. Example: a layer with spacing 30 and two leaf children with spacing 30 measures
        // 30 + 30 + 30 = 90. This equals the depth VisualiseLayers returns (60) plus the one
        // spacing the caller adds.
        float returnDepth = 0;

        returnDepth += this.ComponentsSpacing;

        foreach(BaseLayerComponent bL in this._sceneChildren)
        {
            returnDepth += bL.LayerSystemCache.GetThisLayerDepth();
        }

        return returnDepth;
    }



    /// <summary>
    /// Performs recursive visualisation of available layer architecture (design, see XMLDefinition.) and list all depth needed to for this visualisation.
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="createAtDepth"></param>
    /// <param name="depth"></param>
    /// <returns></returns>
    public BaseLayerComponent VisualiseLayers(Transform parent, float createAtDepth, out float depth)
    {

        // Clones this template's game object. Children are then built from the template's
        // available list but recorded on the clone's SceneChildren.
        GameObject newCInstance = GameObject.Instantiate(this.gameObject) as GameObject;

        newCInstance.transform.parent = parent;
        // Places the clone createAtDepth units behind the parent's origin along local z.
        newCInstance.transform.localPosition = new Vector3(newCInstance.transform.localPosition.x, newCInstance.transform.localPosition.y, -createAtDepth);

        BaseLayerSystem lS = newCInstance.GetComponent<BaseLayerSystem>();
        BaseLayerComponent lC = newCInstance.GetComponent<BaseLayerComponent>();

        if (lS == null)
        {
            Debug.LogError("newGameObjectLayerSystem is null! this should not happen!");
        }
        if (lC == null)
        {
            Debug.LogError("newGameObjectLayerComponent is null! this should not happen!");
        }

        // Only the clone is marked as in the scene, which is the only place NowInScene is set.
        lS.NowInScene = true;

        //documentate layer hierarchy for hierarchical operations
        BaseLayerComponent cParentLayerComponent = parent.GetComponent<BaseLayerComponent>();
        // The parent link is set only when the parent object carries a layer component. Top-level
        // clones keep a null SceneParent and do not pass shifts upward.
        if (cParentLayerComponent != null) { lS.SceneParent = cParentLayerComponent; }

        lC.InitialiseVisualisation();

        // A template with no available components is a leaf, and its clone adds no depth beyond
        // spacing counted by the caller.
        if (this.NumberOfAvailableLayerComponents == 0)
        {
            depth = 0;
            return lC;
        }


        float lfDepth = 0;

        //before check if there is any null or do not broke someting yet.
        this.PerformExitsCheck();

        // Nulls are removed and the template list is sorted, so children are stacked in LayerIndex
        // order.
        this.SortLayerComponentsListByLayerIndexAscendant(this._avaliableLayerComponentsList);

        // Each visualised child is created at the running depth and advances it by spacing plus
        // its own subtree depth. Example with spacing 30 and two leaf children: the first sits at
        // z 0, the second at z -30, and the returned depth is 60. Templates with
        // VisualiseImmediately false are skipped and take no room.
        for (int i = 0; i < this.NumberOfAvailableLayerComponents; i++)
        {

            //Check if may be visualised at all. Only those components which specifies this value true may be visualised.
            if (!this._avaliableLayerComponentsList[i].VisualiseImmediately) { continue; } 

            float newVD;
            // The recursion runs on the child template's own layer system and parents the new
            // clone under this clone.
            BaseLayerComponent newB = this._avaliableLayerComponentsList[i].GetComponent<BaseLayerSystem>().VisualiseLayers(newCInstance.transform, lfDepth, out newVD);

            if (newB != null)
            {
                lS.SceneChildren.Add(newB);
            }

            lfDepth += this.ComponentsSpacing + newVD;

        }

        depth = lfDepth;
        return lC;
    }

    public override string ToString()
    {
        return "BaseLayerSystem";
    }


    #endregion

}

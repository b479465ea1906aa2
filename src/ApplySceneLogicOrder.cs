using System.Xml.Serialization;
using UnityEngine;

public class ApplySceneLogicOrder : BaseGUILogicOrder {
    /// <summary>
    /// We are saving only reference to scene definition graph.
    /// Tried to serialize it all but it causes Unity lot of faults.
    /// </summary>
    [SerializeField]
    private SceneDefinitionGraph _selectedSceneDefinitionGraph = null;

    // Fade properties
    [SerializeField]
    private float _fadeOutDuration = 1.0f;
    [SerializeField]
    private Color _fadeOutColor = new Color(0, 0, 0, 1f);
    

    [SerializeField]
    private float _fadeInDuration = 1.0f;
    [SerializeField]
    private Color _fadeInColor = new Color(0, 0, 0, 1f);

    #region properties
    // Properties
    public Color FadeOutColor {
        get { return _fadeOutColor; }
        set { _fadeOutColor = value; }
    }

    public Color FadeInColor {
        get { return _fadeInColor; }
        set { _fadeInColor = value; }
    }

    public float FadeOutDuration {
        get { return _fadeOutDuration; }
        set { _fadeOutDuration = Mathf.Max(0, value); OrderDuration = _fadeOutDuration + _fadeInDuration; }
    }

    public float FadeINDuration {
        get { return _fadeInDuration; }
        set { _fadeInDuration = Mathf.Max(0, value); OrderDuration = _fadeOutDuration + _fadeInDuration; }
    }

    public SceneDefinitionGraph SelectedSceneDefinitionGraph {
        get {
            return _selectedSceneDefinitionGraph;
        }

        set {
            _selectedSceneDefinitionGraph = value;
        }
    }

    public override Vector2 PrefferedGUISIze {
        get {
            return new Vector2(230, 170);
        }
    }


    public override Color NodeColor {
        get {
            return LogicGraphColorConstants.ApplySceneLogicOrderColor;
        }
    }
    #endregion

    public override string GetHelpString() {
        return
            "Apply Scene\n" +
            "General:\n" +
            "GUI:\n" +
            "LODuration: Depends on the fade effects durations NA .\n" +
            "SlotsOut: S0-allways";
    }

    ArchitectureComponentLogic logicCache;
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic) {
        logicCache = logic;

        // In case nothing is selected.
        if (this.SelectedSceneDefinitionGraph == null) {
            return;
        }

        // In case we have no current scene node.
        if (this.SelectedSceneDefinitionGraph.CurrentSceneDefinitionNode == null) {
            return;
        }

        // Inform all current scene children about the end of the scene.
        foreach (SceneDefinitionDescriptor sd in this.SelectedSceneDefinitionGraph.CurrentSceneDefinitionNode.SceneDescriptors) {
            // Invalid scene descriptor. Skip it.
            if (sd == null) continue;
          
            // Selected parent
            BaseLayerComponent parentComponent;
            if (!ComponentManager.RetrieveLayerObject(sd.Parent.ArchitectureComponentID, out parentComponent)) {
                continue;
            }

            BaseLayerComponent[] parentSceneChildrenClone = parentComponent.LayerSystemCache.SceneChildren.ToArray();
            foreach (BaseLayerComponent sceneChild in parentSceneChildrenClone) {
                if (sceneChild == null) {
                    continue;
                }
                // We need to promote all goals about end of scene.
                sceneChild.ArchitectureComponentLogic.NewEvent(new SignalEvent(logicCache, "sceneEnd"));
            }
        }

        // reset time
        _elapsedTime = 0;

        // disable mouse input
        MonoSingleton<GameVisualisationManager>.Instance.MouseInputEnabled = false;

        // Fade to black color
        if (FadeOutDuration > 0) {
            _fadeOutStarted = true;
            GameVisualisationManager.CameraFade(new Color(FadeOutColor.r, FadeOutColor.g, FadeOutColor.b, 0f),
                                                new Color(FadeOutColor.r, FadeOutColor.g, FadeOutColor.b, 1f), FadeOutDuration, true);
        } else {
            FadeOutEnded();
        }
    }

    private void ApplySceneChanges() {
        // In case nothing is selected.
        if (this.SelectedSceneDefinitionGraph == null) {
            return;
        }

        // In case we have no current scene node.
        if (this.SelectedSceneDefinitionGraph.CurrentSceneDefinitionNode == null) {
            return;
        }
        // Finish Scene changes here.
        // Resolve all differences between current scene and scene we fade to.
        foreach (SceneDefinitionDescriptor sd in this.SelectedSceneDefinitionGraph.CurrentSceneDefinitionNode.SceneDescriptors) {
            // Invalid scene descriptor. Skip it.
            if (sd == null) continue;

            // Selected parent
            BaseLayerComponent parentComponent;
            if (!ComponentManager.RetrieveLayerObject(sd.Parent.ArchitectureComponentID, out parentComponent)) {
                continue;
            }

            // In case We have a children mismatch.
            // Destroy not needed children.
            BaseLayerComponent[] parentSceneChildrenClone = parentComponent.LayerSystemCache.SceneChildren.ToArray();
            foreach (BaseLayerComponent sceneChild in parentSceneChildrenClone) {
                if (sceneChild == null) {
                    continue;
                }
                // Check if child is in scene definitions children
                if (!sd.IsInChildren(sceneChild.ArchitectureComponentID, sceneChild.InstanceSign)) {
                    // Destroy component.
                    parentComponent.LayerSystemCache.DestroyLayerComponentFromSceneChildren(sceneChild.ArchitectureComponentID, sceneChild.InstanceSign);
                }
            }

            // Add children into layer system if they don't exists
            foreach (BaseLayerComponent children in sd.Children) {
                if (children == null) {
                    continue;
                }
                // If we don't have that sceneComponent as a child
                BaseLayerComponent childComponent;
                // Try get specific child
                if ((childComponent = parentComponent.LayerSystemCache.GetSceneComponent(children.ArchitectureComponentID, children.InstanceSign)) == null) {
                    // Instance it
                    // visualize will add it into scene children as well
                    childComponent = parentComponent.LayerSystemCache.VisualiseLayerComponentFromAvailableComponents(children.ArchitectureComponentID, children.InstanceSign);

                    if (childComponent == null) {
                        Debug.LogError("Apply scene: selected child is not in available components of the parent" + children.ArchitectureComponentID + " " + children.InstanceSign);
                    }
                }
            }
        }

        foreach (SceneDefinitionDescriptor sd in this.SelectedSceneDefinitionGraph.CurrentSceneDefinitionNode.SceneDescriptors) {
            // Invalid scene descriptor. Skip it.
            if (sd == null) continue;

            // Selected parent
            BaseLayerComponent parentComponent;
            if (!ComponentManager.RetrieveLayerObject(sd.Parent.ArchitectureComponentID, out parentComponent)) {
                continue;
            }

            // Set all scenes to start as they need to hold invariants.
            foreach (BaseLayerComponent children in sd.Children) {
                if (children == null) {
                    continue;
                }

                BaseLayerComponent childrenComponent;
                if ((childrenComponent = parentComponent.LayerSystemCache.GetSceneComponent(children.ArchitectureComponentID, children.InstanceSign)) != null) {
                    childrenComponent.SceneInitOnStartFlag = true;
                }
            }
        }
    }      

    private void FadeOutEnded() {
        // Apply scene changes
        ApplySceneChanges();

        // Check in next particle update
        MonoSingleton<GlobalParticleManager>.Instance.ChekInNextUpdateDestroyableThroughScene = true;

        // Fade in from color
        GameVisualisationManager.CameraFade(
                                            new Color(FadeInColor.r, FadeInColor.g, FadeInColor.b, 1f),
                                            new Color(FadeInColor.r, FadeInColor.g, FadeInColor.b, 0f),
                                            FadeINDuration, true);

        // show cursor
        MonoSingleton<CursorManager>.Instance.ShowDefaultCursor();
        // reenable mouse input
        MonoSingleton<GameVisualisationManager>.Instance.MouseInputEnabled = true;
    }
    
    // duretion stuf - used for fade without signals
    private float _elapsedTime;
    private bool _fadeOutStarted;
    public override void OrderExecutionUpdate(float deltaTime) {
        _elapsedTime += deltaTime;
        if (_fadeOutStarted && _elapsedTime >= _fadeOutDuration) {
            _fadeOutStarted = false;
            FadeOutEnded();
        }
        // no need to update fadein - no interactions anyway
    }

    public override NodeSlotsFlags OrderExecutionFinish() {
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder() {
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0;
        this.FadeINDuration = this._fadeInDuration;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder() {
        ApplySceneLogicOrder copyOrder;
        copyOrder = ScriptableObject.CreateInstance<ApplySceneLogicOrder>();
        copyOrder.LogicOrderID = this.LogicOrderID;
        copyOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        copyOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copyOrder.OrderDuration = this.OrderDuration;
        copyOrder.SelectedSceneDefinitionGraph = this.SelectedSceneDefinitionGraph;

        copyOrder.FadeOutDuration = this.FadeOutDuration;
        copyOrder.FadeOutColor = this.FadeOutColor;
        copyOrder.FadeINDuration = this.FadeINDuration;
        copyOrder.FadeInColor = this.FadeInColor;

        return copyOrder;
    }

    public override string ToString() {
        return "Apply Scene";
    }
}

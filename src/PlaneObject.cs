/*
 * Gives a layered plane a box collider whose enabled state, size and centre follow the layer
 * settings, and turns mouse input into logic events. The collider is enabled only when the layer,
 * collision detection and the plane object are all enabled, and each setter for those flags
 * recomputes it. Size and centre come from the layer size and coordinate offset. When the
 * customised box collider is switched on, the custom size replaces the layer size and the custom
 * offset is added to the centre. Clicks, enters, leaves and right-click pinches are wrapped as
 * events and passed to the attached GraphicArchitectureComponentLogic.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(BoxCollider), typeof(PlaneObjectLayerSystem), typeof(GraphicArchitectureComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/EmptyPlaneObject")]
public class PlaneObject : BaseLayerComponent {

    [SerializeField]
    private bool _planeObjectEnabled = true;
    [SerializeField]
    private bool _planeObjectHidden;

    [SerializeField]
    private bool _collisionDetection;
    [SerializeField]
    private bool _pinchDetection;
    [SerializeField]
    private bool _clickThrough = true;

    [SerializeField]
    private bool _customizedBoxCollider = false;
    [SerializeField]
    private Vector2 _customBoxColliderSize = new Vector2(10.0f, 10.0f);
    [SerializeField]
    private Vector2 _customBoxColliderOffset = Vector2.zero;

    /// <summary>
    /// Records whether Start subscribed to RightClicked, so that OnDestroy unsubscribes only when a
    /// subscription was made.
    /// </summary>
    private bool _rightClickSubscribed;



    #region Getter and Setter

    /// <summary>
    /// Gets or sets a value indicating whether plane object should display in scene..
    /// </summary>
    /// <value><c>true</c> if plane object hidden; otherwise, <c>false</c>.</value>
    public virtual bool PlaneObjectHidden {
        get {
            return _planeObjectHidden;
        }
        set {
            _planeObjectHidden = value;
        }
    }

    public virtual bool PlaneObjectEnabled {
        get {
            return this._planeObjectEnabled;
        }
        set {
            this._planeObjectEnabled = value;
            this.collider.enabled = GetCorrectColliderEnabledValue();
        }
    }

    public override Vector2 LayerComponentSize {
        get {
            return base.LayerComponentSize;
        }
        set {
            base.LayerComponentSize = value;
            this.RefreshColliderSize();
        }
    }

    /// <summary>
    /// The z size is 0, which gives a flat box; with the custom collider off, the box matches the
    /// layer size.
    /// </summary>
    protected virtual void RefreshColliderSize() {
        (this.collider as BoxCollider).size = new Vector3(this.CustomizedBoxCollider ? this.CustomBoxColliderSize.x : this.LayerComponentSize.x, this.CustomizedBoxCollider ? this.CustomBoxColliderSize.y : this.LayerComponentSize.y, 0.0f);
    }

    /// <summary>
    /// The centre is the negated layer offset plus the custom offset when that is enabled. A layer
    /// offset of (2, 3) with a custom offset of (1, 0) gives (-1, -3, 0); with the custom collider
    /// off, it gives (-2, -3, 0).
    /// </summary>
    private void RefreshColliderCenter() {
        (this.collider as BoxCollider).center = new Vector3(-this.LayerComponentCoordOffset.x + (this.CustomizedBoxCollider ? this.CustomBoxColliderOffset.x : 0), -this.LayerComponentCoordOffset.y + (this.CustomizedBoxCollider ? this.CustomBoxColliderOffset.y : 0), 0.0f);
    }

    public virtual bool CollisionDetection {
        get {
            return this._collisionDetection;
        }
        set {
            this._collisionDetection = value;
            this.collider.enabled = GetCorrectColliderEnabledValue();
        }
    }

    public virtual bool PinchDetection {
        get {
            return this._pinchDetection;
        }
        set {
            this._pinchDetection = value;
        }
    }

    public virtual bool ClickThrough {
        get {
            return this._clickThrough;
        }
        set {
            this._clickThrough = value;
        }
    }

    public override bool LayerEnabled {
        get {
            return base.LayerEnabled;
        }
        set {
            base.LayerEnabled = value;
            this.collider.enabled = GetCorrectColliderEnabledValue();
        }
    }

    public override Vector2 LayerComponentCoordOffset {
        get {
            return base.LayerComponentCoordOffset;
        }
        set {
            base.LayerComponentCoordOffset = value;
            this.RefreshColliderCenter();
        }
    }

    public virtual bool CustomizedBoxCollider {
        get {
            return this._customizedBoxCollider;
        }
        set {
            this._customizedBoxCollider = value;
            this.RefreshColliderSize();
            this.RefreshColliderCenter();
        }
    }

    public virtual Vector2 CustomBoxColliderSize {
        get {
            return this._customBoxColliderSize;
        }
        set {
            this._customBoxColliderSize = value;
            this.RefreshColliderSize();
        }
    }

    public virtual Vector2 CustomBoxColliderOffset {
        get {
            return this._customBoxColliderOffset;
        }
        set {
            this._customBoxColliderOffset = value;
            this.RefreshColliderCenter();
        }
    }

    #endregion


    public virtual void OnDrawGizmos() {
        // The gizmo matrix is composed as world position, then object rotation, then the same
        // centre offset RefreshColliderCenter uses; object scale is not applied.
        Matrix4x4 colliderOffsetMatrix = Matrix4x4.TRS(-this.LayerComponentCoordOffset + (CustomizedBoxCollider ? CustomBoxColliderOffset : Vector2.zero), Quaternion.identity, Vector3.one);
        Matrix4x4 objRotMatrix = Matrix4x4.TRS(Vector3.zero, this.transform.rotation, Vector3.one);
        Matrix4x4 transformMatrix = Matrix4x4.TRS(this.transform.position, Quaternion.identity, Vector3.one);

        // A yellow box marks an active collider, and a grey box marks one where collision
        // detection is on but the layer or plane object disables it. Nothing is drawn when
        // collision detection is off.
        if (this.CollisionDetection && GetCorrectColliderEnabledValue()) {
            Vector3 i = Vector3.zero;

            Gizmos.matrix = transformMatrix * objRotMatrix * colliderOffsetMatrix;
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireCube(i, (this.collider as BoxCollider).size);
        }

        if (this.CollisionDetection && !GetCorrectColliderEnabledValue()) {
            Vector3 i = Vector3.zero;

            Gizmos.matrix = transformMatrix * objRotMatrix * colliderOffsetMatrix;
            Gizmos.color = Color.grey;
            Gizmos.DrawWireCube(i, (this.collider as BoxCollider).size);
        }


    }

    protected override void Start() {
        base.Start();

        // The subscription is made only if PinchDetection is set when Start runs; turning it on
        // later does not subscribe.
        if (this.PinchDetection) {
            InputManager.Instance.RightClicked += Input_RightClicked;
            this._rightClickSubscribed = true;
        }
    }

    private void Input_RightClicked() {
        // Right clicks are dropped while mouse input is off, while a dialog is active, or in the
        // MainMenu level; otherwise they arrive as a Pinch click.
        if (!GameVisualisationManager.Instance.MouseInputEnabled) {
            return;
        }

        if (DialogSystemComponentLogic.IsDialogActive_HAX) {
            return;
        }

        if (Application.loadedLevelName == "MainMenu") {
            return;
        }
        this.MouseClick(MouseClickType.Pinch);
    }

    protected override void OnDestroy() {
        if (this._rightClickSubscribed) {
            InputManager.Instance.RightClicked -= Input_RightClicked;
            this._rightClickSubscribed = false;
        }

        base.OnDestroy();
    }

    protected virtual bool GetCorrectColliderEnabledValue() {
        // All three flags must be true; for example, layer and collision on but PlaneObjectEnabled
        // off gives false.
        bool retVal = this.LayerEnabled && this.CollisionDetection;
        if (retVal) {
            return this.PlaneObjectEnabled;
        }
        return retVal;
    }

    public virtual bool CollisionOccured(Vector3 worldPointOfCollision) {
        // The hit point is not used here; any point counts as a hit whenever collision detection
        // is on.
        if (!this.CollisionDetection) {
            return false;
        }
        return true;
    }

    public virtual void MouseClick(MouseClickType type) {
        // Each mouse method wraps the input in a logic event that names this object's logic
        // component and hands the event to that same component.
        MouseClickLogicEvent c = new MouseClickLogicEvent(this.ArchitectureComponentLogic, type);
        this.ArchitectureComponentLogic.NewEvent(c);
    }
    public virtual void MouseEnter() {
        MouseEnterLogicEvent e = new MouseEnterLogicEvent(this.ArchitectureComponentLogic);
        this.ArchitectureComponentLogic.NewEvent(e);
    }
    public virtual void MouseLeave() {
        MouseLeaveLogicEvent e = new MouseLeaveLogicEvent(this.ArchitectureComponentLogic);
        this.ArchitectureComponentLogic.NewEvent(e);
    }
}

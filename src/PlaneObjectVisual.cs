/*
 * Keeps alpha, tint and scale in its own serialized fields, and size, pivot offset and hidden
 * state in PlaneObject. Each change is mirrored to the renderer control whenever one is found. The
 * control is looked up lazily through ObjectControll, and while it is null the setters change only
 * the stored values. Start pushes every stored value once, so values set before a control existed
 * still reach the renderer.
 */
using UnityEngine;

/// <summary>
/// Plane object that is drawn. Alpha, tint colour, scale, size, pivot offset, the hidden state and shader
/// properties are kept here and passed on to its BasePlaneObjectControll, the renderer on a child object.
/// </summary>
[System.Serializable]
public class PlaneObjectVisual : PlaneObject {

    [SerializeField]
    private float _planeObjectAlpha = 1.0f;
    [SerializeField]
    private Color _tintColor = Color.white;
    [SerializeField]
    private Vector2 _planeObjectScale = Vector2.one;

    /// <summary>
    /// Cached after the first successful lookup and not serialized, so it is found again after
    /// loading; while none is found, every access searches again.
    /// </summary>
    private BasePlaneObjectControll _objectControll;

    #region Getter and Setter

    /// <summary>
    /// The renderer control on a child object, or null when the object has none.
    /// </summary>
    public BasePlaneObjectControll ObjectControll {
        get {
            if (_objectControll == null) {
                // GetComponentsInChildren also searches this object itself, and the first
                // component it returns is used.
                BasePlaneObjectControll[] controlls = GetComponentsInChildren<BasePlaneObjectControll>();
                if (controlls.Length > 0) {
                    _objectControll = controlls[0];
                }
            }
            return _objectControll;
        }
    }

    public virtual float PlaneObjectAlpha {
        get {
            return _planeObjectAlpha;
        }
        set {
            _planeObjectAlpha = value;
            if (ObjectControll != null) {
                ObjectControll.NewAlpha(value, LayerSystemCache.NowInScene);
            }
        }
    }

    public virtual Color TintColor {
        get {
            return _tintColor;
        }
        set {
            _tintColor = value;
            if (ObjectControll != null) {
                ObjectControll.NewTintColor(value, LayerSystemCache.NowInScene);
            }
        }
    }

    public virtual Vector2 PlaneObjectScale {
        get {
            return _planeObjectScale;
        }
        set {
            _planeObjectScale = value;
            if (ObjectControll != null) {
                // Size and scale go to the renderer in one call, so changing either one resends
                // the other's current value.
                ObjectControll.NewLayerSize(LayerComponentSize, value);
            }
        }
    }

    public override Vector2 LayerComponentSize {
        get {
            return base.LayerComponentSize;
        }
        set {
            base.LayerComponentSize = value;
            if (ObjectControll != null) {
                ObjectControll.NewLayerSize(base.LayerComponentSize, PlaneObjectScale);
            }
        }
    }

    public override Vector2 LayerComponentCoordOffset {
        get {
            return base.LayerComponentCoordOffset;
        }
        set {
            base.LayerComponentCoordOffset = value;
            if (ObjectControll != null) {
                ObjectControll.NewPivotOffset(base.LayerComponentCoordOffset);
            }
        }
    }

    /// <summary>
    /// The hidden flag itself is stored by the base class; this override only adds the push to the
    /// renderer.
    /// </summary>
    public override bool PlaneObjectHidden {
        get {
            return base.PlaneObjectHidden;
        }
        set {
            base.PlaneObjectHidden = value;
            if (ObjectControll != null) {
                ObjectControll.NewHiddenValue(value);
            }
        }
    }

    #endregion

    /// <summary>
    /// Does nothing when no control is found.
    /// </summary>
    public void SetShaderFloatProperty(string floatPropertyName, float floatValue) {
        if (ObjectControll != null) {
            ObjectControll.SetShaderFloatProperty(floatPropertyName, floatValue, LayerSystemCache.NowInScene);
        }
    }

    public float GetShaderFloatProperty(string floatPropertyName) {
        if (ObjectControll == null) {
            // Without a control the property reads as 0.
            return 0.0f;
        }
        return ObjectControll.GetShaderFloatProperty(floatPropertyName, LayerSystemCache.NowInScene);
    }

    /// <summary>
    /// Runs after the base Start so the stored base values are the ones sent.
    /// </summary>
    protected override void Start() {
        base.Start();

        // The renderer gets the stored values once the object is in the scene.
        if (ObjectControll != null) {
            ObjectControll.NewPivotOffset(LayerComponentCoordOffset);
            ObjectControll.NewLayerSize(LayerComponentSize, PlaneObjectScale);
            ObjectControll.NewAlpha(PlaneObjectAlpha, LayerSystemCache.NowInScene);
            ObjectControll.NewTintColor(TintColor, LayerSystemCache.NowInScene);
            ObjectControll.NewHiddenValue(PlaneObjectHidden);
        }
    }
}

using UnityEngine;

/// <summary>
/// Plane object that shows a part of its texture, given by tiling and offset of the material's "_MainTex".
/// </summary>
[System.Serializable]
public class PlaneTextureObject : PlaneObjectVisual {

    [SerializeField]
    private Vector2 _textureTiling = Vector2.one;
    [SerializeField]
    private Vector2 _textureOffset = Vector2.zero;

    public Vector2 TextureTiling {
        get {
            return _textureTiling;
        }
        set {
            _textureTiling = value;
            if (ObjectControll != null) {
                ObjectControll.renderer.material.SetTextureScale("_MainTex", value);
            }
        }
    }

    public Vector2 TextureOffset {
        get {
            return _textureOffset;
        }
        set {
            _textureOffset = value;
            if (ObjectControll != null) {
                ObjectControll.renderer.material.SetTextureOffset("_MainTex", value);
            }
        }
    }

    protected override void Start() {
        base.Start();

        // The renderer gets the stored tiling and offset once the object is in the scene.
        TextureTiling = TextureTiling;
        TextureOffset = TextureOffset;
    }
}

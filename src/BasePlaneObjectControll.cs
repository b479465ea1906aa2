/*
 * Abstract base for a component that draws a flat plane through its Renderer and sends every
 * material change through one rule: inside a running scene the per-renderer material is edited,
 * while in the editor or outside a scene the shared material is edited. Each property setter and
 * getter first calls SetDefaultMaterial when the chosen material slot is null. It then touches a
 * shader property only if that material has it. Subclasses override the empty hooks (layer size,
 * alpha sampling, hidden state, default material) and may override any setter or getter.
 */
using UnityEngine;

/// <summary>
/// The required Renderer is what every material method below reads through this.renderer, so the
/// component cannot be added without one.
/// </summary>
[RequireComponent(typeof(Renderer ))]
public abstract class BasePlaneObjectControll : MonoBehaviour {

	/// <summary>
	/// Flattens the object along z while keeping the x and y scale set in the editor.
	/// </summary>
	public virtual void Start() {
		this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, 0.01f);
	}

	/// <summary>
	/// The plane is placed at the negated pivot, so a pivot of (3, 2) puts it at local (-3, -2, 0)
	/// and the pivot point lands on the parent's origin.
	/// </summary>
	public virtual void NewPivotOffset(Vector2 newPivotOffset) {
		this.transform.localPosition = new Vector3(-newPivotOffset.x, -newPivotOffset.y, 0);
	}

	/// <summary>
	/// Empty hook; a subclass reacts here to a new layer size and scale.
	/// </summary>
	public virtual void NewLayerSize(Vector2 newSize, Vector2 scale) {

	}

	/// <summary>
	/// The base version reports alpha 0 for every UV; subclasses that sample a texture override it.
	/// </summary>
	public virtual float GetAlphaAtUV(Vector2 uv) {
		return 0.0f;
	}
	
	public virtual void NewHiddenValue(bool value) {
	}

	/// <summary>
	/// Empty in the base; every material method below calls it when its material slot is null, so a
	/// subclass override is where a fallback material gets assigned.
	/// </summary>
	public virtual void SetDefaultMaterial(bool inScene) {
	}

	/// <summary>
	/// The same three-way branch recurs in every material method. In a scene while playing it uses
	/// renderer.material, which in Unity gives this renderer its own material instance so the
	/// change stays on this object. In a scene in the editor, or outside a scene, it writes
	/// sharedMaterial, which edits the material asset every user of it shares. A property name the
	/// shader lacks is skipped without any error.
	/// </summary>
	public virtual void SetShaderColorProperty(string colorPropertyName, Color colorValue, bool inScene) {
		if (inScene) {
			if (Application.isPlaying) {
				// The null check runs before HasProperty so that a subclass default material can
				// be in place before it is read.
				if (this.renderer.material == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.material.HasProperty(colorPropertyName)) {
					this.renderer.material.SetColor(colorPropertyName, colorValue);
				}
			}
			else {
				if (this.renderer.sharedMaterial == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.sharedMaterial.HasProperty(colorPropertyName)) {
					this.renderer.sharedMaterial.SetColor(colorPropertyName, colorValue);
				}
			}
		}
		else {
			if (this.renderer.sharedMaterial == null) {
				SetDefaultMaterial(inScene);
			}
			if (this.renderer.sharedMaterial.HasProperty(colorPropertyName)) {
				this.renderer.sharedMaterial.SetColor(colorPropertyName, colorValue);
			}
		}
	}

	/// <summary>
	/// Same material choice and silent skip of unknown names as SetShaderColorProperty, applied to
	/// float properties.
	/// </summary>
	public virtual void SetShaderFloatProperty(string floatPropertyName, float floatValue, bool inScene) {
		if (inScene) {
			if (Application.isPlaying) {
				if (this.renderer.material == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.material.HasProperty(floatPropertyName)) {
					this.renderer.material.SetFloat(floatPropertyName, floatValue);
				}
			}
			else {
				if (this.renderer.sharedMaterial == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.sharedMaterial.HasProperty(floatPropertyName)) {
					this.renderer.sharedMaterial.SetFloat(floatPropertyName, floatValue);
				}
			}
		}
		else {
			if (this.renderer.sharedMaterial == null) {
				SetDefaultMaterial(inScene);
			}
			if (this.renderer.sharedMaterial.HasProperty(floatPropertyName)) {
				this.renderer.sharedMaterial.SetFloat(floatPropertyName, floatValue);
			}
		}
	}

	/// <summary>
	/// Same pattern for texture properties; the texture is assigned to whichever material slot the
	/// branch picks.
	/// </summary>
	public virtual void SetShaderTextureProperty(string texturePropertyName, Texture textureValue, bool inScene) {
		if (inScene) {
			if (Application.isPlaying) {
				if (this.renderer.material == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.material.HasProperty(texturePropertyName)) {
					this.renderer.material.SetTexture(texturePropertyName, textureValue);
				}
			}
			else {
				if (this.renderer.sharedMaterial == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.sharedMaterial.HasProperty(texturePropertyName)) {
					this.renderer.sharedMaterial.SetTexture(texturePropertyName, textureValue);
				}
			}
		}
		else {
			if (this.renderer.sharedMaterial == null) {
				SetDefaultMaterial(inScene);
			}
			if (this.renderer.sharedMaterial.HasProperty(texturePropertyName)) {
				this.renderer.sharedMaterial.SetTexture(texturePropertyName, textureValue);
			}
		}
	}

	public virtual void SetShaderVectorProperty(string vectorPropertyName, Vector4 vectorValue, bool inScene) {
		if (inScene) {
			if (Application.isPlaying) {
				if (this.renderer.material == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.material.HasProperty(vectorPropertyName)) {
					this.renderer.material.SetVector(vectorPropertyName, vectorValue);
				}
			}
			else {
				if (this.renderer.sharedMaterial == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.sharedMaterial.HasProperty(vectorPropertyName)) {
					this.renderer.sharedMaterial.SetVector(vectorPropertyName, vectorValue);
				}
			}
		}
		else {
			if (this.renderer.sharedMaterial == null) {
				SetDefaultMaterial(inScene);
			}
			if (this.renderer.sharedMaterial.HasProperty(vectorPropertyName)) {
				this.renderer.sharedMaterial.SetVector(vectorPropertyName, vectorValue);
			}
		}
	}

	/// <summary>
	/// Reads with the same material choice as the setters; when the shader lacks the property,
	/// control falls through to Color.white, so a missing property cannot be told apart from a real
	/// white value.
	/// </summary>
	public virtual Color GetShaderColorProperty(string colorPropertyName, bool inScene) {
		if (inScene) {
			if (Application.isPlaying) {
				if (this.renderer.material == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.material.HasProperty(colorPropertyName)) {
					return this.renderer.material.GetColor(colorPropertyName);
				}
			}
			else {
				if (this.renderer.sharedMaterial == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.sharedMaterial.HasProperty(colorPropertyName)) {
					return this.renderer.sharedMaterial.GetColor(colorPropertyName);
				}
			}
		}
		else {
			if (this.renderer.sharedMaterial == null) {
				SetDefaultMaterial(inScene);
			}
			if (this.renderer.sharedMaterial.HasProperty(colorPropertyName)) {
				return this.renderer.sharedMaterial.GetColor(colorPropertyName);
			}
		}
		return Color.white;
	}

	/// <summary>
	/// A missing float property yields 0, in the same way the colour getter yields white.
	/// </summary>
	public virtual float GetShaderFloatProperty(string floatPropertyName, bool inScene) {
		if (inScene) {
			if (Application.isPlaying) {
				if (this.renderer.material == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.material.HasProperty(floatPropertyName)) {
					return this.renderer.material.GetFloat(floatPropertyName);
				}
			}
			else {
				if (this.renderer.sharedMaterial == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.sharedMaterial.HasProperty(floatPropertyName)) {
					return this.renderer.sharedMaterial.GetFloat(floatPropertyName);
				}
			}
		}
		else {
			if (this.renderer.sharedMaterial == null) {
				SetDefaultMaterial(inScene);
			}
			if (this.renderer.sharedMaterial.HasProperty(floatPropertyName)) {
				return this.renderer.sharedMaterial.GetFloat(floatPropertyName);
			}
		}
		return 0.0f;
	}

	public virtual Vector4 GetShaderVectorProperty(string vectorPropertyName, bool inScene) {
		if (inScene) {
			if (Application.isPlaying) {
				if (this.renderer.material == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.material.HasProperty(vectorPropertyName)) {
					return this.renderer.material.GetVector(vectorPropertyName);
				}
			}
			else {
				if (this.renderer.sharedMaterial == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.sharedMaterial.HasProperty(vectorPropertyName)) {
					return this.renderer.sharedMaterial.GetVector(vectorPropertyName);
				}
			}
		}
		else {
			if (this.renderer.sharedMaterial == null) {
				SetDefaultMaterial(inScene);
			}
			if (this.renderer.sharedMaterial.HasProperty(vectorPropertyName)) {
				return this.renderer.sharedMaterial.GetVector(vectorPropertyName);
			}
		}
		return Vector4.zero;
	}

	/// <summary>
	/// Changes only alpha and keeps the current RGB. _Color is tried first and _TintColor only when
	/// _Color is absent; with neither, nothing changes. Example: a current colour of (1, 0.5, 0, 1)
	/// with newAlpha 0.3 becomes (1, 0.5, 0, 0.3).
	/// </summary>
	public virtual void NewAlpha(float newAlpha, bool inScene) {
		if (inScene) {
			if (Application.isPlaying) {
				if (this.renderer.material == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.material.HasProperty("_Color")) {
					Color newCol = this.renderer.material.color;
					this.renderer.material.color = new Color(newCol.r, newCol.g, newCol.b, newAlpha);
				}
				else if (this.renderer.material.HasProperty("_TintColor")) {
					Color newCol = this.renderer.material.GetColor("_TintColor");
					this.renderer.material.SetColor("_TintColor", new Color(newCol.r, newCol.g, newCol.b, newAlpha));
				}
			}
			else {
				if (this.renderer.sharedMaterial == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.sharedMaterial.HasProperty("_Color")) {
					Color newCol = this.renderer.sharedMaterial.color;
					this.renderer.sharedMaterial.color = new Color(newCol.r, newCol.g, newCol.b, newAlpha);
				}
				else if (this.renderer.sharedMaterial.HasProperty("_TintColor")) {
					Color newCol = this.renderer.sharedMaterial.GetColor("_TintColor");
					this.renderer.sharedMaterial.SetColor("_TintColor", new Color(newCol.r, newCol.g, newCol.b, newAlpha));
				}
			}
		}
		else {
			if (this.renderer.sharedMaterial == null) {
				SetDefaultMaterial(inScene);
			}
			if (this.renderer.sharedMaterial.HasProperty("_Color")) {
				Color newCol = this.renderer.sharedMaterial.color;
				this.renderer.sharedMaterial.color = new Color(newCol.r, newCol.g, newCol.b, newAlpha);
			}
			else if (this.renderer.sharedMaterial.HasProperty("_TintColor")) {
				Color newCol = this.renderer.sharedMaterial.GetColor("_TintColor");
				this.renderer.sharedMaterial.SetColor("_TintColor", new Color(newCol.r, newCol.g, newCol.b, newAlpha));
			}
		}
	}
	
	/// <summary>
	/// Mirror of NewAlpha: the RGB of color replaces the current RGB while the material's existing
	/// alpha is kept, so the alpha carried in color is ignored.
	/// </summary>
	public virtual void NewTintColor(Color color, bool inScene) {
		if (inScene) {
			if (Application.isPlaying) {
				if (this.renderer.material == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.material.HasProperty("_Color")) {
					this.renderer.material.color = new Color(color.r, color.g, color.b, this.renderer.material.color.a);
				}
				else if (this.renderer.material.HasProperty("_TintColor")) {
					Color col = this.renderer.material.GetColor("_TintColor");
					this.renderer.material.SetColor("_TintColor", new Color(color.r, color.g, color.b, col.a));
				}
			}
			else {
				if (this.renderer.sharedMaterial == null) {
					SetDefaultMaterial(inScene);
				}
				if (this.renderer.sharedMaterial.HasProperty("_Color")) {
					this.renderer.sharedMaterial.color = new Color(color.r, color.g, color.b, this.renderer.sharedMaterial.color.a);
				}
				else if (this.renderer.sharedMaterial.HasProperty("_TintColor")) {
					Color col = this.renderer.sharedMaterial.GetColor("_TintColor");
					this.renderer.sharedMaterial.SetColor("_TintColor", new Color(color.r, color.g, color.b, col.a));
				}
			}
		}
		else {
			if (this.renderer.sharedMaterial == null) {
				SetDefaultMaterial(inScene);
			}
			if (this.renderer.sharedMaterial.HasProperty("_Color")) {
				this.renderer.sharedMaterial.color = new Color(color.r, color.g, color.b, this.renderer.sharedMaterial.color.a);
			}
			else if (this.renderer.sharedMaterial.HasProperty("_TintColor")) {
				Color col = this.renderer.sharedMaterial.GetColor("_TintColor");
				this.renderer.sharedMaterial.SetColor("_TintColor", new Color(color.r, color.g, color.b, col.a));
			}
		}
	}
	
	/// <summary>
	/// A null material means a reset through SetDefaultMaterial. Otherwise it is assigned to
	/// material while playing in a scene, or to sharedMaterial in the editor or outside a scene,
	/// which is the same slot the property methods read in each case.
	/// </summary>
	public virtual void NewMaterial(Material newMaterial, bool inScene) {
		if (newMaterial == null) {
			SetDefaultMaterial(inScene);
		}
		else if (inScene) {
			if (Application.isPlaying) {
				this.renderer.material = newMaterial;
			}
			else {
				this.renderer.sharedMaterial = newMaterial;
			}
		}
		else {
			this.renderer.sharedMaterial = newMaterial;
		}
	}
}

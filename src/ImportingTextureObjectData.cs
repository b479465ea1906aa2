/*
 * Holds the settings for one texture being imported: names, asset path, placement, visibility,
 * blend mode and selection. The setters enforce simple rules. String setters ignore null or empty
 * values, Alpha is clamped to 0..1, and LayerIndex and Scale cannot go below 0. The two check
 * methods report whether the identifying strings are filled in.
 */
using UnityEngine;

public class ImportingTextureObjectData 
{
	#region Private fields	
	bool _hiddenFlag;
	int _layerIndex;
	
	SupportedBlendModes _blend;
	#endregion
	
	
	#region private String things:)
	string _resourceName = string.Empty;
	string _id = string.Empty;
	string _assetPath = string.Empty;
	#endregion
	
	
	#region Private unity stuff
	Vector2 _coord = Vector2.zero;
	float _alpha = 1;
	float _scale = 1;	
	
	#endregion
	
	
	#region Secondary fields (EXTRA stuff that is nice but not required)
	bool _selected = true;
	
	#endregion
	
	
	#region properties
	public string ResourceName
	{
		get { return _resourceName; }
		// Null or empty assignments are ignored, so once set, the name cannot be cleared again.
		set { if (string.IsNullOrEmpty(value)) return;
			  _resourceName = value;
			}
	}
	
	public string ID
	{
		get { return _id; }
		set { if (string.IsNullOrEmpty(value)) return;
			  _id = value;
			}
	}
	
	public Vector2 Coord
	{
		get { return _coord; }
		set { _coord = value; }
	}
	
	public string AssetPath
	{
		get { return _assetPath; }
		set { if (string.IsNullOrEmpty(value)) return; 
			  _assetPath = value;}
	}
	
	public bool Hide
	{
		get { return _hiddenFlag; }
		set {	_hiddenFlag = value;}
	}
	
	public float Alpha
	{
		get {  return _alpha;}
		set {
				// For example, 1.4 is stored as 1 and -0.2 as 0.
				_alpha = Mathf.Clamp01(value);
			}
	}
	
	public int LayerIndex
	{
		get {  return _layerIndex;}
		set {
				_layerIndex = Mathf.Max(0,value);
			}
	}
	
	public float Scale
	{
		get {  return _scale;}
		set {
				// A negative scale such as -2 is stored as 0.
				_scale = Mathf.Max(0,value);
			}
	}
	
	public bool Selected
	{
		get { return _selected; }
		set { _selected = value; }
	}
	
	public SupportedBlendModes Blend
	{
		get {  return _blend;}
		set {	_blend = value;}
	}
	
	
	#endregion
	#region method
	public bool HasValidResourceNameAndID()
	{
		if (string.IsNullOrEmpty(ResourceName))
			return false;
		if (string.IsNullOrEmpty(ID))
			return false;
		return true;
	}
	
	public bool IsValidAssetPath()
	{
		if (string.IsNullOrEmpty(AssetPath))
			return false;
		return true;
	}
	#endregion
}

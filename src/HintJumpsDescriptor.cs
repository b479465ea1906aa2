using UnityEngine;

/// <summary>
/// Τα στοιχεία που συντελούν στο να δείξει το συγκεκριμένο αντικείμενο το μεταβατικό σημείο.
/// </summary>
[System.Serializable]
public class HintJumpsDescriptor
{
	/// <summary>
	/// Το αναγνωριστικό του συγκεκριμένου αντικειμένου που θα οδηγήσει στην μεταβολή. 
	/// </summary>
	[SerializeField]
	private string _id;

	/// <summary>
	/// Το αντικείμενο που όταν το πατάς οδηγεί σε ενέργεια.
	/// </summary>
	[SerializeField]
	private PlaneObjectVisual _objectToClick;

	/// <summary>
	/// Το όνομα του κλειδού του κείμενου που θα εμφανιστεί πάνω από το αντικείμενο αυτό. 
	/// </summary>
	[SerializeField]
	private string _locationTextKey;

	/// <summary>
	/// Ο κύριος κόμβος του σκηνοκεντρικού γράφου ο οποίος θα εφαρμοστεί στην όλη σκηνή.
	/// </summary>
	[SerializeField]
	private SceneDefinitionGraphNode _mainScreenSceneNode;

	/// <summary>
	/// Το αναγνωριστικό του περιγραφητή.
	/// </summary>
	public string ID
	{
		get{
			return this._id;
		}
		set{
			this._id=value;
		}
	}

	/// <summary>
	/// Το αντικείμενο που όταν το πατάς οδηγεί σε ενέργεια.
	/// </summary>
	public PlaneObjectVisual ObjectToClick
	{
		get{
			return this._objectToClick;
		}
		set{
			this._objectToClick=value;
		}
	}

	/// <summary>
	/// Το όνομα του κλειδού του κείμενου που θα εμφανιστεί πάνω από το αντικείμενο αυτό. 
	/// </summary>
	public string LocationtextKey
	{
		get{
			return this._locationTextKey;
		}
		set{
			this._locationTextKey=value;
		}
	}

	/// <summary>
	/// Ο κύριος κόμβος του σκηνοκεντρικού γράφου ο οποίος θα εφαρμοστεί στην όλη σκηνή.
	/// </summary>
	public SceneDefinitionGraphNode MainScreenSceneNode
	{
		get{
			return this._mainScreenSceneNode;
		}
		set{
			this._mainScreenSceneNode=value;
		}
	}

}

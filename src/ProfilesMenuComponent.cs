/// <summary>
/// Profiles menu; holds the name of the profile the menu has selected.
/// </summary>
public class ProfilesMenuComponent : SimpleGameComponent
{
	private string _selectedProfileName = string.Empty;

	public string SelectedProfileName { get { return _selectedProfileName; } set { _selectedProfileName = value; } }
}

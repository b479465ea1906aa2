/// <summary>
/// Game component that the feature components (minigames, inventory, diary, dialogs) derive from.
/// </summary>
public class SimpleGameComponent : BaseGameComponent {
}

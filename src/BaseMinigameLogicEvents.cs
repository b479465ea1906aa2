/// <summary>
/// Minigame events; a StartNewMinigameEvent sent to minigame logic makes its NewEvent call
/// StartNewMinigameGame.
/// </summary>
public abstract class BaseMinigameEvent : BaseLogicEvent
{
    public BaseMinigameEvent(ArchitectureComponentLogic logic)
        : base(logic)
    { }
} // BaseMinigameEvent

public class StartNewMinigameEvent : BaseMinigameEvent
{
    public StartNewMinigameEvent(ArchitectureComponentLogic logic)
        : base(logic)
    { }
}

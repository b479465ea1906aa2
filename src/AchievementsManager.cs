/*
 * Keeps which achievements are complete. completeHOBWithoutHint is complete once a HOB minigame
 * ended (endHOBMinigame) with no usedHintInMinigame since its startHOBMinigame.
 */
using System.Collections.Generic;

public class AchievementsManager : MonoSingleton<AchievementsManager> {
	private bool _hobMinigameStarted = false;
	private bool _hintUsedInMinigame = false;
	private HashSet<AchievementType> _completeAchievements = new HashSet<AchievementType>();

	public void AchievementEvent(AchievementEventType achievementEvent) {
		switch(achievementEvent) {
			case AchievementEventType.startHOBMinigame:
				_hobMinigameStarted = true;
				_hintUsedInMinigame = false;
				break;
			case AchievementEventType.usedHintInMinigame:
				_hintUsedInMinigame = true;
				break;
			case AchievementEventType.endHOBMinigame:
				if (_hobMinigameStarted && !_hintUsedInMinigame) {
					_completeAchievements.Add(AchievementType.completeHOBWithoutHint);
				}
				_hobMinigameStarted = false;
				break;
		}
	}

	/// <summary>
	/// The manager goes with no level load, so what a level completed is still known in the next.
	/// </summary>
	public override void Init() {
		DontDestroyOnLoad(gameObject);
	}

	public bool AchievementComplete(AchievementType achievement) {
		return _completeAchievements.Contains(achievement);
	}
}

/// <summary>
/// Achievement progress for a run. No achievement rules are in the game's scripts yet, so Reset has nothing to clear.
/// </summary>
public class AchievementManager {
	public static AchievementManager Instance = new AchievementManager();

	public void Reset() {
	}
}

/*
 * Holds one unlock: its name, how many challenges it needs, and the title and description of its
 * notification, all set by the constructor.
 */
using UnityEngine;

public class GameUnlock
{
	public string unlockName;
	public int challengesRequired;
	public string notificationTitle;
	public string notificationDescription;
	
	public GameUnlock(string newUnlockName, int newChallengesRequired, string newNotificationTitle, string newNotificationDescription)
	{
		unlockName = newUnlockName;
		challengesRequired = newChallengesRequired;
		notificationTitle = newNotificationTitle;
		notificationDescription = newNotificationDescription;
	}
}

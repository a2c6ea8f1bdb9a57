using UnityEngine;

/// <summary>
/// The bike's state that the challenges read and set.
/// </summary>
public class bikeState : MonoBehaviour {
	public bool hasCompletedAnyChallengeOrBeatenHighScore = false;
	public bool challengesCheckedThisFrame = false;
	public bool photoShouldBeProcessed = false;
	public int numJumpsThisRun = 0;
}

using UnityEngine;

/// <summary>
/// The level's UI on "UI Root": challenge messages, the boost count and how the run ended.
/// </summary>
public class UIController : MonoBehaviour {
	public UILabel challengeLabel;
	public UILabel boostLabel;
	public bool allChallengesCompletedThisRun = false;

	public void ChallengeTextTweenIn(string text) {
		challengeLabel.text = text;
		challengeLabel.alpha = 0f;
		TweenAlpha.Begin(challengeLabel.gameObject, 0.3f, 1f);
	}

	public void AllChallengesCompletedThisRun() {
		allChallengesCompletedThisRun = true;
	}

	public void NotAllChallengesCompletedThisRun() {
		allChallengesCompletedThisRun = false;
	}

	public void SetHasBoostRacered(int numRacers) {
		boostLabel.text = numRacers.ToString();
	}
}

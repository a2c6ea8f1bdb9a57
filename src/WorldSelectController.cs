/*
 * Drives one world tile on the world select screen. It reads stored prefs to decide whether the
 * world is unlocked. An unlocked tile shows an animated completion percentage and a
 * remaining-challenges line; a locked one shows a grey locked state with the number still needed.
 * On click it records the world in GameManager and fades into the loading scene. Start must call
 * SetWorldUnlocked before SetNumChallengesToUnlock, which reads the flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using I2.Loc;

public class WorldSelectController : MonoBehaviour {
	UILabel progressText;
	UISprite progressBG;
	UILabel bottomText;
	UISprite lockSprite;

	public int world;
	public float numChallengesToUnlockThisWorld;

	bool worldUnlocked = false;
	GameObject fadeOutPanel;
	int numCompletedChallenges;
	bool testModeEnabled = false;
	
	void Start () {
		fadeOutPanel = GameObject.Find ("FadePanel");

		bottomText = transform.Find ("Bottom Text").GetComponent<UILabel>();
		progressText = transform.Find ("World Progress").GetComponent<UILabel> ();
		progressBG = transform.Find ("World Progress BG").GetComponent<UISprite> ();
		lockSprite = transform.Find ("Lock Sprite").GetComponent<UISprite> ();
		
		SetWorldUnlocked ();
		
		numCompletedChallenges = GameManager.Instance.ReturnNumChallengesCompletedForWorld (world);
		SetNumChallengesToUnlock ();
	}

	void SetNumChallengesToUnlock()
	{
		if (worldUnlocked || testModeEnabled) {
			
			StartCoroutine(AnimateProgressText(GameManager.Instance.ReturnPercentageCompletionForWorld(world)));

			if (numCompletedChallenges != 120)
			{
				// Remaining is 120 minus the completed count. With 119 done it is 1 and picks the
				// singular key; otherwise the plural key is used, and {num_challenges} is replaced
				// in either.
				int rawNumOfChals = 120 - numCompletedChallenges;
				string uiString = string.Empty;


				if (rawNumOfChals > 1)
				{
					uiString = I2.Loc.ScriptLocalization.Get("World Select/challenges_remaining");
				}
				else
				{
					uiString = I2.Loc.ScriptLocalization.Get("World Select/challenge_remaining");
				}
				uiString = uiString.Replace("{num_challenges}", (120 - numCompletedChallenges).ToString());
				
				bottomText.text = uiString;
			}
			else if (numCompletedChallenges >= 120) {
				bottomText.text = " " +  I2.Loc.ScriptLocalization.Get ("World Select/all_challenges_complete");
			}
		}
		else {
			
			progressBG.color = GameManager.Instance.uiColors.grey;        // start grey to give illusion of locked

			progressText.enabled = false;
			lockSprite.enabled = true;

			// This local hides the field, so the unlock message counts completed challenges across
			// all worlds; for example, 30 required minus 12 done shows 18.
			int numCompletedChallenges = GameManager.Instance.CalculateNoCompletedChallenges();

			string uiString = I2.Loc.ScriptLocalization.Get("World Select/challenges_to_unlock");
			uiString = uiString.Replace("{num_challenges}", (numChallengesToUnlockThisWorld - numCompletedChallenges).ToString());
			
			bottomText.text = uiString;
		}
	}

	void SetWorldUnlocked()
	{
		// World 1 is always open, worlds 2 to 6 need their unlockWorldN pref equal to 1, and any
		// other number stays locked.
		if (world == 1)
			worldUnlocked = true;

		else if (world == 2 && Prime31.P31Prefs.getInt ("unlockWorld2") == 1)
			worldUnlocked = true;

		else if (world == 3 && Prime31.P31Prefs.getInt ("unlockWorld3") == 1)
			worldUnlocked = true;

		else if (world == 4 && Prime31.P31Prefs.getInt ("unlockWorld4") == 1)
			worldUnlocked = true;

		else if (world == 5 && Prime31.P31Prefs.getInt ("unlockWorld5") == 1)
			worldUnlocked = true;

		else if (world == 6 && Prime31.P31Prefs.getInt ("unlockWorld6") == 1)
			worldUnlocked = true;
	}


	IEnumerator AnimateProgressText(int percentage)
	{
		yield return new WaitForSeconds (0.2f);

		// Counts up in steps of percentage / 50, waiting two fixed updates per step; for 80 the
		// step is 1.6, showing 0, 1, 3, 4, 6 and so on. The assignment after the loop shows the
		// exact value, since the float steps can stop short of it.
		for (float i = 0; i <= percentage;) 
		{
			progressText.text = ((int)i).ToString();
			UpdateBGColor((int)i);
			
			yield return new WaitForFixedUpdate();
			yield return new WaitForFixedUpdate();
			
			i += percentage / 50f;
		}
		progressText.text = percentage.ToString();

		UpdateBGColor (percentage);
	}

	void UpdateBGColor(int progress)
	{
		// Colour bands by progress: below 25 red, below 50 orange, below 75 yellow, below 100
		// green, and 100 or more light blue; 74 gives yellow.
		if (progress < 25) 
		{
			progressBG.color = GameManager.Instance.uiColors.red;
		}
		else if (progress < 50) 
		{
			progressBG.color = GameManager.Instance.uiColors.orange;
		}
		else if (progress < 75)
		{
			progressBG.color = GameManager.Instance.uiColors.yellow;
		}
		else if (progress < 100) 
		{
			progressBG.color = GameManager.Instance.uiColors.green;
		}
		else 
		{
			progressBG.color = GameManager.Instance.uiColors.lightBlue;
		}
	}



	void OnClick() {
		if (worldUnlocked || testModeEnabled) {
			GameManager.Instance.currentWorldNumber = world;
			GameManager.Instance.levelToLoad = "Level Select";

			StartCoroutine("FadeThenLoad");
		}
	}

	/// <summary>
	/// Fades the panel to opaque over 0.1 s and waits the same time before loading the loading
	/// scene.
	/// </summary>
	IEnumerator FadeThenLoad() {
		TweenAlpha.Begin (fadeOutPanel, 0.1f, 1);
		yield return new WaitForSeconds (0.1f);
		SceneManager.LoadScene ("Loading Scene");
	}
}

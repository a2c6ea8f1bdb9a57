/*
 * Wraps Google Play Games sign-in, achievements and leaderboards behind Unity's Social API, and
 * drives the on-screen GPGS button group. The static Initialize must run first: it sets a
 * persisted login preference, activates the platform, signs in if that preference is true, and
 * creates the "GPGS(Clone)" prefab that the static tween methods look up by name. On the first
 * call only, it also starts the NoodleNewsClient session and hooks its audio callbacks. Instance
 * methods sit on the button objects and either act on the signed-in player or start sign-in. The
 * Convert methods turn the game's internal achievement and leaderboard keys into platform IDs
 * before anything is reported.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Prime31;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class GPGSHelper : MonoBehaviour
{
	/// <summary>
	/// Static, so it survives across scenes and instances; it makes the NoodleNews setup in
	/// Initialize happen once even when Initialize runs again.
	/// </summary>
	private static bool isInitialized = false;
	/// <summary>
	/// Only assigned in Start on the object named "GPGS Login"; on every other instance it stays
	/// null and is never read.
	/// </summary>
	private UISprite sprite;
	
	public void Start()
	{
		// Only the login button gets the sprite and the polling coroutine; other objects carrying
		// this component skip both.
		if(name == "GPGS Login")
		{
			sprite = transform.Find("Sprite").gameObject.GetComponentInChildren<UISprite>();			
			// Started by name, so it runs until the object is disabled or destroyed, or until
			// StopCoroutine is called with the same string.
			StartCoroutine("UpdateLogInOut");
		}
	}
	
	/// <summary>
	/// Polls the sign-in state once a second and swaps the icon to match, so a sign-in or sign-out
	/// from any path shows up within about a second.
	/// </summary>
	IEnumerator UpdateLogInOut()
	{
		while (true)
		{
			if(PlayGamesPlatform.Instance.IsAuthenticated())
			{
				sprite.spriteName = "games_controller_white_logout";
			}
			else
			{
				sprite.spriteName = "games_controller_white_login";
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// Needs Initialize to have run first, since it creates the GPGS(Clone) object these four tween
	/// methods find by name.
	/// </summary>
	public static void EnableGPGSButtons()
	{
		TweenTransform tw = GameObject.Find("GPGS(Clone)").GetComponent<TweenTransform>();
		if(tw){
			// Enable and TweenOut run the tween in reverse with no delay, while Disable and
			// TweenIn run it forward after 0.3 seconds.
			tw.delay = 0f;
			tw.PlayReverse();
		}
	}
	
	public static void DisableGPGSButtons()
	{
		TweenTransform tw = GameObject.Find("GPGS(Clone)").GetComponent<TweenTransform>();
		if(tw){
			tw.delay = 0.3f;
			tw.PlayForward();
		}
	}
	
	/// <summary>
	/// TweenIn and TweenOut also replace the prefab's duration and curve, so the caller's curve
	/// stays on the tween for later plays.
	/// </summary>
	public static void TweenInGPGS(AnimationCurve curve)
	{
		TweenTransform tw = GameObject.Find("GPGS(Clone)").GetComponent<TweenTransform>();
		if(tw){			
			tw.delay = 0.3f;
			tw.duration = 0.3f;
			tw.animationCurve = curve;
			tw.PlayForward();
		}
	}
	
	public static void TweenOutGPGS(AnimationCurve curve)
	{
		TweenTransform tw = GameObject.Find("GPGS(Clone)").GetComponent<TweenTransform>();
		if(tw){
			tw.delay = 0f;
			tw.duration = 0.3f;
			tw.animationCurve = curve;
			tw.PlayReverse();
		}
	}
	
	/// <summary>
	/// Reads the persisted preference that Initialize defaults to true and LogInOut flips.
	/// </summary>
	static bool shouldLogin()
	{
		return Prime31.P31Prefs.getBool("GPGSLogin");
	}
	
	public static void Initialize()
	{
		// Writes the default only when the key is absent, so a player who signed out stays signed
		// out on later launches.
		if(!Prime31.P31Prefs.hasKey("GPGSLogin"))
			Prime31.P31Prefs.setBool("GPGSLogin", true);
		
		// The platform must be configured before Activate, and Activate makes it the active Social
		// platform, so the Social calls below go to Google Play Games.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
	    PlayGamesPlatform.InitializeInstance(config);
	    // recommended for debugging:
	    PlayGamesPlatform.DebugLogEnabled = true;
	    // Activate the Google Play Games platform
	    PlayGamesPlatform.Activate();
		
	    // Automatic sign-in happens only when the stored preference allows it; the result is only
	    // logged.
	    if(shouldLogin()){
			// Authenticate
			Social.localUser.Authenticate((bool success) => {
				Debug.Log("success? "+success);				
			});
		}
		
		// Every call creates a new instance of the "GPGS" resource; only the NoodleNews block
		// below is guarded.
		GameObject gpgsButtons = ((GameObject)Instantiate(Resources.Load ("GPGS"), new Vector3(0,0,0), new Quaternion()));
		gpgsButtons.transform.parent = GameObject.Find("6. UI Root (2D)/Camera/Anchor/Main Menu Panel/Menu Buttons").transform;
		// Parks the buttons far off-screen until a tween moves them.
		gpgsButtons.transform.localPosition = new Vector3(-10000,-10000,0);
		// Assigning transform.parent keeps the world scale, so the local scale is reset to 1 to
		// undo the parent's scaling.
		gpgsButtons.transform.localScale = new Vector3(1,1,1);
		
		if(!isInitialized)
		{
			NoodleNewsClient.StartSession("google");
			// Subscribing inside the guard keeps the handlers from stacking up on repeated
			// Initialize calls.
			NoodleNewsClient.OnWillShowCreative += (bool shouldMuteAudio) => {
		        //sound off
				MusicManager.Instance.UpdateAudioPreferences(3);
		    };
		    
		    NoodleNewsClient.OnDidDismissCreative += (bool positiveActionTaken) => {
		  		//sound on
				MusicManager.Instance.UpdateAudioPreferences(1);
			};
			
			NoodleNewsClient.ShowCreative();
			
		    NoodleNewsClient.ShowPushCampaign();
		}
	    // Set on every call, outside the guard, so only the first call ever runs the block above.
	    isInitialized = true;
	}
	
	/// <summary>
	/// Toggles sign-in and saves the choice first, so the next Initialize follows what the player
	/// last picked.
	/// </summary>
	public void LogInOut()
	{
		// Authenticate
		if(PlayGamesPlatform.Instance.IsAuthenticated())
		{
			Debug.Log("sign out please");
			Prime31.P31Prefs.setBool("GPGSLogin", false);
			PlayGamesPlatform.Instance.SignOut();
		}
		else
		{
			Debug.Log ("sign in please");
			Prime31.P31Prefs.setBool("GPGSLogin", true);
			Social.localUser.Authenticate((bool success) => {
				Debug.Log("success? "+success);				
			});
		}
	}
	
	/// <summary>
	/// When not signed in, this and ShowLeaderboards only start sign-in; the player has to tap
	/// again after it succeeds to see the UI.
	/// </summary>
	public void ShowAchievements()
	{
		if(PlayGamesPlatform.Instance.IsAuthenticated())
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			// Authenticate
			Social.localUser.Authenticate((bool success) => {
				Debug.Log("success? "+success);				
			});
		}
	}
	
	public void ShowLeaderboards()
	{
		if(PlayGamesPlatform.Instance.IsAuthenticated())
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			// Authenticate
			Social.localUser.Authenticate((bool success) => {
				Debug.Log("success? "+success);				
			});
		}
	}
	
	/// <summary>
	/// Takes an internal key; an unknown key becomes "error" and is passed to the platform as is.
	/// </summary>
	public static void ShowLeaderboard(string leaderboard)
	{
		if(PlayGamesPlatform.Instance.IsAuthenticated())
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI(ConvertLeaderboardName(leaderboard));
		}
		else
		{
			// Authenticate
			Social.localUser.Authenticate((bool success) => {
				Debug.Log("success? "+success);				
			});
		}
	}
	
	/// <summary>
	/// No sign-in check here; the progress value goes straight to Social.ReportProgress and the
	/// outcome is only logged.
	/// </summary>
	public static void SubmitAchievement(string achievement, float progress)
	{
		Social.ReportProgress(ConvertAchievementName(achievement), progress, (bool success) => {
			Debug.Log("Reporting Achievement:"+achievement+" Progress:"+progress+" Success: "+success);
		});
	}
	
	/// <summary>
	/// Reports without checking sign-in; the key is converted first, so an unknown key reports to
	/// "error".
	/// </summary>
	public static void SubmitLeaderboard(long score, string leaderboard)
	{
		Social.ReportScore(score, ConvertLeaderboardName(leaderboard), (bool success) => {
			Debug.Log("Submitting Leaderboard:"+leaderboard+" Score: "+score+" Success: "+success);
		});
	}
	
	/// <summary>
	/// Maps 16 internal keys to platform achievement IDs, e.g. "pbmx3_thehawk" gives
	/// "YOUR_ACHIEVEMENT_ID_3"; every other input, null included, returns "error" rather than the
	/// input.
	/// </summary>
	public static string ConvertAchievementName(string name)
	{
		string ret = name;
		switch(name)
		{
				case "pbmx3_thelima":
					ret = "YOUR_ACHIEVEMENT_ID_1";
					break;
				case "pbmx3_thepriest":
					ret = "YOUR_ACHIEVEMENT_ID_2";
					break;
				case "pbmx3_thehawk":
					ret = "YOUR_ACHIEVEMENT_ID_3";
					break;
				case "pbmx3_thecrandall":
					ret = "YOUR_ACHIEVEMENT_ID_4";
					break;
				case "pbmx3_therich":
					ret = "YOUR_ACHIEVEMENT_ID_5";
					break;
				case "pbmx3_theellis":
					ret = "YOUR_ACHIEVEMENT_ID_6";
					break;
				case "pbmx3_theenarson":
					ret = "YOUR_ACHIEVEMENT_ID_7";
					break;
				case "pbmx3_thedoyle":
					ret = "YOUR_ACHIEVEMENT_ID_8";
					break;
				case "pbmx3_theyoung":
					ret = "YOUR_ACHIEVEMENT_ID_9";
					break;
				case "pbmx3_theroey":
					ret = "YOUR_ACHIEVEMENT_ID_10";
					break;
				case "pbmx3_theshepherd":
					ret = "YOUR_ACHIEVEMENT_ID_11";
					break;
				case "pbmx3_thebohan":
					ret = "YOUR_ACHIEVEMENT_ID_12";
					break;
				case "pbmx3_thebuitrago":
					ret = "YOUR_ACHIEVEMENT_ID_13";
					break;
				case "pbmx3_thehucker":
					ret = "YOUR_ACHIEVEMENT_ID_14";
					break;
				case "pbmx3_thedugan":
					ret = "YOUR_ACHIEVEMENT_ID_15";
					break;
				case "pbmx3_gold_for_mirra":
					ret = "YOUR_ACHIEVEMENT_ID_16";
					break;
				default:
					ret = "error";
					break;
				
		}
		return ret;
	}
		
	/// <summary>
	/// Maps 60 keys of the form "A_B", with A from 1 to 6 and B from 1 to 10, to platform IDs, e.g.
	/// "3_7" gives "YOUR_LEADERBOARD_ID_3_7"; anything else returns "error".
	/// </summary>
	public static string ConvertLeaderboardName(string name)
	{
		string ret = name;
		switch(name)
		{
				case "1_1":
					ret = "YOUR_LEADERBOARD_ID_1_1";
					break;
				case "1_2":
					ret = "YOUR_LEADERBOARD_ID_1_2";
					break;
				case "1_3":
					ret = "YOUR_LEADERBOARD_ID_1_3";
					break;
				case "1_4":
					ret = "YOUR_LEADERBOARD_ID_1_4";
					break;
				case "1_5":
					ret = "YOUR_LEADERBOARD_ID_1_5";
					break;
				case "1_6":
					ret = "YOUR_LEADERBOARD_ID_1_6";
					break;
				case "1_7":
					ret = "YOUR_LEADERBOARD_ID_1_7";
					break;
				case "1_8":
					ret = "YOUR_LEADERBOARD_ID_1_8";
					break;
				case "1_9":
					ret = "YOUR_LEADERBOARD_ID_1_9";
					break;
				case "1_10":
					ret = "YOUR_LEADERBOARD_ID_1_10";
					break;
				case "2_1":
					ret = "YOUR_LEADERBOARD_ID_2_1";
					break;
				case "2_2":
					ret = "YOUR_LEADERBOARD_ID_2_2";
					break;
				case "2_3":
					ret = "YOUR_LEADERBOARD_ID_2_3";
					break;
				case "2_4":
					ret = "YOUR_LEADERBOARD_ID_2_4";
					break;
				case "2_5":
					ret = "YOUR_LEADERBOARD_ID_2_5";
					break;
				case "2_6":
					ret = "YOUR_LEADERBOARD_ID_2_6";
					break;
				case "2_7":
					ret = "YOUR_LEADERBOARD_ID_2_7";
					break;
				case "2_8":
					ret = "YOUR_LEADERBOARD_ID_2_8";
					break;
				case "2_9":
					ret = "YOUR_LEADERBOARD_ID_2_9";
					break;
				case "2_10":
					ret = "YOUR_LEADERBOARD_ID_2_10";
					break;
				case "3_1":
					ret = "YOUR_LEADERBOARD_ID_3_1";
					break;
				case "3_2":
					ret = "YOUR_LEADERBOARD_ID_3_2";
					break;
				case "3_3":
					ret = "YOUR_LEADERBOARD_ID_3_3";
					break;
				case "3_4":
					ret = "YOUR_LEADERBOARD_ID_3_4";
					break;
				case "3_5":
					ret = "YOUR_LEADERBOARD_ID_3_5";
					break;
				case "3_6":
					ret = "YOUR_LEADERBOARD_ID_3_6";
					break;
				case "3_7":
					ret = "YOUR_LEADERBOARD_ID_3_7";
					break;
				case "3_8":
					ret = "YOUR_LEADERBOARD_ID_3_8";
					break;
				case "3_9":
					ret = "YOUR_LEADERBOARD_ID_3_9";
					break;
				case "3_10":
					ret = "YOUR_LEADERBOARD_ID_3_10";
					break;
				case "4_1":
					ret = "YOUR_LEADERBOARD_ID_4_1";
					break;
				case "4_2":
					ret = "YOUR_LEADERBOARD_ID_4_2";
					break;
				case "4_3":
					ret = "YOUR_LEADERBOARD_ID_4_3";
					break;
				case "4_4":
					ret = "YOUR_LEADERBOARD_ID_4_4";
					break;
				case "4_5":
					ret = "YOUR_LEADERBOARD_ID_4_5";
					break;
				case "4_6":
					ret = "YOUR_LEADERBOARD_ID_4_6";
					break;
				case "4_7":
					ret = "YOUR_LEADERBOARD_ID_4_7";
					break;
				case "4_8":
					ret = "YOUR_LEADERBOARD_ID_4_8";
					break;
				case "4_9":
					ret = "YOUR_LEADERBOARD_ID_4_9";
					break;
				case "4_10":
					ret = "YOUR_LEADERBOARD_ID_4_10";
					break;
				case "5_1":
					ret = "YOUR_LEADERBOARD_ID_5_1";
					break;
				case "5_2":
					ret = "YOUR_LEADERBOARD_ID_5_2";
					break;
				case "5_3":
					ret = "YOUR_LEADERBOARD_ID_5_3";
					break;
				case "5_4":
					ret = "YOUR_LEADERBOARD_ID_5_4";
					break;
				case "5_5":
					ret = "YOUR_LEADERBOARD_ID_5_5";
					break;
				case "5_6":
					ret = "YOUR_LEADERBOARD_ID_5_6";
					break;
				case "5_7":
					ret = "YOUR_LEADERBOARD_ID_5_7";
					break;
				case "5_8":
					ret = "YOUR_LEADERBOARD_ID_5_8";
					break;
				case "5_9":
					ret = "YOUR_LEADERBOARD_ID_5_9";
					break;
				case "5_10":
					ret = "YOUR_LEADERBOARD_ID_5_10";
					break;
				case "6_1":
					ret = "YOUR_LEADERBOARD_ID_6_1";
					break;
				case "6_2":
					ret = "YOUR_LEADERBOARD_ID_6_2";
					break;
				case "6_3":
					ret = "YOUR_LEADERBOARD_ID_6_3";
					break;
				case "6_4":
					ret = "YOUR_LEADERBOARD_ID_6_4";
					break;
				case "6_5":
					ret = "YOUR_LEADERBOARD_ID_6_5";
					break;
				case "6_6":
					ret = "YOUR_LEADERBOARD_ID_6_6";
					break;
				case "6_7":
					ret = "YOUR_LEADERBOARD_ID_6_7";
					break;
				case "6_8":
					ret = "YOUR_LEADERBOARD_ID_6_8";
					break;
				case "6_9":
					ret = "YOUR_LEADERBOARD_ID_6_9";
					break;
				case "6_10":
					ret = "YOUR_LEADERBOARD_ID_6_10";
					break;
				default:
					ret = "error";
					break;
				
		}
		return ret;
	}
}

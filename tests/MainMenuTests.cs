/*
 * Tests the Main Menu scene: the demo rig that plays a recorded run from StreamingAssets, and the
 * recorder that writes the rig to persistentDataPath when Alpha0 is released. It also covers the
 * games-service sign-in kept under the GPGSLogin key of P31Prefs, GPGSHelper's id conversion,
 * reports and button tweens, and the button background and colourway handlers. Time advances only
 * through Engine.Frame, Engine.Run and key releases. LoadMenuPlaying writes its recording before
 * the scene loads and points the animation player at it right after, before any frame runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames;
using Prime31;
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest
{
	static List<Transform> Rig()
	{
		return Find<animationPartsList>("Demo Rig").targetTransforms;
	}

	static UISprite LoginIcon()
	{
		return GameObject.Find("GPGS Login").transform.Find("Sprite").GetComponent<UISprite>();
	}

	/// <summary>Loads the menu to play a recording of every track moving x from 1 to frames, one a frame.</summary>
	static void LoadMenuPlaying(int frames)
	{
		// Layout: three ints (38 tracks, 30, the frame count), then each track's frames in turn,
		// seven shorts a frame. The tests expect the first short, 90·(j+1), to play as x = j+1,
		// and the fourth, 90, as a rotation w of 1.
		using (BinaryWriter file = new BinaryWriter(File.Create(Path.Combine(Application.streamingAssetsPath, "mmAnimData", "test_demo.dat"))))
		{
			file.Write(38);
			file.Write(30);
			file.Write(frames);
			for (int i = 0; i < 38; i++)
				for (int j = 0; j < frames; j++)
					foreach (int value in new[] { 90 * (j + 1), 0, 0, 90, 0, 0, 0 })
						file.Write((short)value);
		}
		Engine.LoadScene("Main Menu");
		Find<animationPlayer>("Demo Rig").fileNames = new[] { "test_demo" };
	}

	[Fact]
	public void DemoPlaysItsRecordingAfterTheDelay()
	{
		LoadMenuPlaying(60);
		Transform bike = Rig()[3];
		// Nothing moves for the first 4.9 seconds; by 5.2 the rig has begun and it keeps moving.
		Engine.Run(4.9f);
		Assert.Equal(0f, bike.localPosition.x);
		Engine.Run(0.3f);
		float x = bike.localPosition.x;
		Assert.True(x >= 1f);
		Engine.Run(0.2f);
		Assert.True(bike.localPosition.x > x);
		Assert.Equal(1f, bike.localRotation.w, 3);

		animationPartsList parts = Find<animationPartsList>("Demo Rig");
		// Turning the parts list off and on calls its OnEnable again, and the rig must still list
		// 38 transforms, not twice as many.
		parts.enabled = false;
		parts.enabled = true;
		Assert.Equal(38, Rig().Count);
		Engine.Run(0.2f);
	}

	[Fact]
	public void DemoFreezesOffTheMainMenuAndSwapsTheRiderBetweenRuns()
	{
		LoadMenuPlaying(30);
		Transform bike = Rig()[3];
		mmController menu = Find<mmController>("6. UI Root (2D)");
		ChangeCharacterAndBikeRandomly swapper = Find<ChangeCharacterAndBikeRandomly>("Demo Rig");
		Engine.Run(5.5f);
		// A menu state off MainMenu, here the value 1, freezes the rig where it is.
		menu.menuState = (mmController.MenuState)1;
		float x = bike.localPosition.x;
		Engine.Run(0.5f);
		Assert.Equal(x, bike.localPosition.x);

		menu.menuState = mmController.MenuState.MainMenu;
		// With a single mesh to pick from, the rider swap between runs must choose it within a
		// second; the position then holds still for the next two seconds.
		Mesh next = new Mesh();
		swapper.characterMeshes = new[] { next };
		Engine.Run(1f);
		Assert.Same(next, swapper.characterRenderer.sharedMesh);
		x = bike.localPosition.x;
		Engine.Run(2f);
		Assert.Equal(x, bike.localPosition.x);
	}

	[Fact]
	public void RecorderWritesTheRigSampledAfterItsDelayWhenZeroIsReleased()
	{
		Engine.LoadScene("Main Menu");
		animationRecorder recorder = GameObject.Find("Demo Rig").AddComponent<animationRecorder>();
		recorder.targetFileName = "test_recording";
		recorder.shouldRecord = true;
		recorder.delayInSecondsBeforeRecording = 0.5f;
		// The rig's second transform gets x equal to the frame number from frame 1 on; releasing
		// Alpha0 after 120 frames writes the file.
		for (int frame = 0; frame < 120; frame++)
		{
			if (frame > 0)
				Rig()[1].localPosition = new Vector3(frame, 0f, 0f);
			Engine.Frame();
		}
		Engine.ReleaseKey(KeyCode.Alpha0);
		Engine.Frame();

		using (BinaryReader file = new BinaryReader(File.OpenRead(Path.Combine(Application.persistentDataPath, "test_recording.dat"))))
		{
			Assert.Equal(38, file.ReadInt32());
			Assert.Equal(30, file.ReadInt32());
			int frames = file.ReadInt32();
			Assert.InRange(frames, 44, 46);
			// Skips track 0 (frames times seven two-byte shorts) and reads track 1's first value,
			// then skips the rest of that frame. With 90 per unit, first/90 near 30 means sampling
			// began about 30 frames in. The step of 180 means samples are two frames apart, so
			// (120 − 30) / 2 gives the 44 to 46 frames expected.
			file.ReadBytes(frames * 14);
			short first = file.ReadInt16();
			file.ReadBytes(12);
			Assert.InRange(first / 90, 29, 32);
			Assert.Equal(first + 180, file.ReadInt16());
		}
	}

	[Fact]
	public void GamesServiceStartsSignedInWithItsButtonsAndAnAdSession()
	{
		// One frame after load the platform is signed in and active for Social, and the GPGS
		// buttons sit under Menu Buttons off screen at x -10000.
		Engine.LoadScene("Main Menu");
		Engine.Frame();
		Assert.True(P31Prefs.getBool("GPGSLogin"));
		Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
		Assert.Same(PlayGamesPlatform.Instance, Social.Active);
		Transform buttons = GameObject.Find("GPGS(Clone)").transform;
		Assert.Equal("Menu Buttons", buttons.parent.name);
		Assert.Equal(-10000f, buttons.localPosition.x);

		float volumeDuringCreative = -1f;
		// Delegates run in the order they were added, so listen, added after the menu's own
		// handler, reads the volume while the creative is shown; ShowCreative then dismisses it at
		// once and the volume is back to 1.
		Action<bool> listen = shouldMute => volumeDuringCreative = AudioListener.volume;
		NoodleNewsClient.OnWillShowCreative += listen;
		NoodleNewsClient.ShowCreative();
		NoodleNewsClient.OnWillShowCreative -= listen;
		Assert.Equal(0f, volumeDuringCreative);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void ASavedSignOutIsKeptAtTheNextStart()
	{
		// A false saved before the load keeps the game signed out and shows the login icon.
		P31Prefs.setBool("GPGSLogin", false);
		Engine.LoadScene("Main Menu");
		Engine.Run(0.1f);
		Assert.False(PlayGamesPlatform.Instance.IsAuthenticated());
		Assert.Equal("games_controller_white_login", LoginIcon().spriteName);
	}

	[Fact]
	public void LoginButtonSignsOutAndInAndItsIconFollowsWithinASecond()
	{
		Engine.LoadScene("Main Menu");
		Engine.Run(0.1f);
		Assert.Equal("games_controller_white_logout", LoginIcon().spriteName);
		GameObject login = GameObject.Find("GPGS Login");

		// LogInOut flips the saved flag and the sign-in at once; the icon is only expected to
		// follow within 1.1 seconds.
		login.SendMessage("LogInOut");
		Assert.False(P31Prefs.getBool("GPGSLogin") || PlayGamesPlatform.Instance.IsAuthenticated());
		Engine.Run(1.1f);
		Assert.Equal("games_controller_white_login", LoginIcon().spriteName);
		login.SendMessage("LogInOut");
		Assert.True(P31Prefs.getBool("GPGSLogin") && PlayGamesPlatform.Instance.IsAuthenticated());
		Engine.Run(1.1f);
		Assert.Equal("games_controller_white_logout", LoginIcon().spriteName);
	}

	[Fact]
	public void ScreensOpenOnceSignedInAndReportsGoUnderServiceIds()
	{
		P31Prefs.setBool("GPGSLogin", false);
		Engine.LoadScene("Main Menu");
		Engine.Frame();
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// Debug.Log writes to Console, so the screens and reports are checked in the captured
		// output; finally restores the console even when an assertion fails.
		Console.SetOut(log);
		try
		{
			GameObject achievements = GameObject.Find("GPGS Achievements");
			// Signed out, the first press only signs in and opens nothing; the second press opens
			// the screen.
			achievements.SendMessage("ShowAchievements");
			Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
			Assert.DoesNotContain("achievements screen", log.ToString());
			achievements.SendMessage("ShowAchievements");
			GameObject.Find("GPGS Leaderboards").SendMessage("ShowLeaderboards");
			GPGSHelper.ShowLeaderboard("2_5");
			GPGSHelper.SubmitAchievement("pbmx3_thehawk", 50f);
			GPGSHelper.SubmitLeaderboard(1200, "1_1");
		}
		finally
		{
			Console.SetOut(console);
		}
		foreach (string line in new[] { "achievements screen", "leaderboards screen", "leaderboard screen YOUR_LEADERBOARD_ID_2_5", "progress YOUR_ACHIEVEMENT_ID_3 50", "score YOUR_LEADERBOARD_ID_1_1 1200", "Score: 1200 Success: True" })
			Assert.Contains(line, log.ToString());
	}

	[Theory]
	[InlineData("pbmx3_gold_for_mirra", "YOUR_ACHIEVEMENT_ID_16", "6_10", "YOUR_LEADERBOARD_ID_6_10")]
	[InlineData("gold_for_mirra", "error", "7_1", "error")]
	public void KeysConvertToServiceIds(string achievement, string achievementId, string level, string leaderboardId)
	{
		// A name without the pbmx3_ prefix and a level of world 7 both give error.
		Assert.Equal(achievementId, GPGSHelper.ConvertAchievementName(achievement));
		Assert.Equal(leaderboardId, GPGSHelper.ConvertLeaderboardName(level));
	}

	[Fact]
	public void GPGSButtonsTweenBetweenShownAndHidden()
	{
		Engine.LoadScene("Main Menu");
		Engine.Frame();
		Transform buttons = GameObject.Find("GPGS(Clone)").transform;

		// Disable holds y at -10000 for the first quarter second, then the buttons settle at -600.
		// Enable brings them to -250. The linear tweens pass between the two ends and land within
		// 0.7 seconds in and 0.35 seconds out.
		GPGSHelper.DisableGPGSButtons();
		Engine.Run(0.25f);
		Assert.Equal(-10000f, buttons.localPosition.y);
		Engine.Run(1.2f);
		Assert.Equal(-600f, buttons.localPosition.y);
		GPGSHelper.EnableGPGSButtons();
		Engine.Run(1.1f);
		Assert.Equal(-250f, buttons.localPosition.y);
		GPGSHelper.TweenInGPGS(AnimationCurve.Linear(0f, 0f, 1f, 1f));
		Engine.Run(0.45f);
		Assert.InRange(buttons.localPosition.y, -599f, -251f);
		Engine.Run(0.25f);
		Assert.Equal(-600f, buttons.localPosition.y);
		GPGSHelper.TweenOutGPGS(AnimationCurve.Linear(0f, 0f, 1f, 1f));
		Engine.Run(0.35f);
		Assert.Equal(-250f, buttons.localPosition.y);
	}

	[Fact]
	public void PressingAButtonSwapsItsBackground()
	{
		Engine.LoadScene("Main Menu");
		GameObject button = GameObject.Find("Play Button");
		UISprite background = button.GetComponent<backgroundSwitch>().backgroundSprite;
		// The handler swaps the background sprite on press and again on release.
		button.SendMessage("OnPress", true);
		Assert.Equal("button_down", background.spriteName);
		button.SendMessage("OnPress", false);
		Assert.Equal("button_up", background.spriteName);
	}

	[Fact]
	public void AColourwayClickColoursTheBikeAndIsSaved()
	{
		Engine.LoadScene("Main Menu");
		Engine.Frame();
		Mesh bike = Find<MeshFilter>("Menu Bike").mesh;

		// Clicking gold recolours vertices 3 and 4 of the bike mesh and saves its name; the stock
		// button's ManualUpdate sets vertex colour 2 and saves stock.
		GameObject.Find("Colorway gold").SendMessage("OnClick");
		Assert.Equal(new Color(0.9f, 0.75f, 0.2f), bike.colors[3]);
		Assert.Equal(new Color(1f, 1f, 1f), bike.colors[4]);
		Assert.Equal("gold", P31Prefs.getString("bikeColorway"));
		Find<bikeColorwayButton>("Colorway stock").ManualUpdate();
		Assert.Equal(new Color(0.8f, 0.1f, 0.1f), bike.colors[2]);
		Assert.Equal("stock", P31Prefs.getString("bikeColorway"));
	}
}

/*
 * Drives the game's scripts without the editor. Main registers every scene builder from Scenes,
 * loads the scene named by the first argument (the main menu when none is given), then hands off
 * to a routine for that scene. Each routine pokes components the way a player or the physics would
 * and prints the state they leave behind. Every routine finds objects by the names and paths
 * Scenes gives them, so renaming one there makes a GameObject.Find here return null. A scene with
 * no routine of its own only gets Engine.Run(1f).
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does Unity's part: loads the scene named on the command line, runs its frames, passes in what a player
/// and the bike's physics do, and prints what the components set.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "Main Menu";
		// Register comes first because the builders are filed with Engine under these scene names,
		// and LoadScene asks for one of them by name.
		Scenes.Register();
		Engine.LoadScene(scene);
		if (scene == "1_1")
			RideLevel();
		else if (scene == "World Select")
			ChooseWorld();
		else if (scene == "Main Menu")
			WatchMenu();
		else
			Engine.Run(1f);
	}

	static void RideLevel()
	{
		// One frame runs before any lookup, so the level's components have had a frame to set
		// themselves up.
		Engine.Frame();
		GameObject bike = GameObject.Find("Bike");
		challengeController challenges = bike.GetComponent<challengeController>();
		UILabel message = GameObject.Find("UI Root").GetComponent<UIController>().challengeLabel;
		// Each check below is followed by show, which prints the challenge label so the message a
		// check left there can be read.
		Action<string> show = what => Console.WriteLine(what + ": " + message.text);

		// Bumps the backflip slot (index 0, TrickID.backflip) in ScoreController's register, so
		// the run's tally agrees with the backflip reported next.
		bike.GetComponent<ScoreController>().trickRegister[(int)TrickID.backflip]++;
		// Level 1-1's first skill challenge is a targetTrick whose target is Target(1), one
		// backflip and no tricks, which this Trick(1) mirrors.
		challenges.CheckTrick(1, SkillChallengeType.targetTrick, Scenes.Trick(1));
		show("backflip");
		// Level 1-1's trick scores are 100, 200, 300 and 400, so 250 passes the first two. Its
		// level scores run from 1000 to 4000, so 4500 is above all four.
		challenges.CheckTrickScore(250f);
		show("trick score 250");
		challenges.CheckLevelScore(4500f);
		show("level score 4500");
		// Three jumps matches _8_numOfJumps = 3 of skill challenge 2.
		bike.GetComponent<bikeState>().numJumpsThisRun = 3;
		challenges.CheckNumJumpsChallengeCompleted();
		Console.WriteLine("3 jumps: skill challenge 2 " + challenges.skillChallenge2Completed);
		// The tier-1 trick is reported twice because skill challenge 3 sets _9_targetTrickNumTimes
		// = 2.
		challenges.CheckTrick(3, SkillChallengeType.doTargetTrickNumTimes, Scenes.Trick(0, TrickID.tier1Trick));
		challenges.CheckTrick(3, SkillChallengeType.doTargetTrickNumTimes, Scenes.Trick(0, TrickID.tier1Trick));
		show("tier 1 trick twice");
		// Finishing the level is what skill challenge 4, completeLevel, asks for.
		challenges.SetLevelCompleted(true);

		GameObject front = GameObject.Find("Bike/Front Wheel"), rear = GameObject.Find("Bike/Rear Wheel");
		// Each pair names the colliders for the front and then the rear wheel. The empty array is
		// a step with no contact, to show what the flags read when nothing touches.
		foreach (string[] contact in new[] { new[] { "Rail", "Ground" }, new[] { "Manual Pad", "Manual Pad" }, new string[0] })
		{
			if (contact.Length > 0)
			{
				// OnTriggerStay is sent directly, as the physics would deliver it, and the
				// FixedStep that follows runs with that contact.
				front.SendMessage("OnTriggerStay", GameObject.Find(contact[0]).GetComponent<Collider>());
				rear.SendMessage("OnTriggerStay", GameObject.Find(contact[1]).GetComponent<Collider>());
			}
			Engine.FixedStep();
			foreach (WheelCollision wheel in new[] { front.GetComponent<WheelCollision>(), rear.GetComponent<WheelCollision>() })
				Console.WriteLine(wheel.name + " on " + (contact.Length > 0 ? string.Join("/", contact) : "nothing") + ": onGround " + wheel.onGround + ", isOverRail " + wheel.isOverRail + ", isOnManualPad " + wheel.isOnManualPad);
		}

		Engine.Run(0.5f);
		// These are what the level's ambientLightController, set up in Scenes with fog on at
		// strength 0.01, leaves in RenderSettings after the run.
		Console.WriteLine("ambient " + RenderSettings.ambientLight + ", fog " + RenderSettings.fog + " " + RenderSettings.fogMode + " " + RenderSettings.fogColor + " density " + RenderSettings.fogDensity);

		GameUnlock unlock = challenges.ChallengeUnlock();
		Console.WriteLine("unlock: " + unlock.unlockName + " (" + unlock.notificationTitle + "), all challenges this run: " + GameObject.Find("UI Root").GetComponent<UIController>().allChallengesCompletedThisRun);
		challenges.SaveCompletedChallenges();
		// Reads back the lvl_1_1 keys that this run's scores and skill challenges should have
		// reached.
		foreach (string key in new[] { "_trickScore1", "_trickScore2", "_trickScore3", "_trickScore4", "_levelScore4", "_skillChallenge1", "_skillChallenge2", "_skillChallenge3", "_skillChallenge4" })
			Console.WriteLine("lvl_1_1" + key + " = " + P31Prefs.getInt("lvl_1_1" + key));
	}

	static void ChooseWorld()
	{
		// The cards are printed only after a run, so each WorldSelectController has had frames to
		// fill its labels, colour and lock.
		Engine.Run(3f);
		for (int world = 1; world <= 6; world++)
		{
			Transform card = GameObject.Find("World " + world).transform;
			Console.WriteLine(card.name + ": \"" + card.Find("Bottom Text").GetComponent<UILabel>().text + "\", progress " + card.Find("World Progress").GetComponent<UILabel>().text
				+ ", colour " + card.Find("World Progress BG").GetComponent<UISprite>().color + ", lock shown " + card.Find("Lock Sprite").GetComponent<UISprite>().enabled);
		}

		// Moves the World Panel's spring target 600 to the left, then prints both backgrounds to
		// show how the background controller reacted.
		GameObject.Find("World Panel").GetComponent<SpringPanel>().target = new Vector3(-600, 0, 0);
		Engine.Run(1f);
		foreach (string name in new[] { "Background Sprite", "Background Sprite 2" })
		{
			UITexture background = GameObject.Find(name).GetComponent<UITexture>();
			Console.WriteLine(name + ": " + (background.mainTexture == null ? "no texture" : background.mainTexture.name) + ", alpha " + background.alpha);
		}

		// World 6 needs 300 completed challenges and World 1 needs none (toUnlock in Scenes), so
		// the two clicks try a locked card and an open one.
		foreach (string card in new[] { "World 6", "World 1" })
		{
			GameObject.Find(card).SendMessage("OnClick");
			Engine.Run(0.5f);
			Console.WriteLine("after a click on " + card + ": scene " + SceneManager.GetActiveScene().name + ", world " + GameManager.Instance.currentWorldNumber);
		}
	}

	static void WatchMenu()
	{
		Engine.Run(1f);
		UISprite loginIcon = GameObject.Find("GPGS Login").transform.Find("Sprite").GetComponent<UISprite>();
		Console.WriteLine("login icon: " + loginIcon.spriteName + ", audio volume " + AudioListener.volume);

		// Index 3 of the rig's targets is taken as the bike. It is printed three times, 2.5 apart,
		// to watch the demo move.
		Transform bike = GameObject.Find("Demo Rig").GetComponent<animationPartsList>().targetTransforms[3];
		for (int i = 0; i < 3; i++)
		{
			Engine.Run(2.5f);
			Console.WriteLine("demo bike at " + bike.localPosition + " " + bike.localRotation);
		}

		GameObject playButton = GameObject.Find("Play Button");
		// Press and release print the sprite in turn; Scenes gives the button upName button_up and
		// downName button_down.
		playButton.SendMessage("OnPress", true);
		Console.WriteLine("pressed: " + playButton.GetComponent<backgroundSwitch>().backgroundSprite.spriteName);
		playButton.SendMessage("OnPress", false);
		Console.WriteLine("released: " + playButton.GetComponent<backgroundSwitch>().backgroundSprite.spriteName);

		GameObject.Find("GPGS Login").SendMessage("LogInOut");
		Engine.Run(1.1f);
		Console.WriteLine("login icon after a click: " + loginIcon.spriteName + ", saved choice " + P31Prefs.getBool("GPGSLogin"));
		GameObject.Find("GPGS Achievements").SendMessage("ShowAchievements");
		GameObject.Find("GPGS Achievements").SendMessage("ShowAchievements");

		// The gold button holds the gold colourway and the bike's BikeColorController. On the
		// 8-vertex Menu Bike, indices 0, 2 and 4 sample the tire, the frame and the seat.
		GameObject.Find("Colorway gold").SendMessage("OnClick");
		Color[] colors = GameObject.Find("Menu Bike").GetComponent<MeshFilter>().mesh.colors;
		Console.WriteLine("gold colourway: tire " + colors[0] + ", frame " + colors[2] + ", seat " + colors[4] + ", saved " + P31Prefs.getString("bikeColorway"));
	}
}

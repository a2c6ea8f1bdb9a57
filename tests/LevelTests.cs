/*
 * Drives the level challenge logic of scene 1_1 through the bike's challengeController and checks
 * the result in three places: the UI's challenge label, flags on the controller and its bikeState,
 * and the values kept in P31Prefs. Each test loads the scene and may swap GameManager's current
 * level for lvl_1_2. It then calls Start, which runs one Engine frame before caching the
 * controller, the level and the UI. A level swapped before Start is the one the controller uses. A
 * challenge rewritten after Start on the cached level is read by the next checks. Shown reads and
 * then clears the label.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;
using static Scenes;

public class LevelTests : SceneTest
{
	/// <summary>
	/// Cached by Start once the scene has run its first frame; each test calls Start again after
	/// its own load.
	/// </summary>
	challengeController challenges;
	LevelChallenge level;
	UIController ui;

	/// <summary>
	/// The frame runs before the references are read, so level is whatever GameManager holds once
	/// the scene has started; a level set between LoadScene and Start is kept, as
	/// LevelStartTakesTheChosenLevel expects.
	/// </summary>
	void Start()
	{
		Engine.Frame();
		challenges = Find<challengeController>("Bike");
		level = GameManager.Instance.currentLevelChallenges;
		ui = Find<UIController>("UI Root");
	}

	/// <summary>
	/// Clearing after each read means an empty result says the steps since the last read showed no
	/// message, as after repeating a tier already reached.
	/// </summary>
	string Shown()
	{
		string text = ui.challengeLabel.text;
		ui.challengeLabel.text = "";
		return text;
	}

	[Fact]
	public void LevelStartFallsBackToTheTestLevelAndLoadsSavedCompletions()
	{
		// Saved before the load so that level start finds challenge 2 done: it must come up both
		// completed and previously completed, while challenge 1, with no key, stays clear.
		P31Prefs.setInt("lvl_1_1_skillChallenge2", 1);
		Engine.LoadScene("1_1");
		// Expected right after the load, before Start runs any frame.
		Assert.Equal(60, Application.targetFrameRate);
		Start();

		Assert.Equal("lvl_1_1", GameManager.Instance.levelIdentifier);
		Assert.Equal(1, GameManager.Instance.currentWorldNumber);
		Assert.Equal(1, level.levelNumber);
		Assert.True(challenges.skillChallenge2Completed && challenges.skillChallenge2PreviouslyCompleted);
		Assert.False(challenges.skillChallenge1Completed || challenges.skillChallenge1PreviouslyCompleted);
	}

	[Fact]
	public void LevelStartTakesTheChosenLevel()
	{
		Engine.LoadScene("1_1");
		// Set between the load and the first frame; with lvl_1_2 the same 301 trick score that
		// gives Gold in lvl_1_1 only reaches Silver.
		GameManager.Instance.currentLevelChallenges = GameManager.Instance.ReturnChallengesForLevel("lvl_1_2");
		GameManager.Instance.levelIdentifier = "lvl_1_2";
		Start();

		challenges.CheckTrickScore(301f);
		Assert.Equal("Silver trick score!", Shown());
		Assert.Equal("lvl_1_2", GameManager.Instance.levelIdentifier);
	}

	[Fact]
	public void ScoreTiersShowTheirMessageOnce()
	{
		Engine.LoadScene("1_1");
		Start();

		// 350 passes Gold and also sets bikeState's flag; the same score again shows nothing,
		// because a tier's message comes only the first time it is passed.
		challenges.CheckTrickScore(350f);
		Assert.Equal("Gold trick score!", Shown());
		Assert.True(Find<bikeState>("Bike").hasCompletedAnyChallengeOrBeatenHighScore);
		challenges.CheckTrickScore(350f);
		Assert.Equal("", Shown());
		challenges.CheckLevelScore(4500f);
		Assert.Equal("Platinum level score!", Shown());
	}

	[Fact]
	public void ScoreThresholdsAreStrictAndAHigherTierMarksTheLowerOnes()
	{
		Engine.LoadScene("1_1");
		Start();

		// 1000 shows nothing and 1001 shows Bronze, so the level score must be above the
		// threshold, not equal to it.
		challenges.CheckLevelScore(1000f);
		Assert.Equal("", Shown());
		challenges.CheckLevelScore(1001f);
		Assert.Equal("Bronze level score!", Shown());
		// In lvl_1_1 a trick score of 301 goes straight to Gold; the later 250 is below what is
		// already reached and shows nothing.
		challenges.CheckTrickScore(301f);
		Assert.Equal("Gold trick score!", Shown());
		challenges.CheckTrickScore(250f);
		Assert.Equal("", Shown());
		challenges.SaveCompletedChallenges();
		// Worked result: Gold set the first three trick score keys but not the fourth, and Bronze
		// only the first level score key, each saved as 1 under the level identifier.
		Assert.Equal(new[] { 1, 1, 1, 0, 1, 0 }, new[] { "_trickScore1", "_trickScore2", "_trickScore3", "_trickScore4", "_levelScore1", "_levelScore2" }.Select(k => P31Prefs.getInt("lvl_1_1" + k)));
	}

	[Fact]
	public void SkillChallengesCompleteWithTheirMessage()
	{
		Engine.LoadScene("1_1");
		Start();

		// The call with Trick(2) leaves challenge 1 open and the one with Trick(1) completes it
		// and shows its message.
		challenges.CheckTrick(1, SkillChallengeType.targetTrick, Trick(2));
		Assert.False(challenges.skillChallenge1Completed);
		challenges.CheckTrick(1, SkillChallengeType.targetTrick, Trick(1));
		Assert.Equal("Skill challenge 1 complete!", Shown());
		// Three jumps this run are enough for challenge 2 of lvl_1_1.
		Find<bikeState>("Bike").numJumpsThisRun = 3;
		challenges.CheckNumJumpsChallengeCompleted();
		Assert.True(challenges.skillChallenge2Completed);
		// Challenge 3 of lvl_1_1 needs the same trick twice: the first call leaves it open and the
		// second completes it.
		challenges.CheckTrick(3, SkillChallengeType.doTargetTrickNumTimes, Trick(0, TrickID.tier1Trick));
		Assert.False(challenges.skillChallenge3Completed);
		challenges.CheckTrick(3, SkillChallengeType.doTargetTrickNumTimes, Trick(0, TrickID.tier1Trick));
		Assert.Equal("Skill challenge 3 complete!", Shown());
		// Completing the level completes challenge 4.
		challenges.SetLevelCompleted(true);
		Assert.True(challenges.skillChallenge4Completed);
	}

	[Fact]
	public void SkillChallengesOfEveryKindCheckTheirTarget()
	{
		Engine.LoadScene("1_1");
		GameManager.Instance.currentLevelChallenges = GameManager.Instance.ReturnChallengesForLevel("lvl_1_2");
		Start();
		// Rewrites challenge 1 of the cached lvl_1_2 data to two tier2 tricks, counted from the
		// score controller's trickRegister indexed by TrickID: a count of 1 fails and 2, equal to
		// numOfTimes, completes.
		level.skillChallenge1.skillChallenge = SkillChallengeType.trickNumTimes;
		level.skillChallenge1._4_trickNumTimesChallenge = new TrickNumTimesChallenge { trickType = TrickID.tier2Trick, numOfTimes = 2 };
		ScoreController score = Find<ScoreController>("Bike");

		score.trickRegister[(int)TrickID.tier2Trick] = 1;
		challenges.CheckTrickNumTimesChallenge(1);
		Assert.False(challenges.skillChallenge1Completed);
		score.trickRegister[(int)TrickID.tier2Trick] = 2;
		challenges.CheckTrickNumTimesChallenge(1);
		Assert.True(challenges.skillChallenge1Completed);

		// In lvl_1_2 a line of 2 tricks is too few for challenge 2 and a line of 4 is enough.
		challenges.CheckNumberOfTricksInLineChallenge(2, 2);
		Assert.False(challenges.skillChallenge2Completed);
		challenges.CheckNumberOfTricksInLineChallenge(2, 4);
		Assert.True(challenges.skillChallenge2Completed);

		// The time target of challenge 3 lies above 1.9 and at most 2; reaching it shows the
		// message.
		challenges.CheckTrickTime(3, 1.9f);
		Assert.False(challenges.skillChallenge3Completed);
		challenges.CheckTrickTime(3, 2f);
		Assert.Equal("Skill challenge 3 complete!", Shown());
	}

	[Fact]
	public void BellPhotographerAndGapGateTheTrick()
	{
		Engine.LoadScene("1_1");
		GameManager.Instance.currentLevelChallenges = GameManager.Instance.ReturnChallengesForLevel("lvl_1_2");
		Start();
		// Challenges 2 and 3 become a photographer and a gap challenge reusing challenge 1's
		// target trick, so Trick(1) is the target for all three.
		level.skillChallenge2 = new SkillChallenge { skillChallenge = SkillChallengeType.impressThePhotographer, _1_targetTrick = level.skillChallenge1._1_targetTrick };
		level.skillChallenge3 = new SkillChallenge { skillChallenge = SkillChallengeType.clearTheGap, _1_targetTrick = level.skillChallenge1._1_targetTrick };

		// Before any bell is rung the target trick does not count.
		challenges.CheckTrick(1, SkillChallengeType.ringTheBell, Trick(1));
		Assert.False(challenges.skillChallenge1Completed);
		challenges.CowBellRung(0);
		// After a ring, a non-target trick comes first, and the target trick that follows still
		// fails; only a fresh ring followed straight by the target trick completes the challenge.
		challenges.CheckTrick(1, SkillChallengeType.ringTheBell, Trick(2));
		challenges.CheckTrick(1, SkillChallengeType.ringTheBell, Trick(1));
		Assert.False(challenges.skillChallenge1Completed);
		challenges.CowBellRung(0);
		challenges.CheckTrick(1, SkillChallengeType.ringTheBell, Trick(1));
		Assert.True(challenges.skillChallenge1Completed);

		// The photographer challenge needs bikeState.photoShouldBeProcessed to be set when the
		// trick is checked.
		challenges.CheckTrick(2, SkillChallengeType.impressThePhotographer, Trick(1));
		Assert.False(challenges.skillChallenge2Completed);
		Find<bikeState>("Bike").photoShouldBeProcessed = true;
		challenges.CheckTrick(2, SkillChallengeType.impressThePhotographer, Trick(1));
		Assert.True(challenges.skillChallenge2Completed);

		// None of these mixes of gap id, cleared and not cleared, ending with a reset of the gap
		// values, leaves challenge 3 complete at the check below.
		challenges.SetGapID(3);
		challenges.CheckTrick(3, SkillChallengeType.clearTheGap, Trick(1));
		challenges.GapCleared();
		challenges.SetGapID(4);
		challenges.CheckTrick(3, SkillChallengeType.clearTheGap, Trick(1));
		challenges.GapNotCleared();
		challenges.CheckTrick(3, SkillChallengeType.clearTheGap, Trick(1));
		challenges.SetGapID(3);
		challenges.ResetGapVals();
		challenges.CheckTrick(3, SkillChallengeType.clearTheGap, Trick(1));
		Assert.False(challenges.skillChallenge3Completed);
		// It completes once the gap is cleared and the trick is then checked under gap id 0.
		challenges.GapCleared();
		challenges.SetGapID(0);
		challenges.CheckTrick(3, SkillChallengeType.clearTheGap, Trick(1));
		Assert.Equal("Skill challenge 3 complete!", Shown());
	}

	[Theory]
	[InlineData(false, false, new[] { TrickID.backflip }, TrickID.tier1Trick, true)]
	[InlineData(false, false, new[] { TrickID.backflip }, TrickID.backflip, false)]
	[InlineData(true, false, new[] { TrickID.tier2Trick }, TrickID.backflip, false)]
	[InlineData(true, false, new[] { TrickID.backflip }, TrickID.tier3Trick, true)]
	[InlineData(true, false, new TrickID[0], TrickID.tier3Trick, false)]
	[InlineData(false, true, new[] { TrickID.backflip }, TrickID.tier1Trick, true)]
	[InlineData(false, true, new[] { TrickID.backflip }, TrickID.tier2Trick, false)]
	public void ScorePointsWithSetTricksFollowsTheListOrTheTier(bool whitelist, bool allT1, TrickID[] list, TrickID done, bool completes)
	{
		Engine.LoadScene("1_1");
		GameManager.Instance.currentLevelChallenges = GameManager.Instance.ReturnChallengesForLevel("lvl_1_2");
		Start();
		ScorePointsWithTheseTricksChallenge rules = level.skillChallenge4._6_scorePointsWithSetTricks;
		rules.selectionIsWhitelist = whitelist;
		rules.allT1TricksAllowed = allT1;
		rules.trickList = list;
		// register is indexed by TrickID and marks only the trick done.
		int[] register = new int[4];
		register[(int)done] = 1;

		// 499 never completes and 500 does when the trick passes the rules. For example, a
		// blacklist of backflip passes a tier1 trick but not a backflip. With allT1TricksAllowed
		// set, a tier2 trick still fails that list, and an empty whitelist passes nothing.
		challenges.CheckScorePointsWithTricksChallenge(4, 499f, register);
		Assert.False(challenges.skillChallenge4Completed);
		challenges.CheckScorePointsWithTricksChallenge(4, 500f, register);
		Assert.Equal(completes, challenges.skillChallenge4Completed);
	}

	[Fact]
	public void BoostCompletesOnTheSecondBoostOfATutorialLevel()
	{
		Engine.LoadScene("1_1");
		Start();
		level.skillChallenge1.skillChallenge = SkillChallengeType.boostInLevel;

		// Each call adds one to the boost label; the challenge completes on the second and sets
		// bikeState's challengesCheckedThisFrame.
		challenges.SetHasRacered();
		Assert.Equal("1", ui.boostLabel.text);
		Assert.False(challenges.skillChallenge1Completed);
		challenges.SetHasRacered();
		Assert.Equal("2", ui.boostLabel.text);
		Assert.True(challenges.skillChallenge1Completed && Find<bikeState>("Bike").challengesCheckedThisFrame);
	}

	[Fact]
	public void TargetTrickNumTimesCompletesTheChallengeWhoseCountIsReached()
	{
		Engine.LoadScene("1_1");
		Start();
		// Challenge 1 is replaced with a count of one, so a single target trick completes it,
		// while challenge 3 of lvl_1_1, which needs two, stays open after one.
		level.skillChallenge1 = new SkillChallenge { skillChallenge = SkillChallengeType.doTargetTrickNumTimes, _1_targetTrick = level.skillChallenge1._1_targetTrick, _9_targetTrickNumTimes = 1 };

		challenges.CheckTrick(1, SkillChallengeType.doTargetTrickNumTimes, Trick(1));
		Assert.True(challenges.skillChallenge1Completed);
		challenges.CheckTrick(3, SkillChallengeType.doTargetTrickNumTimes, Trick(0, TrickID.tier1Trick));
		Assert.False(challenges.skillChallenge3Completed);
	}

	[Fact]
	public void SaveAndResetKeepOnlyWhatWasSaved()
	{
		Engine.LoadScene("1_1");
		Start();
		// Challenge 1 is saved before the level is completed. After Reset only it survives, read
		// back as completed and previously completed, while the unsaved challenge 4 and the jump
		// count are cleared.
		challenges.CheckTrick(1, SkillChallengeType.targetTrick, Trick(1));
		challenges.SaveCompletedChallenges();
		challenges.SetLevelCompleted(true);
		challenges.numJumps = 4;

		challenges.Reset();
		Assert.Equal(1, P31Prefs.getInt("lvl_1_1_skillChallenge1"));
		Assert.True(challenges.skillChallenge1Completed && challenges.skillChallenge1PreviouslyCompleted);
		Assert.False(challenges.skillChallenge4Completed);
		Assert.Equal(0, challenges.numJumps);
	}

	[Fact]
	public void TheTutorialUnlockComesOnceThenTheNextChallengeCountUnlock()
	{
		SaveCompleted(2, 19);
		Engine.LoadScene("1_1");
		Start();
		// Before any unlock is claimed the dummy unlock already names tutorial_1.
		Assert.Equal("tutorial_1", challenges.ReturnDummyUnlock().unlockName);
		challenges.SetLevelCompleted(true);

		// Each ChallengeUnlock call returns and saves one unlock in turn: tutorial_1, then
		// unlockWorld2 with 40 challenges to the next, then an empty name once none is due.
		Assert.Equal("tutorial_1", challenges.ChallengeUnlock().unlockName);
		Assert.Equal(1, P31Prefs.getInt("tutorial_1"));
		GameUnlock unlock = challenges.ChallengeUnlock();
		Assert.Equal("unlockWorld2", unlock.unlockName);
		Assert.Equal(1, P31Prefs.getInt("unlockWorld2"));
		Assert.Equal(40, challenges.numChallengesTilNextUnlock);
		Assert.False(ui.allChallengesCompletedThisRun);
		Assert.Equal("", challenges.ChallengeUnlock().unlockName);
	}

	[Fact]
	public void AllChallengesThisRunNeedsEveryFlagAndOneNew()
	{
		Engine.LoadScene("1_1");
		Start();
		// A level score of 1000 is not above the Bronze threshold, so with every skill challenge
		// and the trick score done the run still misses one flag; 5000 supplies it, and after save
		// and Reset nothing is new, so the flag is off again.
		challenges.SetAllSkillChallengesComplete();
		challenges.CheckTrickScore(1000f);
		challenges.CheckLevelScore(1000f);
		challenges.ChallengeUnlock();
		Assert.False(ui.allChallengesCompletedThisRun);
		challenges.CheckLevelScore(5000f);
		challenges.ChallengeUnlock();
		Assert.True(ui.allChallengesCompletedThisRun);
		challenges.SaveCompletedChallenges();
		challenges.Reset();
		challenges.ChallengeUnlock();
		Assert.False(ui.allChallengesCompletedThisRun);
	}

	[Fact]
	public void CountsAreOfTheSavedChallengesOfWorldsOneToSix()
	{
		// The world 7 key and the key holding 2 add nothing; world 3 counts 120 and reads 100
		// percent, and the total equals that world's count.
		SaveCompleted(3, 121);
		P31Prefs.setInt("lvl_7_1_trickScore1", 1);
		P31Prefs.setInt("lvl_2_1_trickScore1", 2);
		Engine.LoadScene("1_1");
		Assert.Equal(120, GameManager.Instance.ReturnNumChallengesCompletedForWorld(3));
		Assert.Equal(0, GameManager.Instance.ReturnNumChallengesCompletedForWorld(2));
		Assert.Equal(120, GameManager.Instance.CalculateNoCompletedChallenges());
		Assert.Equal(100, GameManager.Instance.ReturnPercentageCompletionForWorld(3));
	}

	[Fact]
	public void WheelsTakeThePreviousStepsContactAndClearWithoutOne()
	{
		Engine.LoadScene("1_1");
		Start();
		GameObject wheel = GameObject.Find("Bike/Front Wheel");
		WheelCollision contact = wheel.GetComponent<WheelCollision>();
		// A contact sent during one fixed step shows up after the next, so each SendMessage is
		// followed by FixedStep before the check.
		Engine.FixedStep();

		wheel.SendMessage("OnTriggerStay", Find<Collider>("Rail"));
		Engine.FixedStep();
		Assert.True(contact.isOverRail && !contact.onGround);
		wheel.SendMessage("OnTriggerStay", Find<Collider>("Manual Pad"));
		Engine.FixedStep();
		Assert.True(contact.onGround && contact.isOnManualPad && !contact.isOverRail);
		// A collider on a fresh object named Default clears both ground and manual pad contact.
		wheel.SendMessage("OnTriggerStay", new GameObject("Default").AddComponent<Collider>());
		Engine.FixedStep();
		Assert.False(contact.onGround || contact.isOnManualPad);
	}

	[Fact]
	public void AmbientLightAndFogFollowTheController()
	{
		Engine.LoadScene("1_1");
		Start();
		ambientLightController light = Find<ambientLightController>("Ambient Light");
		Assert.Equal(light.ambientLightColor, RenderSettings.ambientLight);
		Assert.Equal(FogMode.Exponential, RenderSettings.fogMode);
		Assert.True(RenderSettings.fog);

		// Changes to the controller reach RenderSettings on the next frame.
		light.fogEnabled = false;
		light.fogStrength = 0.05f;
		light.fogColor = new Color(1f, 0f, 0f);
		Engine.Frame();
		Assert.False(RenderSettings.fog);
		Assert.Equal(0.05f, RenderSettings.fogDensity);
		Assert.Equal(light.fogColor, RenderSettings.fogColor);
	}
}

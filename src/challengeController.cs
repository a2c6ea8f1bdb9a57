/*
 * Tracks progress on one level's challenge set during a run and turns it into saved completions
 * and unlock rewards. Start resolves the level's LevelChallenge from GameManager and seeds the
 * in-memory flags from prefs keyed by the level identifier. Gameplay code then calls the Check,
 * Set, bell and gap methods, which flip flags, show localized toasts through UIController and mark
 * bikeState. At the end of a run, ChallengeUnlock counts saved plus newly earned completions and
 * picks at most one unlock, and SaveCompletedChallenges persists the flags. Reset clears run state
 * and reloads the saved flags, so a retry starts from what is already earned.
 */
#define ONLY_MOBILE
#define UNITY_ADS 
using UnityEngine;
using UnityEngine.SceneManagement;
using I2.Loc;
using Prime31;
using System.Collections.Generic;
using System.Linq;

public class challengeController : MonoBehaviour {

    #region global
    /// <summary>
    /// Holds the level's score thresholds and the four skill challenge definitions. Every Check
    /// method reads it, so Start must have set it before any of them runs.
    /// </summary>
    private LevelChallenge currentChallenge;

    private UIController uiController;
    private bikeState bikeState;
    private ScoreController scoreController;

    /// <summary>
    /// The four trick score and four level score flags work as tiers. CheckTrickScore and
    /// CheckLevelScore set a tier together with every lower tier. The flags hold both completions
    /// loaded from prefs and ones earned this run.
    /// </summary>
    private bool levelTrickScore1Completed = false;
    private bool levelTrickScore2Completed = false;
    private bool levelTrickScore3Completed = false;
    private bool levelTrickScore4Completed = false;
    private bool levelScore1Completed = false;
    private bool levelScore2Completed = false;
    private bool levelScore3Completed = false;
    private bool levelScore4Completed = false;

    /// <summary>
    /// These are the current state of the four skill slots, true once saved or earned in this run.
    /// They are public so end-of-run code can read them and SetAllSkillChallengesComplete can force
    /// them.
    /// </summary>
    public bool skillChallenge1Completed = false;
    public bool skillChallenge2Completed = false;
    public bool skillChallenge3Completed = false;
    public bool skillChallenge4Completed = false;
    /// <summary>
    /// These hold the saved state as loaded at Start or Reset, and completions during the run don't
    /// change them. Comparing each with its Completed field shows which challenges were earned just
    /// now. SetHasRacered also uses them to gate tutorial boost challenges.
    /// </summary>
    public bool skillChallenge1PreviouslyCompleted { get; set; }
    public bool skillChallenge2PreviouslyCompleted { get; set; }
    public bool skillChallenge3PreviouslyCompleted { get; set; }
    public bool skillChallenge4PreviouslyCompleted { get; set; }

    /// <summary>
    /// CowBellRung sets this and CheckTrick consumes it for a ringTheBell challenge, so one ring
    /// lets at most one trick through.
    /// </summary>
    private bool cowBellRung = false;
    /// <summary>
    /// GapCleared sets this, and CheckTrick needs it true for clearTheGap challenges. Only Reset
    /// and ResetGapVals clear it.
    /// </summary>
    private bool gapCleared = false;

    public int numJumps = 0; // jumps for challenges 

    /// <summary>
    /// These count matches for doTargetTrickNumTimes challenges, one per skill slot, and are
    /// compared against each slot's _9_targetTrickNumTimes.
    /// </summary>
    private int numTimesTargetTrick1Completed = 0;
    private int numTimesTargetTrick2Completed = 0;
    private int numTimesTargetTrick3Completed = 0;
    private int numTimesTargetTrick4Completed = 0;

    /// <summary>
    /// Counts SetHasRacered calls since the last Reset, including calls that return early. It must
    /// reach 2 before a boost challenge can finish.
    /// </summary>
    private int numRacers = 0;

    /// <summary>
    /// ChallengeUnlock sets this when it grants a counted unlock: the gap in challengesRequired to
    /// the next unlock in the list, or 0 after the last one.
    /// </summary>
    public int numChallengesTilNextUnlock { get; set; }
    
    /// <summary>
    /// 99 is the value that Reset, ResetGapVals and GapNotCleared restore. It equals neither 0 nor
    /// any slot number 1 to 4, so CheckTrick rejects clearTheGap tricks until SetGapID stores
    /// another value.
    /// </summary>
    private int currentGapID = 99;

	// Use this for initialization
	void Start () {
        // This needs a GameObject named "UI Root" with a UIController, and bikeState and
        // ScoreController on this same GameObject.
        uiController = GameObject.Find("UI Root").GetComponent<UIController>();
        this.bikeState = GetComponent<bikeState>();
		scoreController = GetComponent<ScoreController>();


		// When GameManager supplies no challenges, the test world and level build the identifier
		// instead; for example, world 2 and level 3 give "lvl_2_3". That identifier is used to
		// look up the challenges and as the prefix of every saved challenge key.
		currentChallenge = GameManager.Instance.currentLevelChallenges;
		if(currentChallenge == null)
		{
			string levelIdentifier = "lvl_" + GameManager.Instance.targetTestWorld + "_" + GameManager.Instance.targetTestLevel;
			GameManager.Instance.currentLevelChallenges = GameManager.Instance.ReturnChallengesForLevel(levelIdentifier);
			GameManager.Instance.levelIdentifier = levelIdentifier;
			GameManager.Instance.currentWorldNumber = GameManager.Instance.targetTestWorld;
			currentChallenge = GameManager.Instance.currentLevelChallenges;
		}

        // This must run after levelIdentifier is settled, because every prefs key it reads starts
        // with it.
        SetCompletedChallenges();

    }

    public GameUnlock ReturnDummyUnlock() {
        // Returns the first configured unlock, so gameUnlocks must not be empty.
        return GameManager.Instance.gameUnlocks[0];
    }

    /// <summary>
    /// For skin unlocks only 
    /// </summary>
    public void SetAllSkillChallengesComplete() {
        // This only sets the run flags. Nothing reaches prefs until SaveCompletedChallenges runs.
        skillChallenge1Completed = true;
        skillChallenge2Completed = true;
        skillChallenge3Completed = true;
        skillChallenge4Completed = true;
    }

    public GameUnlock ChallengeUnlock() {

        // The count is taken before anything else, so UIController hears whether everything was
        // finished this run even when a tutorial unlock is returned. It must also come before
        // SaveCompletedChallenges, because it adds only flags whose prefs key is still 0.
        int noCompletedChallenges = CalculateNoCompletedChallenges();

        // check for any first time tutorial levels complete
        if(SceneManager.GetActiveScene().name == "1_1" && skillChallenge4Completed && P31Prefs.getInt("tutorial_1", 0) == 0) {
            // The key is set before returning, so later runs of the same scene fall through to the
            // counted unlocks. numChallengesTilNextUnlock is left unchanged on this path.
            // List.Find returns the first unlock whose name contains the key, or the type's
            // default value if none does.
            P31Prefs.setInt("tutorial_1", 1);
            return GameManager.Instance.gameUnlocks.Find(x => x.unlockName.Contains("tutorial_1"));
        }
        else if (SceneManager.GetActiveScene().name == "2_1" && skillChallenge4Completed && P31Prefs.getInt("tutorial_2", 0) == 0) {
            P31Prefs.setInt("tutorial_2", 1);
            return GameManager.Instance.gameUnlocks.Find(x => x.unlockName.Contains("tutorial_2"));
        }
        else if (SceneManager.GetActiveScene().name == "3_1" && skillChallenge4Completed && P31Prefs.getInt("tutorial_3", 0) == 0) {
            P31Prefs.setInt("tutorial_3", 1);
            return GameManager.Instance.gameUnlocks.Find(x => x.unlockName.Contains("tutorial_3"));
        }
        else if (SceneManager.GetActiveScene().name == "4_1" && skillChallenge4Completed && P31Prefs.getInt("tutorial_4", 0) == 0) {
            P31Prefs.setInt("tutorial_4", 1);
            return GameManager.Instance.gameUnlocks.Find(x => x.unlockName.Contains("tutorial_4"));
        }

        // check for challenges complete unlocks
        for (int i = 0; i < GameManager.Instance.gameUnlocks.Count; i++) {
            // Entries are tried in list order, and each call grants only the earliest reachable
            // unlock whose own prefs key is not yet 1. Writing that key before returning keeps the
            // same unlock from coming back on later calls.
            if (noCompletedChallenges >= GameManager.Instance.gameUnlocks[i].challengesRequired &&
                P31Prefs.getInt(GameManager.Instance.gameUnlocks[i].unlockName) != 1) {
                P31Prefs.setInt(GameManager.Instance.gameUnlocks[i].unlockName, 1);
                if(i < GameManager.Instance.gameUnlocks.Count - 1) {
                    // For example, requirements of 5 and then 12 leave 7 after the first unlock is
                    // granted. The last entry has no successor, so it stores 0.
                    numChallengesTilNextUnlock = GameManager.Instance.gameUnlocks[i + 1].challengesRequired - GameManager.Instance.gameUnlocks[i].challengesRequired;
                }
                else {
                    numChallengesTilNextUnlock = 0;
                }
                return GameManager.Instance.gameUnlocks[i];
            }
        }

        // return an empty unlock, so we know to just show the all challenges complete modal
        GameUnlock dummyUnlock = new GameUnlock(string.Empty, 0, string.Empty, string.Empty);
        return dummyUnlock;
    }

    /// <summary>
    /// The total is GameManager's count plus one for each of the twelve flags that is true now
    /// while its saved key is still 0. The method also tells UIController whether all twelve are
    /// complete with at least one of them earned in this run.
    /// </summary>
    private int CalculateNoCompletedChallenges() {
        int noCompletedChallenges = 0;

		// This is the base count. The additions below take only flags not yet written, so a flag
		// already saved is not added again here.
		noCompletedChallenges = GameManager.Instance.CalculateNoCompletedChallenges();

		// add in any that have just been completed
		int levelScore1Saved = P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_levelScore1");
		int levelScore2Saved = P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_levelScore2");
		int levelScore3Saved = P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_levelScore3");
		int levelScore4Saved = P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_levelScore4");

		int trickScore1Saved = P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_trickScore1");
		int trickScore2Saved = P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_trickScore2");
		int trickScore3Saved= P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_trickScore3");
		int trickScore4Saved = P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_trickScore4");

		int skillChallenge1Saved = P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_skillChallenge1");
		int skillChallenge2Saved = P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_skillChallenge2");
		int skillChallenge3Saved= P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_skillChallenge3");
		int skillChallenge4Saved = P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_skillChallenge4");


		int ts1 = 0;
		int ts2 = 0;
		int ts3 = 0;
		int ts4 = 0;

		int ls1 = 0;
		int ls2 = 0;
		int ls3 = 0;
		int ls4 = 0;

		int skc1 = 0;
		int skc2 = 0;
		int skc3 = 0;
		int skc4 = 0;

		// Each ls, ts and skc value is 1 only for a challenge earned this run and not yet saved.
		// For example, levelScore2 earned now with its key at 0 adds 1, while a key of 1 adds 0.
		if(levelScore1Saved == 0 && levelScore1Completed) {
			ls1 = 1;
		}

		if(levelScore2Saved == 0 && levelScore2Completed) {
			ls2 = 1;
		}

		if(levelScore3Saved == 0 && levelScore3Completed) {
			ls3 = 1;
		}

		if(levelScore4Saved == 0 && levelScore4Completed) {
			ls4 = 1;
		}



		if(trickScore1Saved == 0 && levelTrickScore1Completed) {
			ts1 = 1;
		}

		if(trickScore2Saved == 0 && levelTrickScore2Completed) {
			ts2 = 1;
		}

		if(trickScore3Saved == 0 && levelTrickScore3Completed) {
			ts3 = 1;
		}

		if(trickScore4Saved == 0 && levelTrickScore4Completed) {
			ts4 = 1;
		}



		if(skillChallenge1Saved == 0 && skillChallenge1Completed) {
			skc1 = 1;
		}

		if(skillChallenge2Saved == 0 && skillChallenge2Completed) {
			skc2 = 1;
		}

		if(skillChallenge3Saved == 0 && skillChallenge3Completed) {
			skc3 = 1;
		}

		if(skillChallenge4Saved == 0 && skillChallenge4Completed) {
			skc4 = 1;
		}

		noCompletedChallenges = noCompletedChallenges + ls1 + ls2 + ls3 + ls4 + ts1 + ts2 + ts3 + ts4 + skc1 + skc2 + skc3 + skc4;

        // All twelve must be complete and at least one must be new, so a level already fully
        // completed before this run gets the "not all" call.
        if(skillChallenge1Completed && skillChallenge2Completed && skillChallenge3Completed && skillChallenge4Completed && 
            levelScore1Completed && levelScore2Completed && levelScore3Completed && levelScore4Completed &&
            levelTrickScore1Completed && levelTrickScore2Completed && levelTrickScore3Completed && levelTrickScore4Completed &&
            (skc1 == 1 || skc2 == 1 || skc3 == 1 || skc4 == 1 || ls1 == 1 || ls2 == 1 || ls3 == 1 || ls4 == 1 || ts1 == 1 || ts2 == 1 || ts3 == 1 || ts4 == 1)) {

            uiController.AllChallengesCompletedThisRun();
        }
        else {
            uiController.NotAllChallengesCompletedThisRun();

        }

        return noCompletedChallenges;
    }

    /// <summary>
    /// Clears every run flag and counter first, because SetCompletedChallenges only ever sets flags
    /// to true. Without the clearing, a flag earned in an unsaved run would survive the reset.
    /// Saved completions then come back, and AchievementManager is reset too.
    /// </summary>
    public void Reset() {
        levelTrickScore1Completed = false;
        levelTrickScore2Completed = false;
        levelTrickScore3Completed = false;
        levelTrickScore4Completed = false;
        levelScore1Completed = false;
        levelScore2Completed = false;
        levelScore3Completed = false;
        levelScore4Completed = false;

        skillChallenge1Completed = false;
        skillChallenge2Completed = false;
        skillChallenge3Completed = false;
        skillChallenge4Completed = false;
        // The PreviouslyCompleted flags are reloaded below. If SaveCompletedChallenges ran before
        // Reset, this run's completions count as previous on the next attempt.
        skillChallenge1PreviouslyCompleted = false;
        skillChallenge2PreviouslyCompleted = false;
        skillChallenge3PreviouslyCompleted = false;
        skillChallenge4PreviouslyCompleted = false;

        numJumps = 0;

        cowBellRung = false;
        gapCleared = false;
        currentGapID = 99;

        numTimesTargetTrick1Completed = 0;
        numTimesTargetTrick2Completed = 0;
        numTimesTargetTrick3Completed = 0;
        numTimesTargetTrick4Completed = 0;

        numRacers = 0;

        SetCompletedChallenges();
        AchievementManager.Instance.Reset();
    }

    public void ResetGapVals() {
        // Drops the gap ID and the cleared flag between attempts without touching any other
        // challenge progress.
        currentGapID = 99;
        gapCleared = false;
    }

    /// <summary>
    /// Loads the twelve flags and the four PreviouslyCompleted flags from prefs, treating only a
    /// stored 1 as complete. It never sets a flag to false, so callers must clear stale values
    /// first, as Reset does.
    /// </summary>
    private void SetCompletedChallenges() {

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_trickScore1") == 1) {
            levelTrickScore1Completed = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_trickScore2") == 1) {
            levelTrickScore2Completed = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_trickScore3") == 1) {
            levelTrickScore3Completed = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_trickScore4") == 1) {
            levelTrickScore4Completed = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_levelScore1") == 1) {

            levelScore1Completed = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_levelScore2") == 1) {
            levelScore2Completed = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_levelScore3") == 1) {
            levelScore3Completed = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_levelScore4") == 1) {
            levelScore4Completed = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_skillChallenge1") == 1) {
            skillChallenge1Completed = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_skillChallenge2") == 1) {
            skillChallenge2Completed = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_skillChallenge3") == 1) {
            skillChallenge3Completed = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_skillChallenge4") == 1) {
            skillChallenge4Completed = true;
        }


        // store these separately so we know if the challenge has just been completed or not within a run for end level UI
        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_skillChallenge1") == 1) {
            skillChallenge1PreviouslyCompleted = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_skillChallenge2") == 1) {
            skillChallenge2PreviouslyCompleted = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_skillChallenge3") == 1) {
            skillChallenge3PreviouslyCompleted = true;
        }

        if(P31Prefs.getInt(GameManager.Instance.levelIdentifier + "_skillChallenge4") == 1) {
            skillChallenge4PreviouslyCompleted = true;
        }
    }

    /// <summary>
    /// Writes 1 for each completed flag and never writes 0. A later, weaker run therefore cannot
    /// erase a saved completion.
    /// </summary>
    public void SaveCompletedChallenges() {

        if(levelTrickScore1Completed) {
            P31Prefs.setInt(GameManager.Instance.levelIdentifier + "_trickScore1", 1);
        }

        if(levelTrickScore2Completed) {
            P31Prefs.setInt(GameManager.Instance.levelIdentifier + "_trickScore2", 1);
        }

        if(levelTrickScore3Completed) {
            P31Prefs.setInt(GameManager.Instance.levelIdentifier + "_trickScore3", 1);
        }

        if(levelTrickScore4Completed) {
            P31Prefs.setInt(GameManager.Instance.levelIdentifier + "_trickScore4", 1);
        }

        if(levelScore1Completed) {
            P31Prefs.setInt(GameManager.Instance.levelIdentifier + "_levelScore1", 1);
        }

        if(levelScore2Completed) {
            P31Prefs.setInt(GameManager.Instance.levelIdentifier + "_levelScore2", 1);
        }

        if(levelScore3Completed) {
            P31Prefs.setInt(GameManager.Instance.levelIdentifier + "_levelScore3", 1);
        }

        if(levelScore4Completed) {
            P31Prefs.setInt(GameManager.Instance.levelIdentifier + "_levelScore4", 1);
        }

        if(skillChallenge1Completed) {
            P31Prefs.setInt(GameManager.Instance.levelIdentifier + "_skillChallenge1", 1);
        }

        if(skillChallenge2Completed) {
            P31Prefs.setInt(GameManager.Instance.levelIdentifier + "_skillChallenge2", 1);
        }

        if(skillChallenge3Completed) {
            P31Prefs.setInt(GameManager.Instance.levelIdentifier + "_skillChallenge3", 1);
        }

        if(skillChallenge4Completed) {
            P31Prefs.setInt(GameManager.Instance.levelIdentifier + "_skillChallenge4", 1);
        }

    }

    /// <summary>
    /// Awards at most one trick score tier per call, checking from the highest tier down, and the
    /// score must be strictly above the threshold. Take thresholds 100, 200, 300 and 400 with
    /// nothing done: 250 sets tiers 2 and 1 with the silver message. A later 450 then sets tiers 4
    /// and 3 with the platinum message, and 250 again does nothing.
    /// </summary>
    public void CheckTrickScore(float TrickScore) {

        int trickScore1 = currentChallenge.trickScore1;
        int trickScore2 = currentChallenge.trickScore2;
        int trickScore3 = currentChallenge.trickScore3;
        int trickScore4 = currentChallenge.trickScore4;

        if (TrickScore > trickScore4 && !levelTrickScore4Completed) {
            levelTrickScore4Completed = true;
			levelTrickScore3Completed = true;
			levelTrickScore2Completed = true;
			levelTrickScore1Completed = true;
            uiController.ChallengeTextTweenIn(I2.Loc.ScriptLocalization.Get("In Game/platinum_trick_score"));
            // Every completion path in this class sets this bikeState flag, whether or not it
            // shows a toast.
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
        else if (TrickScore > trickScore3 && !levelTrickScore3Completed) {
            levelTrickScore3Completed = true;
			levelTrickScore2Completed = true;
			levelTrickScore1Completed = true;
            uiController.ChallengeTextTweenIn(I2.Loc.ScriptLocalization.Get("In Game/gold_trick_score"));
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
        else if (TrickScore > trickScore2 && !levelTrickScore2Completed) {
            levelTrickScore2Completed = true;
			levelTrickScore1Completed = true;
            uiController.ChallengeTextTweenIn(I2.Loc.ScriptLocalization.Get("In Game/silver_trick_score"));
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
        else if (TrickScore > trickScore1 && !levelTrickScore1Completed) {
            levelTrickScore1Completed = true;
            uiController.ChallengeTextTweenIn(I2.Loc.ScriptLocalization.Get("In Game/bronze_trick_score"));
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
    }

    /// <summary>
    /// Completes every skill slot whose type is completeLevel, shows no toast, and doesn't check
    /// whether the slot was already done.
    /// </summary>
    public void SetLevelCompleted(bool b) {

        if(currentChallenge.skillChallenge1.skillChallenge == SkillChallengeType.completeLevel) {
            skillChallenge1Completed = true;
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }

        if(currentChallenge.skillChallenge2.skillChallenge == SkillChallengeType.completeLevel) {
            skillChallenge2Completed = true;
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }

        if(currentChallenge.skillChallenge3.skillChallenge == SkillChallengeType.completeLevel) {
            skillChallenge3Completed = true;
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }

        if(currentChallenge.skillChallenge4.skillChallenge == SkillChallengeType.completeLevel) {
            skillChallenge4Completed = true;
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
    }

    /// <summary>
    /// This tests equality, so a slot completes only on a call made while numJumpsThisRun exactly
    /// equals _8_numOfJumps. For example, a target of 3 is missed if the count goes from 2 to 4
    /// between calls. No toast is shown.
    /// </summary>
    public void CheckNumJumpsChallengeCompleted() {
        if(currentChallenge.skillChallenge1.skillChallenge == SkillChallengeType.doThisNumberOfJumps && currentChallenge.skillChallenge1._8_numOfJumps == bikeState.numJumpsThisRun) {
            skillChallenge1Completed = true;
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }

        if(currentChallenge.skillChallenge2.skillChallenge == SkillChallengeType.doThisNumberOfJumps && currentChallenge.skillChallenge2._8_numOfJumps == bikeState.numJumpsThisRun) {
            skillChallenge2Completed = true;
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }

        if(currentChallenge.skillChallenge3.skillChallenge == SkillChallengeType.doThisNumberOfJumps && currentChallenge.skillChallenge3._8_numOfJumps == bikeState.numJumpsThisRun) {
            skillChallenge3Completed = true;
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }

        if(currentChallenge.skillChallenge4.skillChallenge == SkillChallengeType.doThisNumberOfJumps && currentChallenge.skillChallenge4._8_numOfJumps == bikeState.numJumpsThisRun) {
            skillChallenge4Completed = true;
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
    }

    /// <summary>
    /// Builds the localization key from the slot number; for example, 2 gives "In
    /// Game/skill_challenge_2_complete". Only the first completion of a slot sets its flag, shows
    /// the toast and marks bikeState. A number outside 1 to 4 does nothing.
    /// </summary>
    private void SetSkillChallengeCompleted(int challengeNum) {

        string s = "In Game/skill_challenge_" + challengeNum + "_complete";

        if (challengeNum == 1 && !skillChallenge1Completed) {
            skillChallenge1Completed = true;
            uiController.ChallengeTextTweenIn(I2.Loc.ScriptLocalization.Get(s));
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
        else if (challengeNum == 2 && !skillChallenge2Completed) {
            skillChallenge2Completed = true;
            uiController.ChallengeTextTweenIn(I2.Loc.ScriptLocalization.Get(s));
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
        else if (challengeNum == 3 && !skillChallenge3Completed) {
            skillChallenge3Completed = true;
            uiController.ChallengeTextTweenIn(I2.Loc.ScriptLocalization.Get(s));
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
        else if (challengeNum == 4 && !skillChallenge4Completed) {
            skillChallenge4Completed = true;
            uiController.ChallengeTextTweenIn(I2.Loc.ScriptLocalization.Get(s));
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
    }

    /// <summary>
    /// Uses the same tier rule as CheckTrickScore, applied to the level score thresholds and the
    /// level score messages.
    /// </summary>
    public void CheckLevelScore(float LevelScore) {

        int levelScore1 = currentChallenge.levelScore1;
        int levelScore2 = currentChallenge.levelScore2;
        int levelScore3 = currentChallenge.levelScore3;
        int levelScore4 = currentChallenge.levelScore4;

        if (LevelScore > levelScore4 && !levelScore4Completed) {
            levelScore4Completed = true;
			levelScore3Completed = true;
			levelScore2Completed = true;
			levelScore1Completed = true;
            uiController.ChallengeTextTweenIn(I2.Loc.ScriptLocalization.Get("In Game/platinum_level_score"));
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
        else if (LevelScore > levelScore3 && !levelScore3Completed) {
            levelScore3Completed = true;
			levelScore2Completed = true;
			levelScore1Completed = true;
            uiController.ChallengeTextTweenIn(I2.Loc.ScriptLocalization.Get("In Game/gold_level_score"));
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
        else if (LevelScore > levelScore2 && !levelScore2Completed) {
            levelScore2Completed = true;
			levelScore1Completed = true;
            uiController.ChallengeTextTweenIn(I2.Loc.ScriptLocalization.Get("In Game/silver_level_score"));
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
        else if (LevelScore > levelScore1 && !levelScore1Completed) {
            levelScore1Completed = true;
            uiController.ChallengeTextTweenIn(I2.Loc.ScriptLocalization.Get("In Game/bronze_level_score"));
            bikeState.hasCompletedAnyChallengeOrBeatenHighScore = true;
        }
    }

    /// <summary>
    /// Compares a performed trick with a slot's target trick, then completes the slot or counts the
    /// match. Gate checks come first. ringTheBell needs a pending ring and consumes it, and
    /// impressThePhotographer needs bikeState.photoShouldBeProcessed. clearTheGap needs a cleared
    /// gap whose stored ID is this slot number or 0.
    /// </summary>
    public void CheckTrick(int skillChallengeNum, SkillChallengeType challengeType, List<TrickSegment> trick1) {
        
        if(challengeType == SkillChallengeType.ringTheBell && cowBellRung == false) {
            return;
        }
        else if(challengeType == SkillChallengeType.ringTheBell && cowBellRung == true) {
            // The ring is consumed before the trick is compared, so a ring followed by a trick
            // that doesn't match is used up.
            cowBellRung = false;
        }
        else if(challengeType == SkillChallengeType.impressThePhotographer && bikeState.photoShouldBeProcessed == false) {
            return;
        }
        else if (challengeType == SkillChallengeType.clearTheGap && gapCleared == false) {
            return;
        }
        else if(challengeType == SkillChallengeType.clearTheGap && currentGapID != skillChallengeNum && currentGapID != 0) {
            return;
        }

        // A slot number outside 1 to 4 leaves this list empty, and only an empty trick1 can match
        // it.
        List<TargetTrickSegment> currentTrick = new List<TargetTrickSegment>();
        if (skillChallengeNum == 1) {
            currentTrick = currentChallenge.skillChallenge1._1_targetTrick;
        }
        else if (skillChallengeNum == 2) {
            currentTrick = currentChallenge.skillChallenge2._1_targetTrick;
        }
        else if (skillChallengeNum == 3) {
            currentTrick = currentChallenge.skillChallenge3._1_targetTrick;
        }
        else if (skillChallengeNum == 4) {
            currentTrick = currentChallenge.skillChallenge4._1_targetTrick;
        }

        // if different sizes, must be different tricks
        if (trick1.Count != currentTrick.Count) {
            return;
        }

        // loop through trick segments
        for (int i = 0; i < trick1.Count; i++) {

            TrickSegment trickSegment = trick1[i];
            TargetTrickSegment targetTrickSegment = currentTrick[i];

            // check for same no. backflips and frontflips
            if (trickSegment.numBackflips != targetTrickSegment.numBackflips) {
                return;
            }

            if (trickSegment.numFrontflips != targetTrickSegment.numFrontflips) {
                return;
            }

            // Now check for spins and 180s, taking in to account that two 180s equal one spin
            if (trickSegment.numSpins + (trickSegment.num180s / 2) != targetTrickSegment.numSpins + (targetTrickSegment.num180s / 2)) {
                return;
            }

            if (trickSegment.numOppoSpins + (trickSegment.numOppo180s / 2) != targetTrickSegment.numOppoSpins + (targetTrickSegment.numOppo180s / 2)) {
                return;
            }

            // then loop through tricks in segment
            if (trickSegment.tricks.Count != targetTrickSegment.tricks.Count) {
                return;
            }

            for (int j = 0; j < trickSegment.tricks.Count; j++) {
                if (trickSegment.tricks[j].id != targetTrickSegment.tricks[j]) {
                    return;
                }
            }

        } // once here we have the same trick 

        // Every other challenge type completes on the first match, while doTargetTrickNumTimes
        // only counts the match for its own slot.
        if(challengeType != SkillChallengeType.doTargetTrickNumTimes) {
            SetSkillChallengeCompleted(skillChallengeNum);
        }
        else {
            if(skillChallengeNum == 1 && challengeType == SkillChallengeType.doTargetTrickNumTimes) {
                numTimesTargetTrick1Completed++;
            }
            else if (skillChallengeNum == 2 && challengeType == SkillChallengeType.doTargetTrickNumTimes) {
                numTimesTargetTrick2Completed++;
            }
            else if (skillChallengeNum == 3 && challengeType == SkillChallengeType.doTargetTrickNumTimes) {
                numTimesTargetTrick3Completed++;
            }
            else if (skillChallengeNum == 4 && challengeType == SkillChallengeType.doTargetTrickNumTimes) {
                numTimesTargetTrick4Completed++;
            }
        }

        // All four counters are rechecked here, not only this slot's. For example, a target of 3
        // completes on the third counted match.
        if (challengeType == SkillChallengeType.doTargetTrickNumTimes) {
            // The "> 0" check stops a target of 0 from completing a challenge.
            if (numTimesTargetTrick1Completed >= currentChallenge.skillChallenge1._9_targetTrickNumTimes && currentChallenge.skillChallenge1._9_targetTrickNumTimes > 0) {
                SetSkillChallengeCompleted(1);
            }

            if (numTimesTargetTrick2Completed >= currentChallenge.skillChallenge2._9_targetTrickNumTimes && currentChallenge.skillChallenge2._9_targetTrickNumTimes > 0) {
                SetSkillChallengeCompleted(2);
            }

            if (numTimesTargetTrick3Completed >= currentChallenge.skillChallenge3._9_targetTrickNumTimes && currentChallenge.skillChallenge3._9_targetTrickNumTimes > 0) {
                SetSkillChallengeCompleted(3);
            }

            if (numTimesTargetTrick4Completed >= currentChallenge.skillChallenge4._9_targetTrickNumTimes && currentChallenge.skillChallenge4._9_targetTrickNumTimes > 0) {
                SetSkillChallengeCompleted(4);
            }
        }
    }

    /// <summary>
    /// Completes a slot once ScoreController reports the slot's trick done at least numOfTimes. If
    /// the slot is already complete or the number is outside 1 to 4, num stays 0 and the test
    /// passes. In that case SetSkillChallengeCompleted changes nothing.
    /// </summary>
    public void CheckTrickNumTimesChallenge(int skillChallengeNum) {
        TrickID trickID = TrickID.backflip;
        int num = 0;

        if(skillChallengeNum == 1 && !skillChallenge1Completed) {
            trickID = currentChallenge.skillChallenge1._4_trickNumTimesChallenge.trickType;
            num = currentChallenge.skillChallenge1._4_trickNumTimesChallenge.numOfTimes;
        }
        else if(skillChallengeNum == 2 && !skillChallenge2Completed) {
            trickID = currentChallenge.skillChallenge2._4_trickNumTimesChallenge.trickType;
            num = currentChallenge.skillChallenge2._4_trickNumTimesChallenge.numOfTimes;
        }
        else if (skillChallengeNum == 3 && !skillChallenge3Completed) {
            trickID = currentChallenge.skillChallenge3._4_trickNumTimesChallenge.trickType;
            num = currentChallenge.skillChallenge3._4_trickNumTimesChallenge.numOfTimes;
        }
        else if (skillChallengeNum == 4 && !skillChallenge4Completed) {
            trickID = currentChallenge.skillChallenge4._4_trickNumTimesChallenge.trickType;
            num = currentChallenge.skillChallenge4._4_trickNumTimesChallenge.numOfTimes;
        }

        int numTimesTrickDone = scoreController.GetNumTimesTrickDone(trickID);

        if (numTimesTrickDone >= num) {
            SetSkillChallengeCompleted(skillChallengeNum);
        }
    }

    /// <summary>
    /// Counts a boost and can finish a boostInLevel challenge. It picks the first uncompleted slot
    /// of that type, and the count rises on every call even when no such slot exists. It goes
    /// further only on a tutorial level. There, slots 2 to 4 also need the slot before them
    /// completed in saved prefs.
    /// </summary>
    public void SetHasRacered() {

        // first check if a boost challenge is currently active
        int skillChallengeNum = 0;
        numRacers++;

        if(currentChallenge.skillChallenge1.skillChallenge == SkillChallengeType.boostInLevel && !skillChallenge1Completed) {
            skillChallengeNum = 1;
        }
        else if (currentChallenge.skillChallenge2.skillChallenge == SkillChallengeType.boostInLevel && !skillChallenge2Completed) {
            skillChallengeNum = 2;
        }
        else if (currentChallenge.skillChallenge3.skillChallenge == SkillChallengeType.boostInLevel && !skillChallenge3Completed) {
            skillChallengeNum = 3;
        }
        else if (currentChallenge.skillChallenge4.skillChallenge == SkillChallengeType.boostInLevel && !skillChallenge4Completed) {
            skillChallengeNum = 4;
        }

        if(skillChallengeNum == 0) {
            return;
        }

        if (GameManager.Instance.isTutorialLevel) {
            if(skillChallengeNum == 2 && !skillChallenge1PreviouslyCompleted) {
                return;
            }
            else if (skillChallengeNum == 3 && !skillChallenge2PreviouslyCompleted) {
                return;
            }
            else if (skillChallengeNum == 4 && !skillChallenge3PreviouslyCompleted) {
                return;
            }
        }
        else {
            return;
        }
        

        uiController.SetHasBoostRacered(numRacers);

        // For example, the first call passes 1 to the UI and stops here, and the second passes 2
        // and completes the slot.
        if(numRacers < 2) {
            return;
        }

        SetSkillChallengeCompleted(skillChallengeNum);
        // This is set only when the slot is completed.
        bikeState.challengesCheckedThisFrame = true;
    }

    /// <summary>
    /// Completes the given slot once numTricks reaches _3_numOfTricksInLine. Slots that are already
    /// complete are skipped.
    /// </summary>
    public void CheckNumberOfTricksInLineChallenge(int skillChallengeNum, int numTricks) {

        if(skillChallengeNum == 1 && !skillChallenge1Completed && numTricks >= currentChallenge.skillChallenge1._3_numOfTricksInLine) {
            SetSkillChallengeCompleted(1);
        }
        else if (skillChallengeNum == 2 && !skillChallenge2Completed && numTricks >= currentChallenge.skillChallenge2._3_numOfTricksInLine) {
            SetSkillChallengeCompleted(2);
        }
        else if (skillChallengeNum == 3 && !skillChallenge3Completed && numTricks >= currentChallenge.skillChallenge3._3_numOfTricksInLine) {
            SetSkillChallengeCompleted(3);
        }
        else if (skillChallengeNum == 4 && !skillChallenge4Completed && numTricks >= currentChallenge.skillChallenge4._3_numOfTricksInLine) {
            SetSkillChallengeCompleted(4);
        }
    }

    /// <summary>
    /// Completes a slot when levelScore reaches its points target and the tricks used obey the
    /// slot's rules; trickRegister holds those uses counted by TrickID. If any tier flag is set,
    /// only the disallowed tiers are checked. Otherwise a blacklist fails on any listed trick that
    /// was used. A whitelist fails on any used trick that is neither listed nor a tier trick.
    /// </summary>
    public void CheckScorePointsWithTricksChallenge(int skillChallengeNum, float levelScore, int[] trickRegister) {

        TrickID[] trickList;
        int points;
        bool selectionIsWhitelist;
        bool allT1TricksAllowed;
        bool allT2TricksAllowed;
        bool allT3TricksAllowed;


        // set up variables depending on skill challenge number
        if(skillChallengeNum == 1 && !skillChallenge1Completed) {
            trickList = currentChallenge.skillChallenge1._6_scorePointsWithSetTricks.trickList;
            points = currentChallenge.skillChallenge1._6_scorePointsWithSetTricks.points;
            selectionIsWhitelist = currentChallenge.skillChallenge1._6_scorePointsWithSetTricks.selectionIsWhitelist;
            allT1TricksAllowed = currentChallenge.skillChallenge1._6_scorePointsWithSetTricks.allT1TricksAllowed;
            allT2TricksAllowed = currentChallenge.skillChallenge1._6_scorePointsWithSetTricks.allT2TricksAllowed;
            allT3TricksAllowed = currentChallenge.skillChallenge1._6_scorePointsWithSetTricks.allT3TricksAllowed;
        }
        else if(skillChallengeNum == 2 && !skillChallenge2Completed) {
            trickList = currentChallenge.skillChallenge2._6_scorePointsWithSetTricks.trickList;
            points = currentChallenge.skillChallenge2._6_scorePointsWithSetTricks.points;
            selectionIsWhitelist = currentChallenge.skillChallenge2._6_scorePointsWithSetTricks.selectionIsWhitelist;
            allT1TricksAllowed = currentChallenge.skillChallenge2._6_scorePointsWithSetTricks.allT1TricksAllowed;
            allT2TricksAllowed = currentChallenge.skillChallenge2._6_scorePointsWithSetTricks.allT2TricksAllowed;
            allT3TricksAllowed = currentChallenge.skillChallenge2._6_scorePointsWithSetTricks.allT3TricksAllowed;
        }
        else if (skillChallengeNum == 3 && !skillChallenge3Completed) {
            trickList = currentChallenge.skillChallenge3._6_scorePointsWithSetTricks.trickList;
            points = currentChallenge.skillChallenge3._6_scorePointsWithSetTricks.points;
            selectionIsWhitelist = currentChallenge.skillChallenge3._6_scorePointsWithSetTricks.selectionIsWhitelist;
            allT1TricksAllowed = currentChallenge.skillChallenge3._6_scorePointsWithSetTricks.allT1TricksAllowed;
            allT2TricksAllowed = currentChallenge.skillChallenge3._6_scorePointsWithSetTricks.allT2TricksAllowed;
            allT3TricksAllowed = currentChallenge.skillChallenge3._6_scorePointsWithSetTricks.allT3TricksAllowed;
        }
        else if (skillChallengeNum == 4 && !skillChallenge4Completed) {
            trickList = currentChallenge.skillChallenge4._6_scorePointsWithSetTricks.trickList;
            points = currentChallenge.skillChallenge4._6_scorePointsWithSetTricks.points;
            selectionIsWhitelist = currentChallenge.skillChallenge4._6_scorePointsWithSetTricks.selectionIsWhitelist;
            allT1TricksAllowed = currentChallenge.skillChallenge4._6_scorePointsWithSetTricks.allT1TricksAllowed;
            allT2TricksAllowed = currentChallenge.skillChallenge4._6_scorePointsWithSetTricks.allT2TricksAllowed;
            allT3TricksAllowed = currentChallenge.skillChallenge4._6_scorePointsWithSetTricks.allT3TricksAllowed;
        }
        else {
            return;
        }


        // check for points first, no point checking tricks if this hasn't been reached
        if(levelScore < points) {
            return;
        }

        bool isOK = true;

        // allow all tricks of certain tier is set to true
        if(allT1TricksAllowed || allT2TricksAllowed || allT3TricksAllowed) {
            isOK = true;
            if(allT1TricksAllowed == false && trickRegister[(int)TrickID.tier1Trick] > 0) {
                isOK = false;
            }

            if (allT2TricksAllowed == false && trickRegister[(int)TrickID.tier2Trick] > 0) {
                isOK = false;
            }

            if (allT3TricksAllowed == false && trickRegister[(int)TrickID.tier3Trick] > 0) {
                isOK = false;
            }
        }

        // check for any illegal tricks based on selection
        else if (selectionIsWhitelist == false) {

            for (int i = 0; i < trickList.Length; i++) {
                if (trickRegister[(int)trickList[i]] > 0) {
                    isOK = false;
                    break;
                }
            }
        }
        else if(selectionIsWhitelist == true) {
            isOK = true;
            // trickRegister is indexed by TrickID, so i is a trick ID. The tier exemption sits
            // inside the inner loop. With an empty trickList, every used trick fails, tier tricks
            // included.
            for (int i = 0; i < trickRegister.Length; i++) {
                if(trickRegister[i] != 0) {
                    // check if this trick is okay
                    bool currentTrickExistsInChallenge = false;
                    for (int j = 0; j < trickList.Length; j++) {
                        if ((int)trickList[j] == i || i == (int)TrickID.tier1Trick || i == (int)TrickID.tier2Trick || i == (int)TrickID.tier3Trick) {
                            currentTrickExistsInChallenge = true;
                        }
                    }

                    if (currentTrickExistsInChallenge == false) {
                        // This returns at once instead of setting isOK, so the check ends at the
                        // first trick that is not allowed.
                        return;
                    }
                    
                }
            }
        }

        if(isOK) {
            SetSkillChallengeCompleted(skillChallengeNum);
        }
    }

    /// <summary>
    /// Completes the given slot when the trick lasted at least timeLengthInSeconds; for example,
    /// 2.5 passes a target of 2.5.
    /// </summary>
    public void CheckTrickTime(int skillChallengeNum, float time) {
        if (skillChallengeNum == 1 && !skillChallenge1Completed && time >= currentChallenge.skillChallenge1._5_trickTimeChallenge.timeLengthInSeconds) {
            SetSkillChallengeCompleted(1);
        }
        else if (skillChallengeNum == 2 && !skillChallenge2Completed && time >= currentChallenge.skillChallenge2._5_trickTimeChallenge.timeLengthInSeconds) {
            SetSkillChallengeCompleted(2);
        }
        else if (skillChallengeNum == 3 && !skillChallenge3Completed && time >= currentChallenge.skillChallenge3._5_trickTimeChallenge.timeLengthInSeconds) {
            SetSkillChallengeCompleted(3);
        }
        else if (skillChallengeNum == 4 && !skillChallenge4Completed && time >= currentChallenge.skillChallenge4._5_trickTimeChallenge.timeLengthInSeconds) {
            SetSkillChallengeCompleted(4);
        }
    }

    public void CowBellRung(int layerNum) {
        // Stores a pending ring for the ringTheBell gate in CheckTrick, and every layer number has
        // the same effect.
        cowBellRung = true;
    }

    public void SetGapID(int gapID) {
        // CheckTrick accepts clearTheGap for slot n only while this holds n or 0.
        currentGapID = gapID;
    }

    public void GapNotCleared() {
        // Restores the ID to 99 but leaves gapCleared as it is, so clearTheGap checks fail until
        // SetGapID runs again.
        currentGapID = 99;
    }

    public void GapCleared() {
        // This stays true until Reset or ResetGapVals. CheckTrick also needs a matching gap ID.
        gapCleared = true;
    }
#endregion

}

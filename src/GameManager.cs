using UnityEngine;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Kept across scenes: every level's challenges, the chosen level and world, the unlocks and the
/// counts of saved challenge completions.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager Instance;

	public List<LevelChallenge> levelChallenges;
	[System.NonSerialized]
	public LevelChallenge currentLevelChallenges;

	public int targetTestWorld = 1;
	public int targetTestLevel = 1;
	public string levelIdentifier;
	public int currentWorldNumber;
	public string levelToLoad;
	public bool isTutorialLevel;
	public UIColors uiColors;

	/// <summary>
	/// The tutorial unlocks come first, with a requirement no count reaches, so only ChallengeUnlock's
	/// tutorial checks hand them out; the world unlocks follow in ascending order.
	/// </summary>
	[System.NonSerialized]
	public List<GameUnlock> gameUnlocks;

	static readonly string[] challengeKeys = {
		"_trickScore1", "_trickScore2", "_trickScore3", "_trickScore4",
		"_levelScore1", "_levelScore2", "_levelScore3", "_levelScore4",
		"_skillChallenge1", "_skillChallenge2", "_skillChallenge3", "_skillChallenge4"
	};

	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		Application.targetFrameRate = 60;

		gameUnlocks = new List<GameUnlock>();
		for (int i = 1; i <= 4; i++) {
			gameUnlocks.Add(new GameUnlock("tutorial_" + i, int.MaxValue, "Tutorial " + i + " complete", "You finished the world " + i + " tutorial."));
		}
		int[] worldRequirements = { 20, 60, 120, 200, 300 };
		for (int i = 0; i < worldRequirements.Length; i++) {
			gameUnlocks.Add(new GameUnlock("unlockWorld" + (i + 2), worldRequirements[i], "World " + (i + 2) + " unlocked", "Complete " + worldRequirements[i] + " challenges to ride world " + (i + 2) + "."));
		}
	}

	/// <summary>
	/// Takes a level identifier such as "lvl_2_3"; null when no level has those numbers.
	/// </summary>
	public LevelChallenge ReturnChallengesForLevel(string levelIdentifier) {
		string[] parts = levelIdentifier.Split('_');
		int world = int.Parse(parts[1]);
		int level = int.Parse(parts[2]);
		return levelChallenges.Find(x => x.levelWorld == world && x.levelNumber == level);
	}

	public int CalculateNoCompletedChallenges() {
		int total = 0;
		for (int world = 1; world <= 6; world++) {
			total += ReturnNumChallengesCompletedForWorld(world);
		}
		return total;
	}

	/// <summary>
	/// Counts the saved completions of a world's 10 levels, 12 challenges each.
	/// </summary>
	public int ReturnNumChallengesCompletedForWorld(int world) {
		int total = 0;
		for (int level = 1; level <= 10; level++) {
			foreach (string key in challengeKeys) {
				if (P31Prefs.getInt("lvl_" + world + "_" + level + key) == 1) {
					total++;
				}
			}
		}
		return total;
	}

	/// <summary>
	/// The world's completed challenges as a whole percentage of its 120.
	/// </summary>
	public int ReturnPercentageCompletionForWorld(int world) {
		return ReturnNumChallengesCompletedForWorld(world) * 100 / 120;
	}
}

/*
 * Serializable data for one level: its name and file name, a world and level number that both
 * default to 1, four trick scores, four level scores and four skill challenges.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LevelChallenge
{
	public string levelName = string.Empty;
	public string levelFileName = string.Empty;
	
	public int levelWorld = 1;
	public int levelNumber = 1;
	
	public int trickScore1;
	public int trickScore2;
	public int trickScore3;
	public int trickScore4;
	
	public int levelScore1;
	public int levelScore2;
	public int levelScore3;
	public int levelScore4;
	
	public SkillChallenge skillChallenge1;
	public SkillChallenge skillChallenge2;
	public SkillChallenge skillChallenge3;
	public SkillChallenge skillChallenge4;
}

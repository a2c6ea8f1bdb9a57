/*
 * Serializable description of one skill challenge: skillChallenge selects the kind and
 * skillChallengeText holds its text, while the fields prefixed _1_ to _9_ hold settings; there is
 * no _2_ field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SkillChallenge
{
	public SkillChallengeType skillChallenge;
	public string skillChallengeText;
	
	/// <summary>
	/// Adds a 10-pixel gap in the Unity inspector above the settings fields.
	/// </summary>
	[Space(10)]
	public List<TargetTrickSegment> _1_targetTrick;
	
	public float _3_numOfTricksInLine;
	
	public TrickNumTimesChallenge _4_trickNumTimesChallenge;

	public TrickForTimeChallenge _5_trickTimeChallenge;
	
	public ScorePointsWithTheseTricksChallenge _6_scorePointsWithSetTricks;
	
	public PlayerPart _7_ringTheBellChallenge;
		
	public int _8_numOfJumps;
	
	public int _9_targetTrickNumTimes;
}

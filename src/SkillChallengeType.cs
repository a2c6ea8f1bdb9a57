/// <summary>
/// The kind of a skill challenge. A numbered type reads the SkillChallenge field of its number;
/// impressThePhotographer and clearTheGap compare against _1_targetTrick too.
/// </summary>
public enum SkillChallengeType
{
	targetTrick = 1,
	numOfTricksInLine = 3,
	trickNumTimes = 4,
	trickForTime = 5,
	scorePointsWithSetTricks = 6,
	ringTheBell = 7,
	doThisNumberOfJumps = 8,
	doTargetTrickNumTimes = 9,
	impressThePhotographer,
	clearTheGap,
	boostInLevel,
	completeLevel
}

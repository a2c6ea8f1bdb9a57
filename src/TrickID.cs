/// <summary>
/// Tricks by id; each value is the trick's index in ScoreController's trick register.
/// </summary>
public enum TrickID
{
	backflip,
	tier1Trick,
	tier2Trick,
	tier3Trick
}

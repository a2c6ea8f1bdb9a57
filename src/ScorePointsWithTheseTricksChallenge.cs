/// <summary>
/// Score points with only some tricks: trickList is a whitelist or a blacklist, unless a whole tier is allowed.
/// </summary>
[System.Serializable]
public class ScorePointsWithTheseTricksChallenge
{
	public TrickID[] trickList;
	public int points;
	public bool selectionIsWhitelist;
	public bool allT1TricksAllowed;
	public bool allT2TricksAllowed;
	public bool allT3TricksAllowed;
}

/// <summary>
/// Trick-for-time challenge data: how long the trick must be held, in seconds.
/// </summary>
[System.Serializable]
public class TrickForTimeChallenge
{
	public float timeLengthInSeconds;
}

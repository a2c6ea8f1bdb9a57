/// <summary>
/// Challenge data: which trick, and how many times it must be done.
/// </summary>
[System.Serializable]
public class TrickNumTimesChallenge
{
	public TrickID trickType;
	public int numOfTimes;
}

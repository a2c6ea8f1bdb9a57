using System.Collections.Generic;

/// <summary>
/// One segment of a challenge's target trick, as set in the Inspector.
/// </summary>
[System.Serializable]
public class TargetTrickSegment
{
	public int numBackflips;
	public int numFrontflips;
	public int numSpins;
	public int num180s;
	public int numOppoSpins;
	public int numOppo180s;
	public List<TrickID> tricks;
}

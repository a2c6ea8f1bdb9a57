using System.Collections.Generic;

/// <summary>
/// One segment of a trick the rider has just done: its rotations and the tricks in it, in order.
/// </summary>
[System.Serializable]
public class TrickSegment
{
	public int numBackflips;
	public int numFrontflips;
	public int numSpins;
	public int num180s;
	public int numOppoSpins;
	public int numOppo180s;
	public List<Trick> tricks;
}

[System.Serializable]
public class Trick
{
	public TrickID id;
}

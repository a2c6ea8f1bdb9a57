using UnityEngine;

/// <summary>
/// A named colourway: a colour for each part that BikeVerts lists.
/// </summary>
[System.Serializable]
public class BikeColorway
{
	public string name;

	public Color tireColor;
	public Color tireWallColor;
	public Color rimColor;
	public Color spokeColor;
	public Color frameColor;
	public Color barsColor;
	public Color gripsColor;
	public Color forkColor;
	public Color stemColor;
	public Color hubColor;
	public Color seatColor;
	public Color seatpostColor;
	public Color crankColor;
	public Color chainringColor;
	public Color pedalColor;
	public Color hardwareColor;
	public Color pegColor;
	public Color miscColor;
}

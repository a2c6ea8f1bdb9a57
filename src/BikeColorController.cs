/*
 * Recolours the bike through vertex colours. ApplyColorAndSave builds a fresh colour array the
 * size of the mesh. It fills each part's vertex indices from bikeVerts with that part's colour
 * from the colourway, assigns the array to the mesh, and saves the colourway's name under
 * bikeColorway.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Colours the bike's mesh part by part, through the vertex indices in bikeVerts.
/// </summary>
public class BikeColorController : MonoBehaviour {
	public MeshFilter bikeMesh;
	public BikeVerts bikeVerts;

	public void ApplyColorAndSave(BikeColorway colorway) {
		Mesh mesh = bikeMesh.mesh;
		// A vertex no list names keeps default Color, clear black. A vertex in two lists ends with
		// the later part's colour.
		Color[] colors = new Color[mesh.vertexCount];
		SetColor(colors, bikeVerts.tireVerts, colorway.tireColor);
		SetColor(colors, bikeVerts.tireWallVerts, colorway.tireWallColor);
		SetColor(colors, bikeVerts.rimVerts, colorway.rimColor);
		SetColor(colors, bikeVerts.spokeVerts, colorway.spokeColor);
		SetColor(colors, bikeVerts.frameVerts, colorway.frameColor);
		SetColor(colors, bikeVerts.barsVerts, colorway.barsColor);
		SetColor(colors, bikeVerts.gripsVerts, colorway.gripsColor);
		SetColor(colors, bikeVerts.forkVerts, colorway.forkColor);
		SetColor(colors, bikeVerts.stemVerts, colorway.stemColor);
		SetColor(colors, bikeVerts.hubVerts, colorway.hubColor);
		SetColor(colors, bikeVerts.seatVerts, colorway.seatColor);
		SetColor(colors, bikeVerts.seatpostVerts, colorway.seatpostColor);
		SetColor(colors, bikeVerts.crankVerts, colorway.crankColor);
		SetColor(colors, bikeVerts.chainringVerts, colorway.chainringColor);
		SetColor(colors, bikeVerts.pedalVerts, colorway.pedalColor);
		SetColor(colors, bikeVerts.hardwareVerts, colorway.hardwareColor);
		SetColor(colors, bikeVerts.pegVerts, colorway.pegColor);
		SetColor(colors, bikeVerts.miscVerts, colorway.miscColor);
		mesh.colors = colors;

		P31Prefs.setString("bikeColorway", colorway.name);
	}

	/// <summary>
	/// An index at or past the array's length throws IndexOutOfRangeException.
	/// </summary>
	void SetColor(Color[] colors, List<int> verts, Color color) {
		foreach (int i in verts) {
			colors[i] = color;
		}
	}
}

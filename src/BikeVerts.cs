/*
 * Serializable set of integer lists, one per bike part named by each field, with miscVerts for
 * anything outside those parts; the class only stores the lists and does no work itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class BikeVerts
{
	public List<int> tireVerts;
	public List<int> tireWallVerts;
	
	public List<int> rimVerts;
	public List<int> spokeVerts;
	
	public List<int> frameVerts;
	
	public List<int> barsVerts;
	public List<int> gripsVerts;
	
	public List<int> forkVerts;
	public List<int> stemVerts;
	
	public List<int> hubVerts;
	
	public List<int> seatVerts;
	public List<int> seatpostVerts;
	
	public List<int> crankVerts;
	public List<int> chainringVerts;
	
	public List<int> pedalVerts;
	public List<int> hardwareVerts;
	public List<int> pegVerts;
	
	public List<int> miscVerts;
}

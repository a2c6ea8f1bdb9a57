/*
 * Serializable set of named colours that can be edited in the Unity inspector.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UIColors
{
	public Color green;
	public Color orange;
	public Color yellow;
	public Color red;
	public Color blue;
	public Color darkBlue;
	public Color lightBlue;
	public Color grey;
	public Color offWhite;
}

using UnityEngine;

public class ScoreController : MonoBehaviour {
	/// <summary>
	/// How many times each trick was done this run, indexed by TrickID.
	/// </summary>
	public int[] trickRegister = new int[System.Enum.GetValues(typeof(TrickID)).Length];

	public int GetNumTimesTrickDone(TrickID trickID) {
		return trickRegister[(int)trickID];
	}
}

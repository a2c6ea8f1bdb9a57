/*
 * Stores a recorded animation as one RecordedPositions entry per transform, each holding position
 * and rotation lists indexed by frame, for the recorder and player.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RecordedPositions
{
    public List<SerializableVector3> position;
    public List<SerializableQuaternion> rotation;
}

public class animationData : MonoBehaviour {
    public RecordedPositions[] data;
	// Use this for initialization

    void Start () {
	
	}

    public void SetNumberOfTransformsInRecording(int numTransforms)
    {
        data = new RecordedPositions[numTransforms];
    }

}

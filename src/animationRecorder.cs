/*
 * Records the local positions and rotations of the parts listed by animationPartsList into
 * animationData, then writes them as a binary file the player can read. Start sizes the data from
 * the parts list, starts the delay and works out the sampling interval. Once the delay ends and
 * shouldRecord is set, Update samples every numOfFramesToSkip frames. Pressing 0 writes everything
 * sampled so far to persistentDataPath.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CatchCo;
/*
 * 
 * 
order of targetTransforms is 
0 -  . (this obj)
1 -  player
2 -  playerWrapper
3 -  bike_mdl_p2_Bike
4 -  Bike_geo
5 -  bike_mdl_p2_BikePlacement
6 -  bike_mdl_p2_TrickPivot
7 -  bike_mdl_p2_HandelBars
8 -  bike_mdl_p2_HandelBarControl
9 -  bike_mdl_p2_frontTire
10 - bike_mdl_p2_RearTire
11 - bike_mdl_p2_PetalHub
12 - bike_mdl_p2_nurbsCircle2
13 - bike_mdl_p2_nurbsCircle3
14 - character01_RootControl
15 - HipControl
16 - Root_Spine
17 - Left_Hip
18 - Left_Knee
19 - Left_KneeEnd
20 - Right_Hip
21 - Right_Knee
22 - Right_KneeEnd
23 - SpineA
24 - SpineB
25 - Left_Shoulder
26 - Left_Elbow
27 - Left_Hand
28 - Left_Knuckle
29 - Left_Thumb
30 - Left_Finger
31 - Neck
32 - Right_Shoulder
33 - Right_Elbow
34 - Right_Hand
35 - Right_Knuckle
36 - Right_Thumb
37 - Right_Finger
    */
[RequireComponent(typeof(animationPartsList))]
[RequireComponent(typeof(animationData))]
public class animationRecorder : MonoBehaviour{

	/// <summary>
	/// Read from animationPartsList, whose Awake fills it before this Start runs.
	/// </summary>
	private List<Transform> targetTransforms;		//Modify this in animationPartsList component

    public string targetFileName;

    public float delayInSecondsBeforeRecording;
    public bool shouldRecord;
    [Tooltip("Must be divisor of 60")]
    public int framesPerSecond = 30;

    int frameCounter;
    int currentFrame;

	//Optimization Vars
	int numOfFramesToSkip = 1;
	int skipFrame = 1;
	bool waitingForDelay = true;

	//Optimization variables
	SerializableVector3 vec3;
	SerializableQuaternion quat;

	private animationData animData;
	// Use this for initialization
	void Start () {
        targetTransforms = GetComponent<animationPartsList>().targetTransforms;

		StartCoroutine ("startDelay");

		// Assumes 60 Updates per second: 30 fps gives 2, sampling every other Update, while a
		// non-divisor such as 45 truncates to 1.
		numOfFramesToSkip = 60 / framesPerSecond;
		Debug.Log (numOfFramesToSkip);

		animData = transform.GetComponent<animationData>();
        // Must run before InititalizeArray, which fills the array this call allocates.
        animData.SetNumberOfTransformsInRecording(targetTransforms.Count);
		
        InititalizeArray();

		vec3 = new SerializableVector3();
		quat = new SerializableQuaternion();
    }

	IEnumerator startDelay()
	{
		yield return new WaitForSeconds (delayInSecondsBeforeRecording);
		waitingForDelay = false;
		Debug.Log ("Animation Recording Started");
	}

    
    void InititalizeArray()
    {
        Debug.Log("Count: " + targetTransforms.Count);
        for (int i = 0; i < targetTransforms.Count; i++)
        {
            animData.data[i] = new RecordedPositions();
            animData.data[i].position = new List<SerializableVector3>();
            animData.data[i].rotation = new List<SerializableQuaternion>();
        }
    }
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyUp (KeyCode.Alpha0))
		{
			Debug.Log("Saving Data");
			Serialize();
		}

        if (shouldRecord && !waitingForDelay && skipFrame == 1)
        {
            for (int i = 0; i < targetTransforms.Count; i++)
            {
				// Each value is multiplied by 90 and truncated to a short, so 1.2345 becomes 111.
				// Only values within about ±364 fit the short range, and the player divides by 90
				// to undo the scaling.
				vec3.x = (short)(targetTransforms[i].localPosition.x * 90f);
				vec3.y = (short)(targetTransforms[i].localPosition.y * 90f);
				vec3.z = (short)(targetTransforms[i].localPosition.z * 90f);
				animData.data[i].position.Add(vec3);

				quat.w = (short)(targetTransforms[i].localRotation.w * 90f);
				quat.x = (short)(targetTransforms[i].localRotation.x * 90f);
				quat.y = (short)(targetTransforms[i].localRotation.y * 90f);
				quat.z = (short)(targetTransforms[i].localRotation.z * 90f);
				animData.data[i].rotation.Add(quat);
			}
            // frameCounter counts sampled frames, not Updates, and becomes the frame count in the
            // file header.
            frameCounter++;
        }
		// skipFrame keeps cycling during the delay and when not recording, so sampling stays on
		// the same cadence.
		if (skipFrame == numOfFramesToSkip)
		{
			skipFrame = 1;
		}
		else
		{
			skipFrame++;
			
		}
	}

    void Serialize()
    {
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
        {
            ms.Flush();
            using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
            {
                // The header order must match the player's reader: transform count, frames per
                // second, frame count. The player divides its target frame rate by the second
                // value.
                bw.Write(animData.data.Length);
                bw.Write(framesPerSecond);
                bw.Write(frameCounter);
                for (int i = 0; i < animData.data.Length; i++)
                {
                    // Each transform's frames are written one after another: position x, y, z,
                    // then rotation w, x, y, z, the order the player reads them back.
                    for (int j = 0; j < frameCounter; j++)
                    {
                        bw.Write(animData.data[i].position[j].x);
                        bw.Write(animData.data[i].position[j].y);
                        bw.Write(animData.data[i].position[j].z);

                        bw.Write(animData.data[i].rotation[j].w);
                        bw.Write(animData.data[i].rotation[j].x);
                        bw.Write(animData.data[i].rotation[j].y);
                        bw.Write(animData.data[i].rotation[j].z);
                    }
                }
            }
            // ToArray still works after the writer has closed the memory stream, and each save
            // overwrites the same file name.
            byte[] bytes = ms.ToArray();
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + targetFileName + ".dat", bytes);

        }
    }
}

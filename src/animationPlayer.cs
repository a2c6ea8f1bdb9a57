/*
 * Replays a randomly chosen recorded animation onto the rig's transforms while the main menu is
 * showing. Start loads a file from StreamingAssets, swaps the character model and waits five
 * seconds. Update then applies one recorded frame per animation step and interpolates between
 * them. At the end it pauses, swaps the model, loads another random file and runs again. Frames
 * advance only while playing is set and the menu state is MainMenu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CatchCo;


[RequireComponent(typeof(animationData))]
[RequireComponent(typeof(animationPartsList))]
public class animationPlayer : MonoBehaviour {
    public string[] fileNames;
	private bool playing = false;
    private ChangeCharacterAndBikeRandomly characterSwapper;

    List<Transform> targetTransforms;
    animationData animData;

    int totalNumFrames;
    int frameRateOfAnimation;

    int currentFrame;

    int delayBetweenRuns = 5;

    //Optimization variables
    int numOfFramesToSkip = 1;
    int skipFrame = 1;

    mmController mmController;

    SerializableVector3 vec3;
	SerializableQuaternion quat;
	Vector3 playbackVec3;
    Quaternion playbackQuad;

    Vector3 interpolateVec3;
    Quaternion interpolateQuat;

    // Use this for initialization
    void Start () {
        mmController = GameObject.Find("6. UI Root (2D)").GetComponent<mmController>();

        targetTransforms = GetComponent<animationPartsList>().targetTransforms;
        animData = GetComponent<animationData>();
        LoadRandomAnimFromFile();

        currentFrame = 0;

        // Rendered frames per recorded frame: with a target frame rate of 60 and a 30 fps
        // recording this is 2.
        numOfFramesToSkip = Application.targetFrameRate / frameRateOfAnimation;
        playbackVec3 = new Vector3();
        playbackQuad = new Quaternion();

        characterSwapper = GetComponent<ChangeCharacterAndBikeRandomly>();
        characterSwapper.SwapCharacterModelMeshAndSkin();

		StartCoroutine("DelayBeforeRunTimer");
    }

    IEnumerator DelayBeforeRunTimer()
    {
        yield return new WaitForSeconds(delayBetweenRuns);
        playing = true;
    }

    // Update is called once per frame
    void Update () {

		if (playing && mmController.menuState == mmController.MenuState.MainMenu)
		{
			// Stops one frame early, so currentFrame + 1, read during interpolation, stays inside
			// the lists.
			if (currentFrame < totalNumFrames - 1)
			{
				if (skipFrame == 1)
				{
					for (int i = 0; i < targetTransforms.Count; i++)
					{
						// Stored values are Int16 scaled by 90, so dividing by 90 restores units;
						// for example, 111 gives 1.233. Index i must line up with the transform
						// order from animationPartsList.
						playbackVec3.x = animData.data[i].position[currentFrame].x / 90f;
						playbackVec3.y = animData.data[i].position[currentFrame].y / 90f;
						playbackVec3.z = animData.data[i].position[currentFrame].z / 90f;
						targetTransforms[i].localPosition = playbackVec3;

						playbackQuad.w = animData.data[i].rotation[currentFrame].w / 90f;
						playbackQuad.x = animData.data[i].rotation[currentFrame].x / 90f;
						playbackQuad.y = animData.data[i].rotation[currentFrame].y / 90f;
						playbackQuad.z = animData.data[i].rotation[currentFrame].z / 90f;
						targetTransforms[i].localRotation = playbackQuad;
					}
				}
				else
				{
					if (currentFrame < totalNumFrames - 1)
					{
						for (int i = 0; i < targetTransforms.Count; i++)
						{
							playbackVec3.x = animData.data[i].position[currentFrame + 1].x / 90f;
							playbackVec3.y = animData.data[i].position[currentFrame + 1].y / 90f;
							playbackVec3.z = animData.data[i].position[currentFrame + 1].z / 90f;
							// Between samples each part moves toward the next recorded frame by (1
							// / numOfFramesToSkip) * (skipFrame - 1) of the remaining distance;
							// with a skip count of 2, skipFrame 2 gives 0.5.
							targetTransforms[i].localPosition = Vector3.Lerp(targetTransforms[i].localPosition, playbackVec3, (1f / numOfFramesToSkip) * (skipFrame - 1));

							playbackQuad.w = animData.data[i].rotation[currentFrame + 1].w / 90f;
							playbackQuad.x = animData.data[i].rotation[currentFrame + 1].x / 90f;
							playbackQuad.y = animData.data[i].rotation[currentFrame + 1].y / 90f;
							playbackQuad.z = animData.data[i].rotation[currentFrame + 1].z / 90f;
							targetTransforms[i].localRotation = Quaternion.Slerp(targetTransforms[i].localRotation, playbackQuad, (1f / numOfFramesToSkip) * (skipFrame - 1));
						}
					}
				}
            }
			else
			{
				playing = false;
                StartCoroutine("DelayBeforeRunTimer");
                characterSwapper.SwapCharacterModelMeshAndSkin();
                LoadRandomAnimFromFile();
                // The counter step below runs straight after this, so the next run starts at frame
                // 2 with skipFrame reset to 1.
                currentFrame = 1;
                skipFrame = numOfFramesToSkip;
			}

			// skipFrame cycles from 1 to numOfFramesToSkip, and the recorded frame index advances
			// only when it wraps.
			if (skipFrame == numOfFramesToSkip)
			{
				skipFrame = 1;
				currentFrame++;
			}
			else
			{
				skipFrame++;
			}
		}
	}

    void LoadRandomAnimFromFile()
    {
		// Random.Range with ints excludes the upper bound, so any entry of fileNames can be
		// picked.
		string fileName = fileNames[Random.Range(0, fileNames.Length)];
		
		// File layout: three Int32s (transform count, frame rate, frame count). Then, for each
		// transform, every frame is stored as three Int16 position values followed by four Int16
		// rotation values in w, x, y, z order.
		using (System.IO.FileStream fs = System.IO.File.OpenRead(Application.streamingAssetsPath + "/mmAnimData/" + fileName + ".dat"))
		{
			using (System.IO.BinaryReader br = new System.IO.BinaryReader(fs))
			{
				int numTransforms = br.ReadInt32();
				frameRateOfAnimation = br.ReadInt32();
				totalNumFrames = br.ReadInt32();
				animData.data = new RecordedPositions[numTransforms];

				for (int i = 0; i < numTransforms; i++)
				{
					animData.data[i] = new RecordedPositions();
					animData.data[i].position = new List<SerializableVector3>();
					animData.data[i].rotation = new List<SerializableQuaternion>();
					
					for (int j = 0; j < totalNumFrames; j++)
					{

						vec3.x = br.ReadInt16();
						vec3.y = br.ReadInt16();
						vec3.z = br.ReadInt16();
						animData.data[i].position.Add(vec3);

						quat.w = br.ReadInt16();
						quat.x = br.ReadInt16();
						quat.y = br.ReadInt16();
						quat.z = br.ReadInt16();
						animData.data[i].rotation.Add(quat);
                    }
				}
			}
		}
	}
}

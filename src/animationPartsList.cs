using UnityEngine;
using System.Collections.Generic;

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

public class animationPartsList : MonoBehaviour
{

    /// <summary>
    /// Filled at runtime. Entries already set in the inspector come first and shift every searched
    /// index.
    /// </summary>
    public List<Transform> targetTransforms;

    /// <summary>
    /// Depth-first search that checks parent itself first and returns the first match, or null if
    /// none matches.
    /// </summary>
    public static Transform FindTransform(Transform parent, string name)
	{
		if (parent.name.Equals(name))
		{
			return parent;
		}
		
		foreach(Transform child in parent)
		{
			Transform found = FindTransform(child, name);
			if (found != null)
			{
				return found;
			}
		}
		
		return null;
	}
   
	/// <summary>
	/// Awake runs once, before any Start in the scene, so the player and recorder find the list
	/// filled, and enabling the rig again does not append the parts a second time.
	/// </summary>
	void Awake()
	{
		AssignParts();
    }

	void AssignParts()
	{
		// Index i here is track i in the .dat files the recorder writes and the player reads. Add
		// new parts only at the end, or existing files drive the wrong transforms. A name with no
		// match adds null.
		targetTransforms.Add (gameObject.transform);
		targetTransforms.Add(FindTransform(transform, "player"));
		targetTransforms.Add(FindTransform(transform, "playerWrapper"));
		targetTransforms.Add(FindTransform(transform, "bike_mdl_p2_Bike"));
		targetTransforms.Add(FindTransform(transform, "Bike_geo"));
		targetTransforms.Add(FindTransform(transform, "bike_mdl_p2_BikePlacement"));
		targetTransforms.Add(FindTransform(transform, "bike_mdl_p2_TrickPivot"));
		targetTransforms.Add(FindTransform(transform, "bike_mdl_p2_HandelBars"));
		targetTransforms.Add(FindTransform(transform, "bike_mdl_p2_HandelBarControl"));
		targetTransforms.Add(FindTransform(transform, "bike_mdl_p2_frontTire"));
		targetTransforms.Add(FindTransform(transform, "bike_mdl_p2_RearTire"));
		targetTransforms.Add(FindTransform(transform, "bike_mdl_p2_PetalHub"));
		targetTransforms.Add(FindTransform(transform, "bike_mdl_p2_nurbsCircle2"));
		targetTransforms.Add(FindTransform(transform, "bike_mdl_p2_nurbsCircle3"));
		targetTransforms.Add(FindTransform(transform, "character01_RootControl"));
		targetTransforms.Add(FindTransform(transform, "HipControl"));
		targetTransforms.Add(FindTransform(transform, "Root_Spine"));
		targetTransforms.Add(FindTransform(transform, "Left_Hip"));
		targetTransforms.Add(FindTransform(transform, "Left_Knee"));
		targetTransforms.Add(FindTransform(transform, "Left_KneeEnd"));
		targetTransforms.Add(FindTransform(transform, "Right_Hip"));
		targetTransforms.Add(FindTransform(transform, "Right_Knee"));
		targetTransforms.Add(FindTransform(transform, "Right_KneeEnd"));
		targetTransforms.Add(FindTransform(transform, "SpineA"));
		targetTransforms.Add(FindTransform(transform, "SpineB"));
		targetTransforms.Add(FindTransform(transform, "Left_Shoulder"));
		targetTransforms.Add(FindTransform(transform, "Left_Elbow"));
		targetTransforms.Add(FindTransform(transform, "Left_Hand"));
		targetTransforms.Add(FindTransform(transform, "Left_Knuckle"));
		targetTransforms.Add(FindTransform(transform, "Left_Thumb"));
		targetTransforms.Add(FindTransform(transform, "Left_Finger"));
		targetTransforms.Add(FindTransform(transform, "Neck"));
		targetTransforms.Add(FindTransform(transform, "Right_Shoulder"));
		targetTransforms.Add(FindTransform(transform, "Right_Elbow"));
		targetTransforms.Add(FindTransform(transform, "Right_Hand"));
		targetTransforms.Add(FindTransform(transform, "Right_Knuckle"));
		targetTransforms.Add(FindTransform(transform, "Right_Thumb"));
		targetTransforms.Add(FindTransform(transform, "Right_Finger"));

    }
}

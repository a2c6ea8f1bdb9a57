// Stand-in for the NoodleNews ad client, an ad service (not its code): sessions and campaigns are only
// logged, and a creative is shown and closed at once.
using System;
using UnityEngine;

public static class NoodleNewsClient
{
	public static event Action<bool> OnWillShowCreative;
	public static event Action<bool> OnDidDismissCreative;

	public static void StartSession(string platform) { Debug.Log("NoodleNews: session started for " + platform); }

	public static void ShowCreative()
	{
		if (OnWillShowCreative != null)
			OnWillShowCreative(true);
		if (OnDidDismissCreative != null)
			OnDidDismissCreative(false);
	}

	public static void ShowPushCampaign() { Debug.Log("NoodleNews: push campaign"); }
}

using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine afresh, with empty prefs, and loads scenes as the example does.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "bmx-tests", Guid.NewGuid().ToString("N"));
		Scenes.Register();
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>Saves n completed challenges of a world, level by level.</summary>
	protected static void SaveCompleted(int world, int n)
	{
		string[] keys = { "_trickScore1", "_trickScore2", "_trickScore3", "_trickScore4", "_levelScore1", "_levelScore2", "_levelScore3", "_levelScore4", "_skillChallenge1", "_skillChallenge2", "_skillChallenge3", "_skillChallenge4" };
		for (int i = 0; i < n; i++)
			P31Prefs.setInt("lvl_" + world + "_" + (i / 12 + 1) + keys[i % 12], 1);
	}
}

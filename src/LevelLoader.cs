using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Loading Scene's loader: goes on to the scene GameManager was asked to load.
/// </summary>
public class LevelLoader : MonoBehaviour {
	void Start() {
		SceneManager.LoadScene(GameManager.Instance.levelToLoad);
	}
}

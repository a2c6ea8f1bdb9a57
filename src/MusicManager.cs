using UnityEngine;

/// <summary>
/// Kept across scenes: applies the audio preference to the game's sound.
/// </summary>
public class MusicManager : MonoBehaviour {
	public static MusicManager Instance;

	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// 3 turns the sound off and 1 turns it on.
	/// </summary>
	public void UpdateAudioPreferences(int preference) {
		if (preference == 3) {
			AudioListener.volume = 0f;
		}
		else if (preference == 1) {
			AudioListener.volume = 1f;
		}
	}
}

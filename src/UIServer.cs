using UnityEngine;

/// <summary>
/// The in-game interface; pauses the game while no pause object is shown.
/// </summary>
public class UIServer : MonoBehaviour {
	public static UIServer main;

	void Awake() {
		main = this;
	}

	public void SetPause(bool pause) {
		Time.timeScale = pause ? 0f : 1f;
	}

	void OnDestroy() {
		// Leaving the game never leaves time stopped.
		Time.timeScale = 1f;
	}
}

using UnityEngine;

/// <summary>
/// The in-game interface; pauses the game while no pause object is shown.
/// </summary>
public class UIServer : MonoBehaviour {
	public static UIServer main;

	public void SetPause(bool pause) {
	}
}

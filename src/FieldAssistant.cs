using UnityEngine;

/// <summary>
/// The Triangles board: builds the field of slots and chips and changes it.
/// </summary>
public class FieldAssistant : MonoBehaviour {
	public static FieldAssistant main;

	// Colour name of each chip id, used in prefab names (block_red, line_red, ...).
	public static string[] chipTypes = { "red", "green", "blue", "yellow", "violet", "orange" };

	public void CreateField() {
	}

	public Slot GetSlot(int x, int y) {
		return null;
	}

	public void BlockCrush(int x, int y, bool radius) {
	}

	public void JellyCrush(int x, int y) {
	}

	public void GetNewLight(int x, int y) {
	}

	public Chip AddPowerup(int x, int y, Powerup powerup) {
		return null;
	}
}

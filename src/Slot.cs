using UnityEngine;

/// <summary>
/// One cell of the Triangles board at column x, row y.
/// </summary>
public class Slot : MonoBehaviour {
	public int x;
	public int y;

	public Chip GetChip() {
		return null;
	}

	public void CrushChip() {
	}

	public bool GetLight() {
		return false;
	}
}

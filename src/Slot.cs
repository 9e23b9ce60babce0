using UnityEngine;

/// <summary>
/// One cell of the Triangles board at column x, row y (odd columns sit half a row higher).
/// </summary>
public class Slot : MonoBehaviour {
	public int x;
	public int y;

	public Chip GetChip() {
		return GetComponent<SlotForChip>().chip;
	}

	/// <summary>
	/// Crushes the chip here: the jelly under it goes, obstacles beside it break, and the chip counts
	/// against its colour's goal and scores.
	/// </summary>
	public void CrushChip() {
		Chip chip = GetChip();
		if (chip == null) return;
		FieldAssistant.main.JellyCrush(x, y);
		FieldAssistant.main.BlockCrush(x, y, true);
		chip.DestroyChip();
	}

	public bool GetLight() {
		return GetComponentInChildren<scLight>() != null;
	}
}

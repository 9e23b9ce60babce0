using UnityEngine;

/// <summary>
/// The part of a slot that holds a chip.
/// </summary>
public class SlotForChip : MonoBehaviour {
	public Slot slot;
	public Chip chip;

	public void SetChip(Chip c) {
	}
}

using UnityEngine;

/// <summary>
/// The part of a slot that holds a chip.
/// </summary>
public class SlotForChip : MonoBehaviour {
	public Slot slot;
	public Chip chip;

	void Awake() {
		slot = GetComponent<Slot>();
	}

	/// <summary>
	/// Takes the chip from wherever it was; it keeps its place on screen and then moves into this slot.
	/// </summary>
	public void SetChip(Chip c) {
		if (c != null) {
			if (c.parentSlot != null && c.parentSlot != this && c.parentSlot.chip == c) c.parentSlot.chip = null;
			c.parentSlot = this;
			c.transform.SetParent(transform, true);
		}
		chip = c;
	}
}
